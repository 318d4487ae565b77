using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ABM;
using Servers;
using UnityEngine;
using Zi.ActivityStack;
using Object = UnityEngine.Object;

// One world of objects and fixed ports: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does: a fresh data folder (or the one given), the stand-in
/// servers (unless offline) and the boot scene, then runs frames until the Login scene settles.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly StandInServers servers;
    public readonly string data;

    public Game(StandInOptions options = null, bool offline = false, string channel = "", string data = null, bool boot = true)
    {
        Host.Reset();
        ActivityStackStore.Instance.data.Clear();
        App.EnableInput(true);
        this.data = data ?? Directory.CreateTempSubdirectory("game-test-").FullName;
        Application.persistentDataPath = this.data;
        AndroidActivity.channel = channel;
        if (offline)
        {
            Application.internetReachability = NetworkReachability.NotReachable;
        }
        else
        {
            servers = StandInServers.Start(null, options);
        }
        if (boot)
        {
            Scenes.Register();
            Scenes.BuildBoot();
            Settle();
        }
    }

    public static bool Settle(float seconds = 30f)
    {
        return Program.Settle(seconds);
    }

    public static void Click(string name)
    {
        Press(name);
        Settle();
    }

    /// <summary>
    /// Clicks without settling, so a test can watch what the click sets off frame by frame.
    /// </summary>
    public static void Press(string name)
    {
        GameObject.Find(name).SendMessage("OnClick");
    }

    public static string[] Buttons()
    {
        return Program.Buttons();
    }

    public static T Find<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().First(c => c.name == name);
    }

    /// <summary>
    /// The activities pushed since the scene loaded, as "name: props".
    /// </summary>
    public static List<string> Activities()
    {
        return ActivityStackStore.Instance.data.Select(a => a.Key + ": " + a.Value).ToList();
    }

    public void Dispose()
    {
        if (servers != null)
        {
            servers.Dispose();
        }
        Host.Reset();
    }
}
