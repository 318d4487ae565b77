/*
 * Drives App.loadingView directly and checks when its background, merge pictures, reload panel and
 * input switch on and off. Each test starts from an offline Game settled on Login, and most
 * timings are checked about 0.1 s before and after a threshold.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zi;
using Object = UnityEngine.Object;

// The loading overlay as the boot scene places it (App.loadingView), on game time.
public class LoadingViewTests
{
    /// <summary>
    /// Turns seconds into a rounded frame count at 30 frames per second. For example, 0.5 s runs 15
    /// frames and 1.9 s runs 57, so every Run below is a whole number of frames.
    /// </summary>
    static void Run(float seconds)
    {
        Host.Frames((int)Math.Round(seconds * 30));
    }

    [Fact]
    public void ShowingTurnsInputOffWithAnotherMergePictureEachTime()
    {
        using (new Game(offline: true))
        {
            var view = App.loadingView;
            int last = -1;
            for (int i = 0; i < 8; i++)
            {
                view.SetLoading(true);
                Assert.False(App.inputEnabled);
                Assert.True(view.bgParent.activeSelf);
                // While the view is showing, exactly one merge picture is active. Assert.Single
                // returns its index, which must differ from the previous pass's index; -1 lets the
                // first pass through.
                int shown = Assert.Single(Enumerable.Range(0, view.merges.Length), m => view.merges[m].activeSelf);
                Assert.NotEqual(last, shown);
                last = shown;
                // This three-argument hide clears the view within 0.5 s, so each of the eight
                // passes starts hidden with input on.
                view.SetLoading(false, true, true);
                Run(0.5f);
                Assert.False(view.bgParent.activeSelf);
                Assert.True(App.inputEnabled);
            }
        }
    }

    [Fact]
    public void AnEarlyHideWaitsOutTheMinimumExceptAtLogin()
    {
        using (new Game(offline: true))
        {
            var view = App.loadingView;
            // Shown for 1 s and then hidden, the view is still up at 2.9 s and gone by 3.5 s, so
            // an early hide waits for a minimum of about 3 s.
            view.SetLoading(true);
            Run(1f);
            view.SetLoading(false);
            Run(1.9f);
            Assert.True(view.bgParent.activeSelf);
            Assert.False(App.inputEnabled);
            Run(0.6f);
            Assert.False(view.bgParent.activeSelf);
            Assert.True(App.inputEnabled);

            // With true, true, the same early hide is not held back: the view is gone 0.5 s later.
            view.SetLoading(true, true, true);
            Run(1f);
            view.SetLoading(false, true, true);
            Run(0.5f);
            Assert.False(view.bgParent.activeSelf);
        }
    }

    [Fact]
    public void BackgroundlessRequestsNestAndStayHalfTheMinimum()
    {
        using (new Game(offline: true))
        {
            var view = App.loadingView;
            // Two background-less shows need two hides. After only one, the view is still up 2.2 s
            // in, past the 1.5 s it would otherwise keep, and only the second hide lets it clear.
            view.SetLoading(true, false);
            view.SetLoading(true, false);
            Run(0.2f);
            view.SetLoading(false, false);
            Run(2f);
            Assert.True(view.bgParent.activeSelf);
            view.SetLoading(false, false);
            Run(0.5f);
            Assert.False(view.bgParent.activeSelf);

            // Hidden 0.5 s after showing, it stays until minShowDuration / 2 (1.5 s).
            view.SetLoading(true, false);
            Run(0.5f);
            view.SetLoading(false, false);
            Run(0.9f);
            Assert.True(view.bgParent.activeSelf);
            Assert.False(App.inputEnabled);
            Run(0.6f);
            Assert.False(view.bgParent.activeSelf);
            Assert.True(App.inputEnabled);
        }
    }

    [Fact]
    public void LeftUpPastWaitDurationItOffersReloadOrGivesUp()
    {
        using (new Game(offline: true))
        {
            var view = App.loadingView;
            // A default show left up past waitDuration brings up the reload panel and turns input
            // back on under the still visible background.
            view.SetLoading(true);
            Run(view.waitDuration - 0.1f);
            Assert.False(view.reloadPanel.activeSelf);
            Run(0.2f);
            Assert.True(view.reloadPanel.activeSelf);
            Assert.True(view.bgParent.activeSelf);
            Assert.True(App.inputEnabled);

            view.SetLoading(false, true, true);
            Run(0.5f);
            // A background-less show left past waitDuration pushes a single FlapWords activity
            // instead, shows no reload panel, and clears 0.5 s later with input restored.
            view.SetLoading(true, false);
            Run(view.waitDuration + 0.1f);
            Assert.Equal(new[] { "FlapWords: \"加载失败了，请重新连接!\"" }, Game.Activities());
            Assert.False(view.reloadPanel.activeSelf);
            Run(0.5f);
            Assert.False(view.bgParent.activeSelf);
            Assert.True(App.inputEnabled);
        }
    }

    [Fact]
    public void ARepeatedShowOrABlockedHideKeepsATimeout()
    {
        using (new Game(offline: true))
        {
            var view = App.loadingView;
            view.SetLoading(true);
            Run(1f);
            view.SetLoading(true);
            Run(view.waitDuration + 0.1f);
            Assert.True(view.reloadPanel.activeSelf);
            Assert.True(App.inputEnabled);

            view.SetLoading(false, true, true);
            Run(0.5f);
            // Two background-less shows with one hide leave a request open, so the timeout still
            // pushes FlapWords: a hide that cannot close the view does not cancel it.
            view.SetLoading(true, false);
            view.SetLoading(true, false);
            Run(1f);
            view.SetLoading(false, false);
            Run(view.waitDuration);
            Assert.Equal(new[] { "FlapWords: \"加载失败了，请重新连接!\"" }, Game.Activities());
            Run(0.5f);
            Assert.False(view.bgParent.activeSelf);
            Assert.True(App.inputEnabled);
        }
    }

    [Fact]
    public void LoadingMainWaitsDelayTimeAndReloadReloadsTheScene()
    {
        using (new Game(offline: true))
        {
            ViewTests.LoadGameAssembly();
            var view = App.loadingView;
            // Held so the scene reload can be told apart: afterwards this reference compares equal
            // to null while exactly one new LoginView exists.
            var login = Object.FindObjectsOfType<LoginView>().Single();
            view.SetLoading(true);
            Run(view.waitDuration + 0.1f);
            // Tapping reload after the timeout hides the panel at once, reloads the Login scene
            // and clears the view within 1 s.
            GameObject.Find("ReloadButton").SendMessage("OnClick");
            Assert.False(view.reloadPanel.activeSelf);
            Run(1f);
            Assert.False(view.bgParent.activeSelf);
            Assert.Equal("Login", SceneManager.GetActiveScene().name);
            Assert.True(login == null);
            Assert.Single(Object.FindObjectsOfType<LoginView>());

            // Loading shows the view with input off and changes scene only after delayTime: the
            // scene is still Login at delayTime - 0.1 s and Main by delayTime + 0.2 s.
            view.Loading("Main");
            Assert.True(view.bgParent.activeSelf);
            Assert.False(App.inputEnabled);
            Run(view.delayTime - 0.1f);
            Assert.Equal("Login", SceneManager.GetActiveScene().name);
            Run(0.3f);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);

            var main = Object.FindObjectsOfType<MainView>().Single();
            Run(view.waitDuration);
            // Reloading in Main, unlike Login, leaves the view up with input off after 1 s, and
            // its timeout runs again: the reload panel is back after another waitDuration.
            GameObject.Find("ReloadButton").SendMessage("OnClick");
            Assert.False(view.reloadPanel.activeSelf);
            Assert.False(App.inputEnabled);
            Run(1f);
            Assert.True(view.bgParent.activeSelf);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            Assert.True(main == null);
            Assert.Single(Object.FindObjectsOfType<MainView>());
            Run(view.waitDuration);
            Assert.True(view.reloadPanel.activeSelf);
        }
    }

    [Fact]
    public void ResumingRestoresOneEnergyPerIntervalUpToTheMax()
    {
        using (new Game(offline: true))
        {
            AppBoot.InitStore();
            var userdb = (UserdbStore)App.stores["userdb"];
            userdb.playerInfo.energy = 1;
            // The last restore was 2 intervals plus 60 s ago. Resuming raises energy from 1 to 3;
            // the extra 60 s adds nothing, and the pause before it changes nothing.
            userdb.playerInfo.energyTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 2 * UserdbStore.restoreEnergySeconds - 60;
            Host.Pause(true);
            Assert.Equal(1, userdb.playerInfo.energy);
            Host.Pause(false);
            Assert.Equal(3, userdb.playerInfo.energy);
            // A new UserdbStore also reads 3, so the restored energy was saved, not just held in
            // memory.
            Assert.Equal(3, new UserdbStore().playerInfo.energy);
            // A second resume adds nothing, so the first one must have moved energyTime forward
            // past the intervals it counted.
            Host.Pause(false);
            Assert.Equal(3, userdb.playerInfo.energy);

            // Ten more intervals would add more energy than the limit allows; the resume stops at
            // maxEnergy.
            userdb.playerInfo.energyTime -= 10 * UserdbStore.restoreEnergySeconds;
            Host.Pause(false);
            Assert.Equal(UserdbStore.maxEnergy, userdb.playerInfo.energy);
        }
    }
}
