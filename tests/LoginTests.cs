using System.Linq;
using System.Net.Http;
using System.Reflection;
using ABM;
using Newtonsoft.Json.Linq;
using Servers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoginTests
{
    /// <summary>
    /// Leaves the update server unstarted. Tests using these options click StartButton without
    /// first clicking DownloadCancelButton, as the default-option test has to.
    /// </summary>
    static StandInOptions NoUpdate()
    {
        return new StandInOptions { startUpdateServer = false };
    }

    /// <summary>
    /// The cast uses as, so a missing or differently typed store fails here with a
    /// NullReferenceException on playerInfo.
    /// </summary>
    static PlayerInfo Player()
    {
        return (App.stores["userdb"] as UserdbStore).playerInfo;
    }

    static string Token()
    {
        return (App.stores["accessToken"] as AccessTokenStore).data;
    }

    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    /// <summary>
    /// Only the events from the StartButton click onward, so boot events are left out; the result
    /// is empty if the click was never logged.
    /// </summary>
    static string[] EventsFromClick()
    {
        return TalkingDataGA.events.SkipWhile(e => e != "TD ClickStartButton").ToArray();
    }

    /// <summary>
    /// What the center's /auth answers for a new guest account, as an SDK login would hand it on.
    /// </summary>
    static string CenterAuthReply(Game game)
    {
        // Built from the client's own center address and API key, with a guest token newly made by
        // the server state, so the reply is one the game can pass to StartServerAuth.
        var request = new HttpRequestMessage(HttpMethod.Post, AssetBundleManager.clientInfo.centerAddress + "/auth")
        {
            Content = new StringContent("{\"token\":\"" + game.servers.state.NewGuestToken() + "\",\"provider\":\"xiaomi\"}"),
        };
        request.Headers.Add("X-Api-Key", AssetBundleManager.clientInfo.centerApiKey);
        using (var http = new HttpClient())
        {
            // Send is synchronous and Result blocks, so the reply body is complete before the
            // method returns.
            HttpResponseMessage response = http.Send(request);
            Assert.True(response.IsSuccessStatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }
    }

    [Fact]
    public void NewDeviceStartButtonLogsInAGuestAndReachesMain()
    {
        using (var game = new Game())
        {
            // With default options the update server runs, so DownloadCancelButton is clicked
            // before StartButton.
            Game.Click("DownloadCancelButton");
            Game.Click("StartButton");

            Assert.Equal("Main", Scene());
            Assert.Equal("Assembly-CSharp", AssetBundleBoot.mainAssembly.GetName().Name);
            // MainViewLogic, a type from the loaded game assembly, must be attached to MainView,
            // which shows the assembly's code is running.
            Assert.NotNull(Game.Find<MainView>("MainView").gameObject.GetComponent(AssetBundleBoot.mainAssembly.GetType("MainViewLogic")));
            Account account = game.servers.state.FindByAccessToken(Token());
            Assert.NotNull(account);
            Assert.True(account.created);
            Assert.Equal((account.id, account.username, account.nickname), (Player().id, Player().username, Player().nickname));
            // A new AccessTokenStore reads the same token, so the token was saved to the data
            // folder.
            Assert.Equal(Token(), new AccessTokenStore().data);
            Assert.Equal(NetworkState.Online, App.networkState);
            Assert.Equal(new[]
            {
                "TD ClickStartButton", "TD InitConfig", "TD InitStore", "TD InitServer", "TD DecodeServerResponse",
                "TD CreatHttpRequestServers", "TD GuestLogin", "TD GuestLoginCallBack", "TD CenterAuth",
                "TD CenterAuthCallBack", "TD ServerAuth", "TD SetAccount", "TD HandShake", "TD CreatHttpRequestGuest",
                "TD HandShakeCallBack",
            }, EventsFromClick());
        }
    }

    [Fact]
    public void TheDevicesPlayerDecidesHowTheNextStartsGo()
    {
        // One data folder carries the device through four starts: offline with no player, online
        // for a first login, online again against the kept server state, and offline again.
        string data;
        using (var game = new Game(offline: true))
        {
            data = game.data;
            Game.Click("StartButton");
            Assert.Equal("Login", Scene());
            // With no saved player and no network, the start stays on Login with this Tip.
            Assert.Equal(new[] { "Tip: \"首次登录需要连接网络，请保持网络通畅，重新进入游戏。\"" }, Game.Activities());
        }
        ServerState state;
        long id;
        using (var game = new Game(NoUpdate(), data: data))
        {
            Game.Click("StartButton");
            Assert.Equal("Main", Scene());
            state = game.servers.state;
            id = Player().id;
        }
        // Passing the earlier state keeps the account on the server. This start therefore goes
        // from GuestLogin straight to HandShake, with no CenterAuth, ServerAuth or SetAccount.
        using (new Game(new StandInOptions { startUpdateServer = false, state = state }, data: data))
        {
            Game.Click("StartButton");
            Assert.Equal("Main", Scene());
            Assert.Equal(id, Player().id);
            Assert.Equal(NetworkState.Online, App.networkState);
            Assert.Equal(new[]
            {
                "TD ClickStartButton", "TD InitConfig", "TD InitStore", "TD InitServer", "TD DecodeServerResponse",
                "TD CreatHttpRequestServers", "TD GuestLogin", "TD HandShake", "TD HandShakeCallBack",
            }, EventsFromClick());

            // LastID is overwritten with 0 before Relogin; once the scene is back at Login, it
            // holds the player's id again.
            PlayerPrefs.SetString("LastID", "0");
            LoginLogic.Instance.Relogin();
            Host.RunUntil(() => Scene() == "Login", 5f);
            Assert.Equal("Login", Scene());
            Assert.Equal(id.ToString(), PlayerPrefs.GetString("LastID"));
        }
        // Offline but with the player saved, the start reaches Main in the Offline state with the
        // same id.
        using (new Game(offline: true, data: data))
        {
            Game.Click("StartButton");
            Assert.Equal("Main", Scene());
            Assert.Equal(id, Player().id);
            Assert.Equal(NetworkState.Offline, App.networkState);
        }
    }

    [Fact]
    public void ATapWhileStartingIsIgnoredAndALaterOneStartsAgain()
    {
        using (new Game(offline: true))
        {
            // Press does not settle, so the Click's tap lands while the first start is still
            // running. The single LoadAssembly, single InitConfig and single activity show that
            // the second tap started nothing.
            Game.Press("StartButton");
            Game.Click("StartButton");
            Assert.Single(TalkingDataGA.events, "TD LoadAssembly");
            Assert.Single(TalkingDataGA.events, "TD InitConfig");
            Assert.Single(Game.Activities());

            Game.Click("StartButton");
            Assert.Equal(2, Game.Activities().Count);
        }
    }

    [Fact]
    public void ARefusedProfileUpdateStillLoadsMain()
    {
        using (new Game(offline: true))
        {
            ViewTests.LoadGameAssembly();
            App.loadingView.SetLoading(true, true, true);
            // The private callback is found by name as a non-public instance method, so renaming
            // it or changing its three parameters breaks this test.
            typeof(LoginLogic).GetMethod("ModifyProfileNameCallback", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(LoginLogic.Instance, new object[] { 2, "404", FullSerializer.fsData.CreateDictionary() });
            Game.Settle();
            Assert.Equal("Main", Scene());
        }
    }

    [Theory]
    [InlineData("维护")]
    [InlineData("停机")]
    public void OfficialServerDownShowsItsNoticeThenMain(string status)
    {
        using (new Game(new StandInOptions { startUpdateServer = false, officialStatus = status }))
        {
            Game.Press("StartButton");
            Assert.True(Host.RunUntil(() => Game.Activities().Any(), 10f));
            Assert.StartsWith("Notice: ", Assert.Single(Game.Activities()));
            Assert.Contains(status, Game.Activities()[0]);
            Game.Settle();
            Assert.Equal("Main", Scene());
        }
    }

    [Fact]
    public void WrongApiKeyTellsToReinstall()
    {
        // The servers expect a different API key from the one the client sends, so the start ends
        // with this Tip and no access token is stored.
        using (new Game(new StandInOptions { startUpdateServer = false, apiKey = "not-the-client-key" }))
        {
            Game.Press("StartButton");
            Assert.True(Host.RunUntil(() => Game.Activities().Any(), 10f));
            Assert.Equal(new[] { "Tip: \"客户端已经失效，需要重新下载安装新版本\"" }, Game.Activities());
            Assert.Null(Token());
        }
    }

    [Fact]
    public void ChannelWithoutCenterAddressAsksToQuit()
    {
        using (new Game(NoUpdate(), channel: "xiaomi"))
        {
            // Cleared after boot and before the click, so the xiaomi channel has no center
            // address: the start asks to quit and never calls login() on the activity.
            AssetBundleManager.clientInfo.centerAddress = "";
            Game.Click("StartButton");
            Assert.Equal("Login", Scene());
            Assert.StartsWith("QuitAppConfirm: ", Assert.Single(Game.Activities()));
            Assert.DoesNotContain("login()", AndroidActivity.calls);
        }
    }

    [Fact]
    public void TencentWeChatButtonAsksTheActivityForAWeChatLogin()
    {
        using (new Game(NoUpdate(), channel: "tencent"))
        {
            Game.Press("WeChatButton");
            // Exactly two calls, in order: setVerifyParams with the center address first, then
            // loginCustom(wx).
            Assert.True(Host.RunUntil(() => AndroidActivity.calls.Count == 2, 10f));
            Assert.Equal("loginCustom(wx)", AndroidActivity.calls[1]);
            Assert.StartsWith("setVerifyParams(" + AssetBundleManager.clientInfo.centerAddress + ",", AndroidActivity.calls[0]);
        }
    }

    [Fact]
    public void SdkChannelLoginThenServerAuthLogsInAndSwitchesAccounts()
    {
        using (var game = new Game(NoUpdate(), channel: "xiaomi"))
        {
            Game.Press("StartButton");
            // The channel start hands off by calling login() on the activity. The test then plays
            // the SDK's part by passing a center reply to StartServerAuth.
            Assert.True(Host.RunUntil(() => AndroidActivity.calls.Contains("login()"), 10f));

            string first = CenterAuthReply(game);
            LoginLogic.Instance.StartServerAuth(first);
            Game.Settle();
            Assert.Equal("Main", Scene());
            Assert.Equal((long)JObject.Parse(first)["id"], Player().id);
            Assert.Equal((string)JObject.Parse(first)["access_token"], Token());
            Assert.Equal(Player().id.ToString(), PlayerPrefs.GetString("LastID"));

            // Unsynced progress of the first account and its mails and friends on the device.
            Account old = game.servers.state.FindByAccessToken(Token());
            Player().v = 7;
            (App.stores["mails"] as MailsStore).data = new MailsData { v = 3, mails = new JArray("mail") };
            (App.stores["friends"] as FriendsStore).data = new FriendsData { v = 2, friends = new JArray("friend") };
            JObject second = JObject.Parse(CenterAuthReply(game));
            LoginLogic.Instance.StartServerAuth(second.ToString());
            Game.Settle();

            // After switching, the server's copy of the first account holds v 7. Locally the
            // player, mails and friends belong to the second account, with version 0 and empty
            // lists, and LastID follows the new id.
            Assert.Equal(7, old.v);
            Account now = game.servers.state.FindByAccessToken(Token());
            Assert.Equal((long)second["id"], now.id);
            Assert.Equal((now.id, now.username, now.nickname, 0L), (Player().id, Player().username, Player().nickname, Player().v));
            Assert.Equal((0L, 0), ((App.stores["mails"] as MailsStore).data.v, (App.stores["mails"] as MailsStore).data.mails.Count));
            Assert.Equal((0L, 0), ((App.stores["friends"] as FriendsStore).data.v, (App.stores["friends"] as FriendsStore).data.friends.Count));
            Assert.Equal(now.id.ToString(), PlayerPrefs.GetString("LastID"));
            Assert.Equal(NetworkState.Online, App.networkState);
        }
    }
}
