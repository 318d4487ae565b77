using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using ABM;
using FullSerializer;
using Raven;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zi;

/// <summary>
/// The game's root, on the boot object and kept across scenes. It holds the shared services and
/// hands network replies to their callbacks on the main thread.
/// </summary>
public class App : MonoBehaviour
{
    public static App app;
    public static LoadingView loadingView;
    public static NetworkClient network;
    public static EventHelper eventHelper;
    public static RavenClient raven;
    public static Stores stores;
    public static string gameChannel;
    public static NetworkState networkState;
    public static bool isSdkInit;
    public static bool inputEnabled = true;

    static readonly ConcurrentQueue<Action> replies = new ConcurrentQueue<Action>();

    void Awake()
    {
        app = this;
        DontDestroyOnLoad(gameObject);
        loadingView = GetComponentInChildren<LoadingView>();
        network = new NetworkClient();
        eventHelper = new EventHelper();
        raven = new RavenClient();
        stores = new Stores();
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        gameChannel = jc.GetStatic<AndroidJavaObject>("currentActivity").Call<string>("getChannel");
    }

    void Update()
    {
        Action reply;
        while (replies.TryDequeue(out reply))
        {
            reply();
        }
    }

    void OnApplicationQuit()
    {
        MyTD.Instance.OnEnd();
    }

    /// <summary>
    /// Queues a reply that arrived on another thread; the next Update runs it.
    /// </summary>
    public static void Post(Action reply)
    {
        replies.Enqueue(reply);
    }

    public static void EnableInput(bool enable)
    {
        inputEnabled = enable;
    }

    public static void ShowFlapWords(string words)
    {
        ActivityActionsCreator.Push("FlapWords", new fsData(words));
    }

    public static void Restart()
    {
        SceneManager.LoadScene("Login");
    }

    /// <summary>
    /// Asks the center for the server list. The list is in, and App.network pointed at the
    /// official server, once the reply has been handed on.
    /// </summary>
    public void InitServer()
    {
        MyTD.Instance.OnInitServer();
        WebHelpers.httpResCallbackHandler += InitServerCallback;
        WebHelpers.CreatHttpRequest(AssetBundleManager.clientInfo.centerAddress + "/servers", AssetBundleManager.clientInfo.centerApiKey);
        MyTD.Instance.OnCreatHttpRequestSevers();
    }

    void InitServerCallback(bool isSuccess, HttpStatusCode httpStatusCode, string response)
    {
        WebHelpers.httpResCallbackHandler -= InitServerCallback;
        if (!isSuccess || string.IsNullOrEmpty(response))
        {
            return;
        }
        MyTD.Instance.OnDecodeServerResponse();
        ServersStore serversStore = stores["servers"] as ServersStore;
        serversStore.data = Json.Parse<ServersData>(response);
        network.SetServer(serversStore.data.servers[1].address);
    }

    public void TDSetAccount()
    {
        UserdbStore userdbStore = stores["userdb"] as UserdbStore;
        MyTD.Instance.OnSetAccount(new Dictionary<string, object>()
        {
            {"id", userdbStore.playerInfo.id},
            {"username", userdbStore.playerInfo.username},
            {"provider", userdbStore.playerInfo.provider}
        });
    }
}
