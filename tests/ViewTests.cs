/*
 * Checks that view components from the LoginView assembly attach their matching Logic components,
 * which live in the game assembly loaded from an asset bundle. Each test calls LoadGameAssembly
 * inside a Game before adding views, since that call sets AssetBundleBoot.mainAssembly. Errors
 * captures Console.Error while an action runs, and the other test files use it to assert that
 * nothing was logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ABM;
using UnityEngine;
using Xunit;

// The views attach their logic from the game assembly, loaded as LoginView loads it.
public class ViewTests
{
    internal static void LoadGameAssembly()
    {
        // The bytes come from a TextAsset in the assembly-csharp bundle and are loaded with
        // Assembly.Load.
        var asset = AssetBundleManager.loader.LoadAsset<TextAsset>("assembly-csharp", "Assembly-CSharp");
        AssetBundleBoot.mainAssembly = Assembly.Load(asset.result.bytes);
    }

    /// <summary>What the game code logged as errors (Unity logs their exceptions) while act ran.</summary>
    internal static string Errors(Action act)
    {
        var errors = new StringWriter();
        // The original writer is restored in finally, so output goes back to the real console even
        // if act throws.
        var console = Console.Error;
        Console.SetError(errors);
        try
        {
            act();
        }
        finally
        {
            Console.SetError(console);
        }
        return errors.ToString();
    }

    [Fact]
    public void EveryViewAttachesItsLogic()
    {
        using (new Game(offline: true))
        {
            LoadGameAssembly();
            var game = AssetBundleBoot.mainAssembly;
            // A view is any type in the LoginView assembly whose name plus Logic names a type in
            // the game assembly.
            var views = typeof(LoginView).Assembly.GetTypes().Where(t => game.GetType(t.Name + "Logic") != null).ToArray();
            // The count is fixed at 94, so adding or removing a view pair makes this test fail.
            Assert.Equal(94, views.Length);
            var missing = new List<string>();
            var added = new Dictionary<Type, GameObject>();
            string errors = Errors(() =>
            {
                foreach (var type in views)
                {
                    var go = Scenes.Child(Scenes.Child(null, "Parent"), type.Name);
                    go.AddComponent(type);
                    added[type] = go;
                    // Views that have an Awake must attach their logic as soon as they are added;
                    // views without one must not have it yet, and attach it at Start.
                    bool awake = type.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
                    if (awake != (go.GetComponent(game.GetType(type.Name + "Logic")) != null))
                    {
                        missing.Add(type.Name + (awake ? " after Awake" : " before Start"));
                    }
                }
                // One frame runs Start for the views without Awake.
                Host.Frame();
            });
            // After the frame, every view must carry its logic, whichever path it took.
            missing.AddRange(views.Where(t => added[t].GetComponent(game.GetType(t.Name + "Logic")) == null).Select(t => t.Name));
            Assert.Empty(missing);
            Assert.Equal("", errors);
        }
    }

    [Fact]
    public void AreaViewClearsItsBackdrop()
    {
        using (new Game(offline: true))
        {
            LoadGameAssembly();
            var area = Scenes.Child(null, "Area");
            var backdrop = Scenes.Child(Scenes.Child(area, "Scroll"), "Backdrop").AddComponent<BackdropView>();
            area.AddComponent<AreaView>();
            Host.Frame();
            // One frame after the area starts, the backdrop nested under Scroll is cleared to
            // alpha 0.
            Assert.Equal(0f, backdrop.alpha);
        }
    }

    [Fact]
    public void MiddlewaresJoinTheBoardAboveThem()
    {
        using (new Game(offline: true))
        {
            LoadGameAssembly();
            var board = Scenes.Child(null, "Board").AddComponent<GameBoardView>();
            var init = Scenes.Child(board.gameObject, "Init").AddComponent<BoardInitGameMiddleware>();
            var swap = Scenes.Child(Scenes.Child(board.gameObject, "Visuals"), "Swap").AddComponent<SwapVisualMiddleware>();
            // SyncMiddlewares is private and is called by reflection; it gathers middlewares from
            // the board's descendants, including ones nested under Visuals, and points each one
            // back at the board.
            typeof(GameBoardView).GetMethod("SyncMiddlewares", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(board, null);
            Assert.Equal(new GameMiddleware[] { init }, board.gameMiddlewares);
            Assert.Equal(new VisualMiddleware[] { swap }, board.visualMiddlewares);
            Assert.Same(board, init.boardView);
            Assert.Same(board, swap.boardView);

            // Middlewares added later are not linked right away; they join the board on the next
            // frame.
            var visual = Scenes.Child(Scenes.Child(board.gameObject, "More"), "Visual").AddComponent<VisualMiddleware>();
            var middleware = Scenes.Child(board.gameObject, "Middleware").AddComponent<GameMiddleware>();
            Assert.Null(visual.boardView);
            Host.Frame();
            Assert.Same(board, visual.boardView);
            Assert.Same(board, middleware.boardView);
        }
    }
}
