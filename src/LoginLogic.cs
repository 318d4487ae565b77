/*
 * Drives login from the first checks to loading the main scene, as a chain of callbacks on a
 * lazily created shared instance. StartLogin checks the configured center address, the network and
 * the server status, then either starts the guest path or hands login to the native Android
 * activity. The guest path reuses a stored access token, or requests a guest token over HTTP and
 * exchanges it at the center's auth endpoint; StartServerAuth then stores the returned account.
 * Handshake opens the game connection and authorizes, after which local data is pushed, pulled
 * back, reconciled and applied before the main scene loads. Most failures end the same way: the
 * overlay is hidden and LoadingView.Loading is called again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zi;
using FullSerializer;


public class LoginLogic
{
    public static bool debug = false;
    /// <summary>
    /// Channels that, together with an empty channel and the single fixed value compared beside
    /// them, log in as guests through the center instead of through the native login.
    /// </summary>
    public static string[] danjiChannels = { "uc", "vivo_standalone", "baidu_standalone", "meizu_standalone" };

    /// <summary>
    /// Created on the first read of Instance and never reset in this class.
    /// </summary>
    private static LoginLogic _instance;
    public static LoginLogic Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LoginLogic();
            }
            return _instance;
        }
    }

    //--登陆逻辑--
    public bool StartLogin ()
    {
        //获取中心服地址
        string centerAddress = ABM.AssetBundleManager.clientInfo.centerAddress;
        string centerApiKey = ABM.AssetBundleManager.clientInfo.centerApiKey;
        //--------发送登录渠道及请求地址---------
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Every call first passes the center address and key to the current Android activity
        // through setVerifyParams, even when a check below stops the login.
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("setVerifyParams", centerAddress, centerApiKey);
        //--------发送登录渠道及请求地址结束---------
        App.networkState = NetworkState.Offline;

        // A channel without a center address hides the overlay, pushes a quit confirmation with an
        // empty countDown value and returns true.
        if (!string.IsNullOrEmpty(App.gameChannel) && string.IsNullOrEmpty(centerAddress))
        {
            Dictionary<string, fsData> data = new Dictionary<string,fsData>();
            data.Add("message", new fsData("程序出现异常，需要重启"));
            data.Add("countDown", new fsData());
            App.loadingView.SetLoading (false, true);
            ActivityActionsCreator.Push("QuitAppConfirm",new fsData(data));
            return true;
        }
        UserdbStore userdbStore = App.stores["userdb"] as UserdbStore;
        long user_id = userdbStore.playerInfo.id;
        // && binds tighter than ||, so this branch runs when there is no network at all, or when
        // both the channel and the center address are empty. A user with id 0 gets a tip and true;
        // any other user gets false and no login attempt.
        if ( Application.internetReachability == NetworkReachability.NotReachable || string.IsNullOrEmpty(App.gameChannel) && string.IsNullOrEmpty(centerAddress) )
        {
            if (user_id == 0)
            {
                App.loadingView.SetLoading (false, true);
                ActivityActionsCreator.Push("Tip", new fsData("首次登录需要连接网络，请保持网络通畅，重新进入游戏。"));
                return true;//中心服地址为空，并且无网络的情况，需要弹出提示
            }
            return false;
        }
        // When the network layer is not initialized, InitServer is called and this attempt ends. A
        // user with id 0 gets a tip and true, and any other user gets false.
        if (!App.network.isInited)
        {
            App.app.InitServer();
            if (user_id == 0)
            {
                App.loadingView.SetLoading (false, true);
                ActivityActionsCreator.Push("Tip", new fsData("首次登录必须正常获取服务器列表，请连接网络进入游戏。"));
                return true;//无法与中心服通讯，并且无服务器列表的情况，需要弹出提示
            }
            return false;
        }

        ServersStore serversStore = App.stores ["servers"] as ServersStore;
        // Entry 1 of the server list is the one whose status is checked.
        ServerConfig officialServer = serversStore.data.servers [1];


        if (officialServer != null && !string.IsNullOrEmpty(officialServer.status))
        {
            // Either of two status values shows its own notice and returns false without starting
            // a login. Any other status, or none, continues.
            if (officialServer.status == "维护" || officialServer.status == "停机")
            {
                if (officialServer.status == "维护")
                {
                    NoticeView.Instance.ShowMaintenanceNotice();
                }
                else
                {
                    NoticeView.Instance.ShowHaltNotice();
                }
                return false;//可以继续游戏
            }
        }
        // Guest login covers an empty channel, the fixed value compared here and the danjiChannels
        // list. Every other channel goes to the native activity's login, which this method does
        // not wait for.
        if (string.IsNullOrEmpty(App.gameChannel) || App.gameChannel.Equals("apple") || danjiChannels.Contains(App.gameChannel))
        {  
            //从中心服器取得游客账号并进入游戏
            GuestLogin(); //从中心服器取得游客账号并进入游戏
        }
        else
        {	//真实渠道已启用中心服器账号
            MyTD.Instance.OnOnlineLogin();
            AndroidJavaClass loginJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject loginJo = loginJc.GetStatic<AndroidJavaObject>("currentActivity");
            // One channel passes LoginView.customInfo to loginCustom; all others call plain login.
            if (App.gameChannel.Equals("tencent"))
            {
                loginJo.Call("loginCustom", LoginView.customInfo);
            }
            else
            {
                loginJo.Call("login");
            }
        }
        // True here means a login was started, not that it succeeded; the outcome arrives later.
        return true;//可以继续游戏
    }
    //--登陆逻辑--

    private void GuestLogin() {
        MyTD.Instance.OnGuestLogin();
        string centerAddress = ABM.AssetBundleManager.clientInfo.centerAddress;
        string centerApiKey = ABM.AssetBundleManager.clientInfo.centerApiKey;

        AccessTokenStore accessTokenStore = App.stores["accessToken"] as AccessTokenStore;
        string accessToken = accessTokenStore.data;

        // A stored access token skips the center entirely and goes straight to the game-server
        // handshake.
        if(!string.IsNullOrEmpty(accessToken)) {
            Handshake(accessToken); 
        }
        else if(!string.IsNullOrEmpty(centerAddress))
        {//有中心服的地址时质询中心服
            // Without a token, the guest request is made only when a center address exists, the
            // channel is a guest channel and the device has a network. Otherwise nothing further
            // happens here.
            if (string.IsNullOrEmpty(App.gameChannel) || App.gameChannel.Equals("apple") || danjiChannels.Contains(App.gameChannel))
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    // The handler is subscribed just before the request and removed at the start
                    // of GuestLoginCallback, so it answers a single response.
                    WebHelpers.httpResCallbackHandler += GuestLoginCallback;
                    WebHelpers.CreatHttpRequest(centerAddress + "/guests",centerApiKey);
                    MyTD.Instance.OnCreatHttpRequestGuests();
                }
            }
        }
    }

    private void GuestLoginCallback (bool isSuccess, System.Net.HttpStatusCode httpStatusCode, string response) {
        MyTD.Instance.OnGuestLoginCallBack();
        if(debug)
            Print(string.Format("GuestLoginCallback: {0},{1},{2}", isSuccess, httpStatusCode, response));
        
        // Unsubscribing first lets the CenterAuth request below add its own handler without this
        // one firing again.
        WebHelpers.httpResCallbackHandler -= GuestLoginCallback;
        if (!isSuccess)
        {
            // Status 401 and 410 also show a tip. Every failure hides the overlay and restarts the
            // main-scene load.
            if (httpStatusCode == System.Net.HttpStatusCode.Unauthorized || httpStatusCode == System.Net.HttpStatusCode.Gone)
            {
                ActivityActionsCreator.Push("Tip", new fsData("客户端已经失效，需要重新下载安装新版本"));
            }
            App.loadingView.SetLoading(false, true);
            App.loadingView.Loading();
        }
        else
        {
            if (string.IsNullOrEmpty(response)) {
                App.loadingView.SetLoading(false, true);
                App.loadingView.Loading();
                return;
            }

            // A non-empty response must be a JSON object with a string "token", which is exchanged
            // at the auth endpoint with provider "guest".
            App.isSdkInit = true;
            var dic = Json.Parse(response).AsDictionary;
            string token = dic["token"].AsString;
            CenterAuth("guest", token);
        }
    }

    private void CenterAuth(string provider, string token)
    {
        MyTD.Instance.OnCenterAuth();
        // Posts {"token", "provider"} as JSON to the center's /auth path with the API key; the
        // reply goes to CenterAuthCallback.
        fsData data = fsData.CreateDictionary();
        var dic = data.AsDictionary;
        dic["token"] = new fsData(token);
        dic["provider"] = new fsData(provider);
        string jsonData = Json.Generate<Dictionary<string, fsData>>(dic);
        
        string centerAddress = ABM.AssetBundleManager.clientInfo.centerAddress;
        string centerApiKey = ABM.AssetBundleManager.clientInfo.centerApiKey;
        WebHelpers.httpResCallbackHandler += CenterAuthCallback;
        WebHelpers.CreatHttpRequest(centerAddress + "/auth", centerApiKey, jsonData);
    }

    private void CenterAuthCallback (bool isSuccess, System.Net.HttpStatusCode httpStatusCode, string response) {

        if(debug) {
            Print(string.Format("CenterAuthCallback: {0},{1},{2}", isSuccess, httpStatusCode, response));
        }


        // The raw outcome, status and body are reported to MyTD.Instance before any branch.
        Dictionary<string, object> centerAuth = new Dictionary<string, object>();
        centerAuth.Add("isSuccess", isSuccess.ToString());
        centerAuth.Add("httpStatusCode", httpStatusCode.ToString());
        centerAuth.Add("string", response);
        MyTD.Instance.OnCenterAuthCallBack(centerAuth);


        WebHelpers.httpResCallbackHandler -= CenterAuthCallback;
        if (!isSuccess) {
            if (httpStatusCode == System.Net.HttpStatusCode.Unauthorized || httpStatusCode == System.Net.HttpStatusCode.Gone)
            {
                ActivityActionsCreator.Push("Tip", new fsData("客户端已经失效，需要重新下载安装新版本"));
            }
            App.loadingView.SetLoading(false, true);
            App.loadingView.Loading();
        }
        else {
            if (string.IsNullOrEmpty(response)) {
                App.loadingView.SetLoading(false, true);
                App.loadingView.Loading();
                return;
            }
            
            // A non-empty successful body is passed unchanged to StartServerAuth, which parses the
            // account from it.
            StartServerAuth(response);
        }
    }

#region server auth
    public void StartServerAuth(string response){
        if(debug)
            Print(string.Format("StartServerAuth: {0}", response));

        MyTD.Instance.OnServerAuth();
        var dic = Json.Parse(response).AsDictionary;
        long id = dic["id"].AsInt64;
        // LastID holds the id of the last account on this device. When it differs from the
        // returned id, pending data is synchronized and local player data cleared before the new
        // account is written. The callback ignores its success flag, so clearing happens either
        // way. For example, LastID "15" with id 27 takes this path, while a first login with no
        // LastID goes straight to CoverDataFromData.
        if(PlayerPrefs.HasKey( "LastID" ) && long.Parse(PlayerPrefs.GetString("LastID"))!= id )
        {
            App.eventHelper.TrySynchronize((bool success)=>{
                App.eventHelper.ClearPlayerData ();
                CoverDataFromData(dic);
            });
        }
        else
        {
            CoverDataFromData(dic);
        } 
    }
    private void CoverDataFromData(Dictionary<string, fsData> dic)
    {
        // The response must carry access_token, id, username, nickname and provider; the token is
        // stored before the handshake uses it.
        string accessToken = dic["access_token"].AsString;
        SettingActionsCreator.SetAccessToken(new fsData(accessToken));
            
        long serverId = dic["id"].AsInt64;
        string username = dic["username"].AsString;
        string nickname = dic["nickname"].AsString;
        string provider = dic["provider"].AsString;
        
        fsData data = fsData.CreateDictionary();
        var dataDic = data.AsDictionary;
        dataDic["id"] = new fsData(serverId);
        dataDic["username"] = new fsData(username);
        dataDic["nickname"] = new fsData(nickname);
        dataDic["provider"] = new fsData(provider);
        SettingActionsCreator.SetDataFromCenter(data);
        UserdbStore userdbStore = App.stores["userdb"] as UserdbStore;
        // LastID is read back from the userdb store after SetDataFromCenter, not taken from the
        // response id.
        PlayerPrefs.SetString("LastID" , userdbStore.playerInfo.id.ToString());
        App.app.TDSetAccount();
        Handshake(accessToken);
    }

    private void Handshake(string accessToken) {
        UserdbStore userdbStore = App.stores["userdb"] as UserdbStore;
        string deviceId = userdbStore.playerInfo.guid;
        MyTD.Instance.OnHandShake(new Dictionary<string, object>(){
              {"deviceId",deviceId},
              {"channel",App.gameChannel}
        });
        // Any existing connection is dropped so the authorize request goes over a fresh one.
        if(App.network.isConnected)
            App.network.DisConnect();
        App.network.Connect();

        // isConnected is read right after Connect, and the token, URL-escaped as "token=...", is
        // sent only if the connection is already up. Otherwise the overlay is hidden and the
        // main-scene load restarts.
        if(App.network.isConnected) {
            App.network.AuthorizeAsync("token="+WWW.EscapeURL(accessToken), this.AuthorizeCallback,this.AuthorizeSendCallback);
        }
        else {
            App.loadingView.SetLoading(false, true);
            App.loadingView.Loading();
        }
    }

    private void AuthorizeCallback (int sid ,string type ,fsData body) {
        if(debug) {
            Print(string.Format("AuthorizeCallback: {0},{1},{2}", sid, type, body));
        }

        Dictionary<string, object> _dic = new Dictionary<string, object>();
        _dic.Add("sid",sid);
        _dic.Add("type",type);
        _dic.Add("body",body.ToString());
        MyTD.Instance.OnHandShakeCallBack(_dic);

        // Only type "200" counts as authorized, after which local data is pushed before the pull.
        // Any other type marks the network offline, disconnects and restarts the load.
        if(type.Equals("200")) {
            App.eventHelper.PushData(PushUserDataCallback);
        }
        else {
            App.networkState = NetworkState.Offline;
            App.network.DisConnect();
            App.loadingView.SetLoading(false, true);
            App.loadingView.Loading();
        }
    }
    private void AuthorizeSendCallback (bool success ,int sid ,string type ,fsData body)
    {
        if(debug)
            Print(string.Format("AuthorizeSendCallback: {0},{1},{2},{3}", success, sid, type, body));
        
        // A failure to send the authorize request is handled the same as a refused authorization.
        if(!success)
            {
                App.networkState = NetworkState.Offline;
                App.network.DisConnect();
                App.loadingView.SetLoading(false, true);
                App.loadingView.Loading();
            }
    }

    private void PullUserData() {

        if(App.network.isConnected) {
            // Sends "pull" with the fixed body {"v":0}; the reply is handled by
            // PullUserDataCallback.
            App.network.SendAsync("pull", "{\"v\":0}", PullUserDataCallback, PullUserDataSendCallback);
        }
        else {
            App.loadingView.SetLoading(false, true);
            App.loadingView.Loading();
        }
    }

    private void PullUserDataCallback (int sid, string type, fsData body) {
        if(debug) {
            Print(string.Format("PullUserDataCallback: {0},{1},{2}", sid, type, body));
        }

        if(App.eventHelper.IsErrorCode(type)) {
            App.loadingView.SetLoading(false, true);
            App.loadingView.Loading();
            return;
        }
        
        var bodyDic = body.AsDictionary;
        // A body whose "c" object contains "id" is treated as an existing account. Anything else
        // goes to GetAccount, which sends an account event and then pulls again.
        if(bodyDic.ContainsKey("c") && bodyDic["c"].AsDictionary.ContainsKey("id")) {

            var cDictionary = bodyDic["c"].AsDictionary;
            string serverUsername = string.Empty;
            string serverNickname = string.Empty;
            if(cDictionary.ContainsKey("username")) {
                serverUsername = cDictionary["username"].AsString;
            }
            if(cDictionary.ContainsKey("nickname")) {
                serverNickname = cDictionary["nickname"].AsString;
            }

            UserdbStore userdbStore = App.stores["userdb"] as UserdbStore;
            string clientUsername = userdbStore.playerInfo.username;
            string clientNickname = userdbStore.playerInfo.nickname;
            
            // A server name that is non-empty and differs from the local one is overwritten with
            // the local names. After a successful rename the pull runs again and these checks
            // repeat. Empty server names never trigger a rename.
            if((!string.IsNullOrEmpty(serverUsername) && serverUsername != clientUsername) 
               || (!string.IsNullOrEmpty(serverNickname) && serverNickname != clientNickname)) {
                ModifyProfileName(clientUsername, clientNickname);
                return;
            }
            
            long clientLocalVersion = userdbStore.playerInfo.v;
            // A missing or non-integer "v" falls back to the local version, which never clears.
            // For example, local v 12 with server v 10 clears the player data. Server v 12 or 15
            // keeps it, unless "f" is true, which clears the userdb store.
            long clientNewVersion = bodyDic.ContainsKey("v") && bodyDic["v"].IsInt64 ? bodyDic["v"].AsInt64 : clientLocalVersion;
            bool isClear = bodyDic.ContainsKey("f") && bodyDic["f"].IsBool ? bodyDic["f"].AsBool : false;
            if(clientNewVersion < clientLocalVersion) {
                //服务器的版本落后于本地的
                App.eventHelper.ClearPlayerData ();
            }
            else if(isClear) {
                //清档
                userdbStore.Clear();
            }

            // In this class, only this path sets the network online. Mails and friends are
            // requested, and the main-scene load starts without waiting for their replies.
            App.networkState = NetworkState.Online;
            SettingActionsCreator.SetPlayerInfoFromServer(body);
            TryGetMails();
            TryGetFriends();
            App.loadingView.Loading();
        }
        else { //new server `or debug`
           GetAccount();
        }
    }
    
    private void PullUserDataSendCallback (bool success, int sid ,string type, fsData body) {
        // A failed send hides the overlay and restarts the load. A successful send does nothing
        // here, because the reply comes through PullUserDataCallback.
        if(!success) {
            App.loadingView.SetLoading(false, true);
            App.loadingView.Loading();
            return;
        }
    }
    
    private void TryGetMails() {
        MailsStore mailsStore = App.stores["mails"] as MailsStore;
        Dictionary<string, fsData> data = new Dictionary<string, fsData> ();
        // Sends the mails store's current version in an RPC with no send or failure callbacks. The
        // reply is applied only when its type is "mails".
        data.Add("v", new fsData(mailsStore.data.v));
        App.eventHelper.SendRPC("mails", new fsData(data), RPCmailsReceiveCallback, null, null);
    }

    private void RPCmailsReceiveCallback(int sid, string type, fsData body)
    {
        if (type.Equals("mails"))
        {
            SettingActionsCreator.SetMailsFromServer(body);
        }
    }

    private void TryGetFriends()
    {
        FriendsStore friendsStore = App.stores["friends"] as FriendsStore;
        Dictionary<string, fsData> data = new Dictionary<string, fsData>();
        // Sends the friends store's version the same way; only a reply of type "friends" is
        // applied.
        data.Add("v", new fsData(friendsStore.data.v));
        App.eventHelper.SendRPC("friends", new fsData(data), RPCfriendsReceiveCallback, null, null);
    }

    private void RPCfriendsReceiveCallback(int sid, string type, fsData body)
    {
        if (type.Equals("friends"))
        {
            SettingActionsCreator.SetFriendsFromServer(body);
        }
    }

    private void GetAccount ()
    {
        Dictionary<string,fsData> data = new Dictionary<string, fsData>();
        // The "account" event carries an empty payload; with no connection the load restarts.
        fsData requestBody = App.eventHelper.CreateEvent ("account", data);
        if (App.network.isConnected)
        {
            App.network.SendAsync("event", requestBody, AccountCallback, null);
        }
        else
        {
            App.loadingView.SetLoading(false, true);
            App.loadingView.Loading();
        }
    }

    /// <summary>
    /// The account reply's type and body are not checked, and a pull follows in every case.
    /// </summary>
    void AccountCallback (int sid, string type, fsData body)
    {
        if (debug)
        {
            Print (string.Format ("AccountCallback: {0},{1},{2}", sid, type, body));
        }
        
        //存档始终都是从服务器获取
        PullUserData ();
    }

    private void ModifyProfileName (string newUsername, string newNickname)
    {
        Dictionary<string, fsData> data = new Dictionary<string, fsData>();
        data.Add("username", new fsData(newUsername));
        data.Add("nickname", new fsData(newNickname));
        // Sends a "profile" event with the given names; PullUserDataCallback passes the local
        // names so the server's are overwritten.
        fsData requestBody = App.eventHelper.CreateEvent ("profile", data);
        if (App.network.isConnected)
        {
            App.network.SendAsync("event", requestBody, ModifyProfileNameCallback, null);
        }
        else
        {
            App.loadingView.SetLoading(false, true);
            App.loadingView.Loading();
        }
    }
    
    private void ModifyProfileNameCallback (int sid, string type, fsData body)
    {
        if (debug)
        {
            Print (string.Format ("ModifyProfileNameCallback: {0},{1},{2}", sid, type, body));
        }

        if(App.eventHelper.IsErrorCode(type)) {
            // On failure the player sees a tip, then the overlay is hidden and loading goes on as
            // on the other failures.
            ActivityActionsCreator.Push("Tip", new fsData("登录同步信息失败，请保持网络通畅，需要进入游戏。"));
            App.loadingView.SetLoading(false, true);
            App.loadingView.Loading();
        }
        else
        {
            // A successful rename is followed by a fresh pull, which repeats the name comparison.
            PullUserData();
        }
    }
#endregion server auth
    
    private void OneMachineBindAccount() {

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            App.loadingView.SetLoading(false, true);
            App.loadingView.Loading();
            return;
        }

        if (App.network.isConnected)
        {
            App.network.Send("bind", new fsData(), BindCallback, null);
        }
        else
        {
            App.loadingView.SetLoading(false, true);
            App.loadingView.Loading();
        }
    }
    
    void BindCallback (int sid, string type, fsData body)
    {
        if (debug)
        {
            Print (string.Format ("BindCallback: {0}, {1}, {2}", sid, type, body));
        }
        var data = body.AsDictionary;
        if(App.eventHelper.IsErrorCode(type) && data.ContainsKey("msg") && !data["msg"].AsString.Contains("Already binded")) {
            // send error(e.g. checksum error), #register#error#12, eg.
            App.loadingView.SetLoading(false, true);
            App.loadingView.Loading();
        }
        else { // success or already bind
            App.eventHelper.PushData (PushUserDataCallback);
        }
    }

    private void PushUserDataCallback (bool isPushSuccess)
    {
        if (debug)
        {
            Print (string.Format ("PushUserDataCallback: {0}", isPushSuccess ? "success" : "failure"));
        }
        
        // A successful push leads to a pull. A failed push hides the overlay and restarts the
        // load.
        if (isPushSuccess)
        {
            //存档发送完毕意味着mycats存在
            PullUserData ();
        }
        else
        {
            App.loadingView.SetLoading(false, true);
            App.loadingView.Loading();
        }
    }
    //check 
    public void Relogin ()
    {
        // Loads the Login scene without showing the overlay and writes the current user id to
        // LastID, so the next StartServerAuth compares the returned account against it.
        App.loadingView.Loading("Login", null, false);
        UserdbStore userdbStore = App.stores["userdb"] as UserdbStore;
        long user_id = userdbStore.playerInfo.id;
        PlayerPrefs.SetString("LastID" , user_id.ToString());
    }

    void Print(System.Object message)
    {
        // Called only behind the debug flag.
        Debug.Log (message);
    }
}
