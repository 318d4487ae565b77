// Stand-in for the game's servers: starts the center, game and update servers on the settings file's ports.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Servers
{
    /// <summary>What to change from the settings file's defaults.</summary>
    public class StandInOptions
    {
        /// <summary>The key the center accepts; null: the settings file's centerApiKey.</summary>
        public string apiKey;
        /// <summary>Status of server list entry 1, the official server.</summary>
        public string officialStatus = "正常";
        public int gamePort = 18081;
        public bool startUpdateServer = true;
        /// <summary>The update server's folder; null: Update beside the program.</summary>
        public string updateFolder;
        /// <summary>Players and tokens; pass the previous servers' state to keep them across a restart.</summary>
        public ServerState state;
    }

    /// <summary>The three servers together; Dispose stops them and frees their ports.</summary>
    public class StandInServers : IDisposable
    {
        public CenterServer center;
        public GameServer game;
        /// <summary>Null when the options said not to start it.</summary>
        public UpdateServer update;
        public ServerState state;

        /// <summary>
        /// Starts the servers. settingsPath null: StreamingAssets/settings.json beside the program.
        /// </summary>
        public static StandInServers Start(string settingsPath = null, StandInOptions options = null)
        {
            options = options ?? new StandInOptions();
            settingsPath = settingsPath ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "settings.json");
            JObject settings = JObject.Parse(File.ReadAllText(settingsPath));

            StandInServers servers = new StandInServers();
            servers.state = options.state ?? new ServerState();
            try
            {
                servers.game = new GameServer(options.gamePort, servers.state);
                servers.game.Start();
                servers.center = new CenterServer(PortOf((string)settings["centerAddress"]),
                    options.apiKey ?? (string)settings["centerApiKey"], servers.state, options.gamePort);
                servers.center.SetStatus(1, options.officialStatus);
                servers.center.Start();
                if (options.startUpdateServer)
                {
                    UpdateServer update = new UpdateServer(PortOf((string)settings["updateAddress"]),
                        options.updateFolder ?? Path.Combine(AppContext.BaseDirectory, "Update"));
                    update.Start();
                    servers.update = update; // only a started server is stopped
                }
            }
            catch (Exception)
            {
                servers.Dispose();
                throw;
            }
            return servers;
        }

        public void Dispose()
        {
            if (update != null)
                update.Stop();
            if (center != null)
                center.Stop();
            if (game != null)
                game.Stop();
        }

        private static int PortOf(string address)
        {
            return new Uri(address).Port;
        }
    }
}
