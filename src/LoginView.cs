/*
 * Runs the login screen. Start wires the buttons, then checks for asset bundle updates, or when
 * offline goes straight to OnDownloadCancel. CheckUpdate shows the download panel only if the
 * downloader reports an applicable update; OnDownloadStart runs ApplyUpdate, which either restarts
 * the app with _skipNextUpdate set or ends in OnDownloadCancel, which shows startButton or, on one
 * channel, weChatButton and qqButton. Starting the game loads Assembly-CSharp from a bundle into
 * AssetBundleBoot.mainAssembly, then initialises config, store and server, preloads font glyphs
 * and begins login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ABM;
using Zi;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Vector3 = UnityEngine.Vector3;
using Application = UnityEngine.Application;
using Store = Zi.Store;


public partial class LoginView : View
{
    public UILabel versionLabel;
    public GameObject download;
    public GameObject startButton;
    public Font baseFont;
    public GameObject weChatButton;
    public GameObject qqButton;

    /// <summary>
    /// Assigned in Start from child buttons found by name; OnDownloadStart hides both of them
    /// together.
    /// </summary>
    GameObject downloadStartButton;
    GameObject downloadCancelButton;

    ProgressBarController progressBarController;

    private AssetBundleUpdate update;
    private static Dictionary<string, int> hz;

    // 跳过资源检查。因为更换平台而需要重启。如果是新老资源匹配的话
    static bool _skipNextUpdate = false;

    // 开始游戏进行中，忽略重复点击
    bool _starting = false;

    /// <summary>
    /// 自定义信息
    /// </summary>
    public static string customInfo = string.Empty;

    public void Start()
    {
        progressBarController = download.GetComponent<ProgressBarController>();
        startButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnStartGame));
        weChatButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnWeChatClick));
        qqButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnQQClick));

        // Searches every child UIButton by GameObject name; buttons with other names get no
        // handler here.
        foreach (UIButton button in GetComponentsInChildren<UIButton>())
        {
            switch (button.name)
            {
                case "DownloadStartButton":
                    downloadCancelButton = button.gameObject;
                    button.onClick.Add(new EventDelegate(OnDownloadStart));
                    break;
                case "DownloadCancelButton":
                    downloadStartButton = button.gameObject;
                    button.onClick.Add(new EventDelegate(OnDownloadCancel));
                    break;
            }
        }

        download.SetActive(false);

        // Without network the update check is skipped and OnDownloadCancel shows the start
        // controls right away.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            StartCoroutine(CheckUpdate());
        }
        else
        {
            OnDownloadCancel();
        }
        
        // The same clientInfo.versionLabel is tagged on App.raven when the game starts.
        versionLabel.text = AssetBundleManager.clientInfo.versionLabel;
        
        MyTD.Instance.OnShowLogin();
    }

    /// <summary>
    /// 点中微信按钮
    /// </summary>
    private void OnWeChatClick()
    {
        customInfo = "wx";
        OnStartGame();
    }
    
    /// <summary>
    /// 点中QQ按钮
    /// </summary>
    private void OnQQClick()
    {
        customInfo = "qq";
        OnStartGame();
    }

    /// <summary>
    /// Shared by the start, WeChat and QQ buttons. The two channel buttons set customInfo before
    /// calling this. A tap while StartGame is still running is ignored.
    /// </summary>
    public void OnStartGame()
    {
        if (_starting)
        {
            return;
        }
		App.raven.SetTag("resourceVersion", AssetBundleManager.clientInfo.versionLabel);
        StartCoroutine(StartGame());
        MyTD.Instance.OnClickStartButton();
    }
    

    IEnumerator StartGame()
    {
        // StartCoroutine runs this body synchronously up to the first yield, so _starting is
        // already true when OnStartGame returns and a second tap in the same frame is ignored; the
        // flag is cleared only after the last step below.
        _starting = true;
        // Loaded before anything else, because each view's Start looks up its logic type in
        // AssetBundleBoot.mainAssembly, which LoadAssembly sets.
        yield return LoadAssembly();

        App.loadingView.SetLoading(true,true,true);
		// After turning the loading view on, waits its delayTime before config loading begins.
		yield return new WaitForSeconds(App.loadingView.delayTime);

        // InitConfig is yielded on, so it finishes before InitStore and InitServer run.
        yield return AppBoot.InitConfig();
        AppBoot.InitStore();

        App.app.InitServer();
        // 预加载config表里的中文字符，避免中文label严重延迟
        yield return FixBrokenWord();

        // When StartLogin returns false, the loading view is asked to load "Main" directly;
        // otherwise nothing more is done in this coroutine.
        if (!LoginLogic.Instance.StartLogin())
        {
            App.loadingView.Loading("Main", null, false);
        }
        _starting = false;
    }

    /// <summary>
    /// Loads the configs/chinese text asset and asks baseFont to add all of its characters to the
    /// font texture; it runs before the update check and again during StartGame.
    /// </summary>
    IEnumerator FixBrokenWord()
    {
        Texture texture = baseFont.material.mainTexture; // 没有主动访问mainTexture的话，RequestCharactersInTexture肯定是无效的
        var p = AssetBundleManager.loader.LoadAsset<TextAsset>("configs", "chinese");
        yield return p;
        string chineseTxt = p.result.text;
        baseFont.RequestCharactersInTexture(chineseTxt);
    }

    IEnumerator PreloadAB()
    {
        yield return AssetBundleManager.loader.LoadAssetBundle("font");
    }

    /// <summary>
    /// Reads the Assembly-CSharp TextAsset from the assembly-csharp bundle and loads its raw bytes
    /// with Assembly.Load(byte[]).
    /// </summary>
    IEnumerator LoadAssembly()
    {
        MyTD.Instance.OnLoadAssembly();
        var loader = AssetBundleManager.loader;
        var p = loader.LoadAsset<TextAsset>("assembly-csharp", "Assembly-CSharp");
        yield return p;
        // Every Start or Awake above that calls mainAssembly.GetType depends on this assignment
        // having already run.
        AssetBundleBoot.mainAssembly = System.Reflection.Assembly.Load(p.result.bytes);
    }

    IEnumerator CheckUpdate()
    {
        // Set by ApplyUpdate just before App.Restart and consumed here once, so only the first
        // check after a restart is skipped.
        if (_skipNextUpdate)
        {
            _skipNextUpdate = false;
            OnDownloadCancel(); // 跳过资源下载
            yield break; 
        }
        // Glyphs are requested before the first status message is written to the progress bar.
        yield return FixBrokenWord();
        progressBarController.Info("检查更新");
        AssetBundleDownloader downloader = AssetBundleManager.downloader;

        // The bar's Progress method is passed as the callback that reports progress during the
        // check.
        var checkPromise = downloader.CheckForUpdate(progressBarController.Progress);
        yield return checkPromise;
        // A failed check falls through to OnDownloadCancel, the same as when no update is
        // available.
        if (checkPromise.rejected)
        {
            progressBarController.Info("无法连接更新服务");
            OnDownloadCancel(); // 跳过资源下载
            yield break;
        }

        update = checkPromise.result;
        // The start controls stay hidden here; they appear only through OnDownloadCancel, after
        // the update is applied or cancelled.
        if (downloader.isUpdatable(update))
        {
            progressBarController.Info("检测到有新资源，立即更新？");
            progressBarController.Progress(0f);
            download.SetActive(true);
            if (App.loadingView != null)
            {
                App.loadingView.SetLoading(false, true, false);
            }
        }
        else
        {
            OnDownloadCancel(); // 跳过资源下载
        }
    }

    public IEnumerator ApplyUpdate()
    {
        AssetBundleDownloader downloader = AssetBundleManager.downloader;

        // The progress bar polls this same update object every frame, so it is bound right after
        // ApplyUpdate starts and shows per-file progress or the error.
        var updatePromise = downloader.ApplyUpdate(update);
        progressBarController.BindAssetBundleUpdate(update);
        yield return updatePromise;

        // On rejection the coroutine stops here; the panel stays with its buttons already hidden
        // by OnDownloadStart, and a set update.error is shown by the bound progress bar.
        if (updatePromise.rejected)
        {
            yield break;
        }

        // _skipNextUpdate is set first so the CheckUpdate after the restart does not look for
        // updates again; the panel and version label are hidden before App.Restart.
        if (update.shouldRestart)
        {
            _skipNextUpdate = true;
            download.SetActive(false);
            versionLabel.gameObject.SetActive(false);
            App.Restart();
        }
        else
        {
            OnDownloadCancel();
        }
    }

    /// <summary>
    /// Hiding both download buttons means neither can be tapped again while ApplyUpdate runs.
    /// </summary>
    public void OnDownloadStart()
    {
        downloadStartButton.SetActive(false);
        downloadCancelButton.SetActive(false);
        StartCoroutine(ApplyUpdate());
    }

    /// <summary>
    /// Common exit of every path that does not restart: offline start, skipped check, failed check,
    /// no update and finished update.
    /// </summary>
    public void OnDownloadCancel()
    {
        download.SetActive(false);
        // 如果是腾讯渠道，则不显示立即开始游戏按钮
        if (App.gameChannel == "tencent")
        {
            weChatButton.SetActive(true);
            qqButton.SetActive(true);
        }
        else
        {
            startButton.SetActive(true);
        }

        if (App.loadingView != null)
        {
            App.loadingView.SetLoading(false, true, false);
        }
    }
}
