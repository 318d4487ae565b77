/*
 * Drives the login-time resource update: the LoginView's download panel, its buttons, the download
 * itself, and what a later start does with the same data folder. Panel looks up the
 * ProgressBarController each time it is called, so it still works after a scene reload. The tests
 * vary the update server (running, down, serving a custom folder, asking for a restart), offline
 * mode and channel, then check the panel labels and the visible buttons reported by Game.Buttons.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ABM;
using Servers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class UpdateTests
{
    static ProgressBarController Panel()
    {
        return Game.Find<LoginView>("LoginView").download.GetComponent<ProgressBarController>();
    }

    [Fact]
    public void FirstStartDownloadsTheUpdateAndTheSecondFindsNothing()
    {
        // The first game's data folder is handed to the second game so that the second one finds
        // the update already applied.
        string data;
        using (var game = new Game())
        {
            data = game.data;
            ProgressBarController panel = Panel();
            Assert.Equal("检测到有新资源，立即更新？", panel.infoLabel.text);
            Assert.Equal(0f, panel.indicator.fillAmount);
            Assert.Equal(new[] { "DownloadStartButton", "DownloadCancelButton" }, Game.Buttons());

            // The file served as the update; its size is the expected total, and its text is the
            // expected loaded content.
            string file = Path.Combine(AppContext.BaseDirectory, "Update", "configs", "chinese.txt");
            Game.Press("DownloadStartButton");
            // The progress label has the form [index/count] path: received B/total B, where total
            // equals the file's length.
            Assert.Matches(@"^\[1/1\] configs/chinese\.txt: \d+ B/" + new FileInfo(file).Length + " B$", panel.infoLabel.text);
            // A download faster than this press may already have shown the start button.
            Assert.Empty(Game.Buttons().Where(b => b.StartsWith("Download")));
            // No frame runs until the download is done, so the panel's last poll sees it complete.
            var update = (AssetBundleUpdate)typeof(LoginView).GetField("update", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game.Find<LoginView>("LoginView"));
            Assert.True(SpinWait.SpinUntil(() => update.completed, 10000));
            Game.Settle();
            Assert.Equal("更新完成", panel.infoLabel.text);
            Assert.Equal(new[] { "StartButton" }, Game.Buttons());
            var text = AssetBundleManager.loader.LoadAsset<TextAsset>("configs", "chinese");
            // Loading from the bundle finishes over frames, so frames are run for up to 5 seconds.
            Assert.True(Host.RunUntil(() => !text.keepWaiting, 5f));
            Assert.Equal(File.ReadAllText(file), text.result.text);
        }
        // A second start with the same data finds nothing new: only StartButton shows and the
        // panel stays hidden.
        using (new Game(data: data))
        {
            Assert.Equal(new[] { "StartButton" }, Game.Buttons());
            Assert.False(Panel().gameObject.activeSelf);
        }
    }

    [Theory]
    [InlineData("cancel", "", "检测到有新资源，立即更新？", "StartButton")]
    [InlineData("down", "", "无法连接更新服务", "StartButton")]
    [InlineData("offline", "", "", "StartButton")]
    [InlineData("down", "tencent", "无法连接更新服务", "WeChatButton QQButton")]
    public void WithoutADownloadTheLoginButtonsShow(string start, string channel, string info, string buttons)
    {
        // The update server runs in every case except "down".
        var options = new StandInOptions { startUpdateServer = start != "down" };
        using (new Game(options, offline: start == "offline", channel: channel))
        {
            // Cancelling keeps the prompt text in the label but still hides the panel.
            if (start == "cancel")
            {
                Game.Click("DownloadCancelButton");
            }
            Assert.Equal(info, Panel().infoLabel.text);
            Assert.False(Panel().gameObject.activeSelf);
            // With the tencent channel, the WeChat and QQ buttons show in place of StartButton.
            Assert.Equal(buttons.Split(' '), Game.Buttons());
        }
    }

    [Fact]
    public void AFailedDownloadShowsTheFileAndHidesBothButtons()
    {
        // A temporary folder serves as the update source and holds a single file.
        string folder = Directory.CreateTempSubdirectory("update-test-").FullName;
        Directory.CreateDirectory(Path.Combine(folder, "configs"));
        File.WriteAllText(Path.Combine(folder, "configs", "chinese.txt"), "新的字");
        using (new Game(new StandInOptions { updateFolder = folder }))
        {
            ProgressBarController panel = Panel();
            // Deleted after the game has already seen the update but before the download starts,
            // so the download fails on this file.
            File.Delete(Path.Combine(folder, "configs", "chinese.txt"));
            Game.Press("DownloadStartButton");
            Assert.True(Host.RunUntil(() => panel.errorLabel.gameObject.activeSelf, 10f));
            Assert.Equal("[1/1] configs/chinese.txt: 下载失败", panel.errorLabel.text);
            // On failure the error label replaces the info label and the panel stays up with no
            // buttons.
            Assert.False(panel.infoLabel.gameObject.activeSelf);
            Assert.True(panel.gameObject.activeInHierarchy);
            Assert.Empty(Game.Buttons());
        }
    }

    [Fact]
    public void AnUpdateNeedingARestartReloadsLoginWhichSkipsTheCheckOnce()
    {
        using (var game = new Game(boot: false))
        {
            // The restart flag has to be set before boot, so the game starts with boot off and
            // builds the boot scene by hand.
            game.servers.update.restart = true;
            Scenes.Register();
            Scenes.BuildBoot();
            Game.Settle();
            Game.Click("DownloadStartButton");

            Assert.Equal("Login", SceneManager.GetActiveScene().name);
            // Login is shown twice: once before the restart and once after the reload.
            Assert.Equal(2, TalkingDataGA.events.Count(e => e == "TD ShowLogin"));
            // The reloaded login skips the check once, leaving the label empty.
            Assert.Equal("", Panel().infoLabel.text);
            Assert.Equal(new[] { "StartButton" }, Game.Buttons());

            // A later load of Login runs the check again and shows the checking text.
            SceneManager.LoadScene("Login");
            Game.Settle();
            Assert.Equal("检查更新", Panel().infoLabel.text);
            Assert.Equal(new[] { "StartButton" }, Game.Buttons());
        }
    }
}
