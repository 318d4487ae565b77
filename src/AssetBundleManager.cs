using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace ABM
{
    /// <summary>
    /// The settings file that ships with the game (StreamingAssets/settings.json).
    /// </summary>
    public class ClientInfo
    {
        public string centerAddress;
        public string centerApiKey;
        public string updateAddress;
        public string versionLabel;
    }

    public static class AssetBundleManager
    {
        public static ClientInfo clientInfo;
        public static AssetBundleLoader loader;
        public static AssetBundleDownloader downloader;

        /// <summary>
        /// Reads the settings, then makes the loader and the downloader. Call it on the main thread
        /// before anything loads a bundle.
        /// </summary>
        public static void Initialize()
        {
            string path = Path.Combine(Application.streamingAssetsPath, "settings.json");
            clientInfo = JsonConvert.DeserializeObject<ClientInfo>(File.ReadAllText(path));
            loader = new AssetBundleLoader();
            downloader = new AssetBundleDownloader(clientInfo.updateAddress);
        }
    }
}
