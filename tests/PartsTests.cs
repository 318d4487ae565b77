/*
 * Exercises several small game parts, each inside its own Game scope: the test level loader, the
 * plug and target id tables, the plug type's effect lookup and ordering, the bomb cross lines, and
 * a few UI helpers. Each test builds objects with Scenes.Child, drives them directly or through
 * Host.Frame, and checks object state or the log returned by Game.Activities. The nested Plugs and
 * Targets subclasses take their table data from static fields, which must be set before
 * CreateInstance because their constructors read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Zi;
using PlugType = PlugConfigAsset.PlugType;
using TargetConfig = TargetConfigAsset.TargetConfig;

// The level test loader, the id tables, the bomb cross and the small UI helpers.
public class PartsTests
{
    // The stand-in loads no assets, so these give the tables their data before OnEnable, as the
    // constructor (field initializers) does in Unity.
    class Plugs : PlugConfigAsset
    {
        /// <summary>
        /// Read once by the constructor, so it has to be assigned before each
        /// ScriptableObject.CreateInstance&lt;Plugs&gt;; the table then holds these same entry
        /// objects, which is what lets the test use Assert.Same.
        /// </summary>
        public static PlugType[] next;
        Plugs() { plugs = next; }
    }

    /// <summary>
    /// Same pattern as Plugs, for the target table.
    /// </summary>
    class Targets : TargetConfigAsset
    {
        public static TargetConfig[] next;
        Targets() { targets = next; }
    }

    [Fact]
    public void TestLevelLoaderPutsTheFileAtLevelZeroAndPushesIt()
    {
        using (new Game(offline: true))
        {
            // Starts the config coroutine so that the levels store under config/levels is
            // available on the next line.
            App.app.StartCoroutine(AppBoot.InitConfig());
            var levels = ((LevelConfigStore)App.stores["config/levels"]).data;
            // Level 0 gets a fresh instance so each case can tell by reference whether the loader
            // replaced it.
            var before = levels[0] = new Level();
            // Two cases: a named JSON file with the activity flag, whose log line gains the
            // activityLevel field, and an empty file name with the flag off, whose log line has
            // nothing extra.
            foreach (var (file, activity, expected) in new[] { ("0001-default", true, ",\"activityLevel\":true"), ("", false, "") })
            {
                var placeholder = Scenes.Child(null, "Level");
                // Created inactive so the loader's fields are set before its activation callbacks
                // run.
                var go = Scenes.Child(null, "TestLevelLoader", false);
                var loader = go.AddComponent<TestLevelLoader>();
                loader.level = placeholder;
                loader.jsonFile = file;
                loader.isActivityLevel = activity;
                string errors = ViewTests.Errors(() =>
                {
                    // Activation alone already hides the placeholder; the frame that follows lets
                    // the loader finish, after which the placeholder is gone.
                    go.SetActive(true);
                    Assert.False(placeholder.activeSelf);
                    Host.Frame();
                });
                Assert.Equal("", errors);
                // Unity's == reports a destroyed object as null, so this checks that the
                // placeholder was destroyed.
                Assert.True(placeholder == null);
                Assert.Equal("Level: {\"level\":0" + expected + "}", Game.Activities().Last());
                Assert.IsType<Level>(levels[0]);
                // True only for the empty file name, where levels[0] still holds the previous
                // instance; a named file installs a new Level.
                Assert.Equal(file == "", ReferenceEquals(before, levels[0]));
                // Carries the current level into the next case so it compares against what the
                // previous case left behind.
                before = levels[0];
            }
        }
    }

    [Fact]
    public void IdTablesFindByIdLaterDuplicateWinning()
    {
        using (new Game(offline: true, boot: false))
        {
            // Id 1 appears twice; the lookups below expect the later entry at index 2 to win, and
            // id 3 to be absent.
            Plugs.next = new[] { new PlugType { id = 1 }, new PlugType { id = 2 }, new PlugType { id = 1 } };
            Targets.next = new[] { new TargetConfig { id = 1 }, new TargetConfig { id = 2 }, new TargetConfig { id = 1 } };
            PlugConfigAsset plugs = ScriptableObject.CreateInstance<Plugs>();
            TargetConfigAsset targets = ScriptableObject.CreateInstance<Targets>();
            Assert.Same(Plugs.next[2], plugs[1]);
            Assert.Same(Plugs.next[1], plugs[2]);
            Assert.Same(Targets.next[2], targets[1]);
            Assert.Same(Targets.next[1], targets[2]);
            // A missing id throws instead of returning null.
            Assert.Throws<KeyNotFoundException>(() => plugs[3]);
            Assert.Throws<KeyNotFoundException>(() => targets[3]);
        }
    }

    [Fact]
    public void PlugTypeClampsItsColourAndOrdersById()
    {
        using (new Game(offline: true, boot: false))
        {
            var effects = Enumerable.Range(0, 4).Select(i => new GameObject("Effect" + i)).ToArray();
            var plug = new PlugType { id = 2, destroyEffects = effects };
            // The index acts as one-based and is clamped to the array: 0 and 1 both give
            // effects[0], 3 gives effects[2], and 9 gives the last entry, effects[3].
            Assert.Equal(new[] { effects[0], effects[0], effects[2], effects[3] }, new[] { 0, 1, 3, 9 }.Select(plug.DestroyEffect));
            // With no effects array, or an empty one, the lookup yields null instead of throwing.
            Assert.Null(new PlugType().DestroyEffect(1));
            Assert.Null(new PlugType { destroyEffects = new GameObject[0] }.DestroyEffect(1));

            var sorted = new object[] { plug, null, new PlugType { id = 3 }, new PlugType { id = 1 } };
            // Array.Sort goes through PlugType's IComparable, so the null sorts first and the rest
            // sort by id.
            Array.Sort(sorted);
            Assert.Equal(new int?[] { null, 1, 2, 3 }, sorted.Select(p => (p as PlugType)?.id));
            // Any instance ranks above null, and equal ids compare as 0.
            Assert.Equal(1, plug.CompareTo(null));
            Assert.Equal(0, plug.CompareTo(new PlugType { id = 2 }));
            // Comparing with an object that is not a PlugType throws, even when its id matches.
            Assert.Throws<ArgumentException>(() => plug.CompareTo(new TargetConfig { id = 2 }));
        }
    }

    [Fact]
    public void BombCrossShowsAndHidesItsLines()
    {
        using (new Game(offline: true, boot: false))
        {
            var bomb = Scenes.Child(null, "Bomb").AddComponent<BombCrossView>();
            // Six child lines, all starting inactive.
            bomb.line = Enumerable.Range(0, 6).Select(i => Scenes.Child(bomb.gameObject, "Line" + i, false)).ToArray();
            // Runs the action, then returns one character per line index, 1 for active and 0 for
            // inactive.
            Func<Action, string> shown = act =>
            {
                act();
                return string.Concat(bomb.line.Select(l => l.activeSelf ? "1" : "0"));
            };
            Assert.Equal("111111", shown(bomb.ShowAll));
            Assert.Equal("000010", shown(() => bomb.ShowOneLine(4)));
            // An index outside 0 to 5 shows no line at all.
            Assert.Equal("000000", shown(() => { bomb.ShowAll(); bomb.ShowOneLine(-1); }));
            Assert.Equal("000000", shown(() => { bomb.ShowAll(); bomb.ShowOneLine(6); }));
            // The removals map to indices: top is 0, bottom 2, left 3, right 5; the next three
            // calls build on the state left by this one, with no ShowAll in between.
            Assert.Equal("011111", shown(() => { bomb.ShowAll(); bomb.RemoveHorizontalTop(); }));
            Assert.Equal("010111", shown(bomb.RemoveHorizontalBottom));
            Assert.Equal("010011", shown(bomb.RemoveVerticalLeft));
            Assert.Equal("010010", shown(bomb.RemoveVerticalRight));
            // RemoveHorizontal hides indices 0 to 2, and RemoveVertical hides 3 to 5.
            Assert.Equal("000111", shown(() => { bomb.ShowAll(); bomb.RemoveHorizontal(); }));
            Assert.Equal("111000", shown(() => { bomb.ShowAll(); bomb.RemoveVertical(); }));
        }
    }

    [Fact]
    public void LanguageSelectionListsTheKnownLanguagesAndSetsTheChosenOne()
    {
        using (new Game(offline: true, boot: false))
        {
            var go = Scenes.Child(null, "Language");
            var selection = go.AddComponent<LanguageSelection>();
            var list = go.GetComponent<UIPopupList>();
            var known = Localization.knownLanguages;
            // At least two languages are needed so that a different one can be chosen below.
            Assert.True(known.Length > 1);
            Assert.Equal(known, list.items);
            Assert.Equal(Localization.language, list.value);

            // After a frame, setting the popup value must switch Localization.language, and
            // Refresh must keep the same items and the new value.
            Host.Frame();
            string other = known.First(l => l != list.value);
            list.value = other;
            Assert.Equal(other, Localization.language);
            selection.Refresh();
            Assert.Equal(known, list.items);
            Assert.Equal(other, list.value);
        }
    }

    [Fact]
    public void UIButtonActivateSetsItsTargetByState()
    {
        using (new Game(offline: true, boot: false))
        {
            var target = Scenes.Child(null, "Target", false);
            var button = Scenes.Child(null, "Button").AddComponent<UIButtonActivate>();
            button.target = target;
            // With the default state, a click activates the target; with state false, it
            // deactivates it.
            button.gameObject.SendMessage("OnClick");
            Assert.True(target.activeSelf);
            button.state = false;
            button.gameObject.SendMessage("OnClick");
            Assert.False(target.activeSelf);
            button.target = null;
            // A click with no target logs no error.
            Assert.Equal("", ViewTests.Errors(() => button.gameObject.SendMessage("OnClick")));
        }
    }

    [Fact]
    public void UITextureBehaviourSetsTheUVRectOnAwake()
    {
        using (new Game(offline: true, boot: false))
        {
            var go = Scenes.Child(null, "Texture", false);
            var texture = go.AddComponent<UITexture>();
            var behaviour = go.AddComponent<UITextureBehaviour>();
            behaviour.uiRect = new Rect(0.25f, 0f, 0.5f, 1f);
            // Activation runs the behaviour, which copies uiRect into the sibling UITexture's
            // uvRect.
            go.SetActive(true);
            Assert.Equal(behaviour.uiRect, texture.uvRect);
            // Adding the behaviour to an object without a UITexture logs no error.
            Assert.Equal("", ViewTests.Errors(() => Scenes.Child(null, "Bare").AddComponent<UITextureBehaviour>()));
        }
    }

    [Fact]
    public void FlapWordsViewShowsItsWords()
    {
        using (new Game(offline: true, boot: false))
        {
            var view = Scenes.Child(null, "Flap").AddComponent<FlapWordsView>();
            view.words = "能量不足";
            view.ShowWords();
            // The activity log records the words in quotes, unchanged.
            Assert.Equal(new[] { "FlapWords: \"能量不足\"" }, Game.Activities());
        }
    }
}
