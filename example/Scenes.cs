// The scenes the game's build would hold, made as plain objects: the boot scene, Login and Main.
using ABM;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Binds the scene names to their builders; Program calls this before BuildBoot, because the
    /// boot object's AssetBundleBoot asks for "Login" by name in its Start.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("Login", BuildLogin);
        Host.RegisterScene("Main", () => Child(null, "MainView").AddComponent<MainView>());
    }

    /// <summary>
    /// An object built inactive is skipped by GameObject.Find and by Program's activeInHierarchy
    /// filters, so it cannot be clicked or reported until something activates it.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The boot object: App, AssetBundleBoot and the loading overlay under it.
    /// </summary>
    public static GameObject BuildBoot()
    {
        // App and AssetBundleBoot are added last: adding App runs its Awake at once, and that
        // Awake looks up LoadingView with GetComponentInChildren, so the overlay must already be
        // in place.
        var boot = new GameObject("App");
        var loading = Child(boot, "LoadingView");
        loading.AddComponent<UIPanel>();
        loading.AddComponent<TweenAlpha>().duration = 0.4f;
        // BgParent starts hidden, so everything under it, the reload button included, stays out of
        // the button list and out of reach of a click until it is shown.
        var bgParent = Child(loading, "BgParent", false);
        var view = loading.AddComponent<LoadingView>();
        view.bgParent = bgParent;
        view.tipParent = Child(bgParent, "Tip");
        view.plane = Child(bgParent, "Plane", false);
        // The merge slots, their effect children and the particle systems are parallel arrays,
        // matched by index 0 and 1.
        view.merges = new[] { Child(bgParent, "Merge0", false), Child(bgParent, "Merge1", false) };
        view.mergesEffect = new[] { Child(view.merges[0], "Effect0", false), Child(view.merges[1], "Effect1", false) };
        view.mergesPS = new[] { view.mergesEffect[0].AddComponent<ParticleSystem>(), view.mergesEffect[1].AddComponent<ParticleSystem>() };
        view.BG = Child(bgParent, "BG");
        view.BG.AddComponent<UISprite>();
        view.boxParent = Child(bgParent, "Box");
        view.boxParent.AddComponent<FitWidthToScreenAspect>();
        view.backdrop = Child(bgParent, "Backdrop");
        view.reloadPanel = Child(bgParent, "ReloadPanel", false);
        view.reloadButton = Child(view.reloadPanel, "ReloadButton");
        view.reloadButton.AddComponent<UIButton>();
        boot.AddComponent<App>();
        boot.AddComponent<AssetBundleBoot>();
        return boot;
    }

    static UILabel Label(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<UILabel>();
    }

    static GameObject Button(GameObject parent, string name, bool active = true)
    {
        var go = Child(parent, name, active);
        go.AddComponent<UIButton>();
        return go;
    }

    public static void BuildLogin()
    {
        // StartButton, WeChatButton and QQButton are built inactive, so on Login's first frames
        // only the two download buttons count toward Settle's check that a button is shown.
        var root = Child(null, "LoginView");
        var download = Child(root, "Download");
        var progress = download.AddComponent<ProgressBarController>();
        progress.infoLabel = Label(download, "InfoLabel");
        progress.errorLabel = Label(download, "ErrorLabel");
        progress.indicator = Child(download, "Indicator").AddComponent<UISprite>();
        Button(download, "DownloadStartButton");
        Button(download, "DownloadCancelButton");
        var login = root.AddComponent<LoginView>();
        login.versionLabel = Label(root, "VersionLabel");
        login.download = download;
        login.startButton = Button(root, "StartButton", false);
        login.weChatButton = Button(root, "WeChatButton", false);
        login.qqButton = Button(root, "QQButton", false);
        login.baseFont = new Font();
    }
}
