/*
 * Sends the game's analytics to TalkingDataGA through one lazily created instance. Creating that
 * instance asks the current Unity Android activity for a channel string, which OnStart then sends
 * along with the app id. Each event method stamps its payload with a "time" entry holding seconds
 * since startup and fires an event under a fixed name. Some build a fresh dictionary; others add
 * to and send the caller's. OnStart and OnEnd bracket the session.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyTD {
	/// <summary>
	/// Null until Instance is first read and never reassigned afterwards, so the channel is read
	/// once per run.
	/// </summary>
	private static MyTD _instance;

	private string tdAppId = "YOUR_TALKINGDATA_APP_ID";
	public static bool debug = false;
    // 渠道标识
    private string gameChannel = string.Empty;
    /// <summary>
    /// Reaches the running activity through UnityPlayer.currentActivity and calls its getChannel
    /// method. Constructing this class therefore needs the Android player, with an activity that
    /// defines that method.
    /// </summary>
    public MyTD()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        this.gameChannel = jo.Call<string>("getChannel");
    }
	/// <summary>
	/// Builds the instance on first access, which is also when the Java channel lookup runs.
	/// </summary>
	public static MyTD Instance {
		get {
			if (_instance == null) {
				_instance = new MyTD();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Passes the app id together with the channel captured in the constructor, so the channel
	/// stays fixed for the session.
	/// </summary>
	public void OnStart() {
        TalkingDataGA.OnStart(this.tdAppId, this.gameChannel);
	}

	public void OnEnd() {
		TalkingDataGA.OnEnd();
	}

    /// <summary>
    /// Asks the activity for the phone model and Android version on every call rather than caching
    /// them, then sends both with the time stamp.
    /// </summary>
    public void OnTDInit()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        string phoneModel = jo.Call<string>("getPhoneModel");
        string androidVersion = jo.Call<string>("getAndroidVersion");
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("phoneModel", phoneModel);
        dictionary.Add("androidVersion", androidVersion);
        // Seconds since startup, unaffected by time scale; a call 12.5 s after launch sends 12.5.
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD Init", dictionary);
    }

    /// <summary>
    /// A fresh dictionary per call, so the "time" key cannot collide.
    /// </summary>
    public void OnInitializeABM()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD InitializeABM", dictionary);
    }
    public void OnLoadLogin()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD LoadLogin", dictionary);
    }
    /// <summary>
    /// Changes the caller's dictionary in place. It must not already hold a "time" key, because
    /// Dictionary.Add throws ArgumentException on a duplicate, so passing the same dictionary twice
    /// fails on the second call.
    /// </summary>
    public void OnBuyGift(Dictionary<string, object> dic)
    {
        dic.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD BuyGift", dic);
    }

    public void OnBuyItem(Dictionary<string, object> dic)
    {
        dic.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD BuyItem", dic);
    }
    /// <summary>
    /// Adds to the caller's dictionary like OnBuyGift. The event is reported as "TD
    /// CrystalToCoinBuyItem", not under the method's name.
    /// </summary>
    public void OnCrystalToCoin(Dictionary<string, object> dic)
    {
        dic.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD CrystalToCoinBuyItem", dic);
    }

    public void OnShowLogin()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD ShowLogin", dictionary);
    }

    public void OnClickStartButton()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD ClickStartButton", dictionary);
    }

    public void OnLoadAssembly()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD LoadAssembly", dictionary);
    }

    public void OnInitConfig()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD InitConfig", dictionary);
    }


    public void OnInitStore()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD InitStore", dictionary);
    }

    public void OnInitServer()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD InitServer", dictionary);
    }

    public void OnShowArea()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD ShowArea", dictionary);
    }

    /// <summary>
    /// Reported under "TD CreatHttpRequestServers", a name that differs from the method's.
    /// </summary>
    public void OnCreatHttpRequestSevers()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD CreatHttpRequestServers", dictionary);
    }

    public void OnDecodeServerResponse()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD DecodeServerResponse", dictionary);
    }


    public void OnGuestLogin()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD GuestLogin", dictionary);
    }

    /// <summary>
    /// Reported as "TD CreatHttpRequestGuest", in the singular, unlike the method name.
    /// </summary>
    public void OnCreatHttpRequestGuests()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD CreatHttpRequestGuest", dictionary);
    }

    public void OnGuestLoginCallBack()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD GuestLoginCallBack", dictionary);
    }

    public void OnCenterAuth()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD CenterAuth", dictionary);
    }    


    /// <summary>
    /// Follows the same rule as the other caller-dictionary methods: a null dictionary, or one
    /// already holding "time", throws before anything is sent.
    /// </summary>
    public void OnCenterAuthCallBack(Dictionary<string, object> dic)
    {
        dic.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD CenterAuthCallBack", dic);
    }

   
    public void OnServerAuth()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD ServerAuth", dictionary);
    }



    /// <summary>
    /// The time stamp is added after the caller's entries, and both are sent together.
    /// </summary>
    public void OnHandShake(Dictionary<string, object> dic)
    {
        dic.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD HandShake", dic);
    }


    public void OnHandShakeCallBack(Dictionary<string, object> dic)
    {
        dic.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD HandShakeCallBack", dic);
    }

    public void OnOnlineLogin()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD OnlineLogin", dictionary);
    }

    /// <summary>
    /// Adds "time" to the caller's account data and sends it as "TD SetAccount". The dictionary
    /// still holds the added key after return.
    /// </summary>
    public void OnSetAccount(Dictionary<string,object> dic)
    {
        dic.Add("time", Time.realtimeSinceStartup);
        TalkingDataGA.OnEvent("TD SetAccount", dic);
    }
}
