// The host's part of the start: what Unity and the scenes would do. It builds the boot, Login and
// Main scenes with blank placeholders where the art would be, starts the stand-in servers, runs
// frames and clicks the objects named on the command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ABM;
using Servers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    public static int Main(string[] args)
    {
        var clicks = new List<string>();
        var options = new StandInOptions();
        bool offline = false;
        bool restart = false;
        string data = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--offline": offline = true; break;
                case "--channel": AndroidActivity.channel = args[++i]; break;
                case "--data": data = args[++i]; break;
                case "--status": options.officialStatus = args[++i]; break;
                case "--server-key": options.apiKey = args[++i]; break;
                case "--no-update-server": options.startUpdateServer = false; break;
                case "--update-restart": restart = true; break;
                default: clicks.Add(args[i]); break;
            }
        }
        Application.persistentDataPath = data ?? Directory.CreateTempSubdirectory("game-data-").FullName;
        Directory.CreateDirectory(Application.persistentDataPath);
        // The servers' players are kept beside the player's data, so a second start knows them.
        string serverState = Path.Combine(Application.persistentDataPath, "servers.json");
        options.state = ServerState.Load(serverState);
        if (offline)
        {
            Application.internetReachability = NetworkReachability.NotReachable;
        }

        using (var servers = offline ? null : StandInServers.Start(null, options))
        {
            if (restart && servers.update != null)
            {
                servers.update.restart = true;
            }
            Scenes.Register();
            Console.WriteLine("== start");
            Scenes.BuildBoot();
            Settle();
            Report();
            foreach (string name in clicks)
            {
                GameObject target = GameObject.Find(name);
                if (target == null || !App.inputEnabled)
                {
                    Console.WriteLine("cannot click " + name);
                    return 1;
                }
                Console.WriteLine("== click " + name);
                target.SendMessage("OnClick");
                Settle();
                Report();
            }
            Host.Quit();
        }
        options.state.Save(serverState);
        return 0;
    }

    /// <summary>
    /// Runs frames until input is on, no reply is awaited and a button is shown, or the game time
    /// runs out.
    /// </summary>
    public static bool Settle(float seconds = 30f)
    {
        Host.Frames(2);
        return Host.RunUntil(() => App.inputEnabled && App.network.pending == 0 && Buttons().Any(), seconds);
    }

    public static string[] Buttons()
    {
        return Object.FindObjectsOfType<UIButton>().Where(b => b.gameObject.activeInHierarchy).Select(b => b.name).ToArray();
    }

    /// <summary>
    /// What a player sees once the step has settled. The activities pushed and the analytics
    /// events are logged as they happen.
    /// </summary>
    static void Report()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("buttons: " + string.Join(", ", Buttons()));
        foreach (UILabel label in Object.FindObjectsOfType<UILabel>().Where(l => l.gameObject.activeInHierarchy))
        {
            Console.WriteLine("label " + label.name + ": " + label.text);
        }
        foreach (var logic in Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.GetType().Assembly == AssetBundleBoot.mainAssembly))
        {
            Console.WriteLine("logic: " + logic.GetType().Name + " on " + logic.name);
        }
        foreach (string call in AndroidActivity.calls.Skip(calls))
        {
            Console.WriteLine("activity call: " + call);
        }
        calls = AndroidActivity.calls.Count;
    }

    static int calls;
}
