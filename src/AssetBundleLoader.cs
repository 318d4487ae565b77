using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ABM
{
    /// <summary>
    /// A bundle is a folder of asset files, and an asset is a file named after it (any extension).
    /// Files that an update downloaded (persistentDataPath/AssetBundles/bundle) come before the
    /// ones shipped with the game (streamingAssetsPath/bundle). Loading is done at once: the
    /// promise is settled before it is returned.
    /// </summary>
    public class AssetBundleLoader
    {
        /// <summary>
        /// Only TextAsset is supported: its text is the file read as UTF-8, its bytes the raw file.
        /// </summary>
        public Promise<T> LoadAsset<T>(string bundle, string asset) where T : Object
        {
            var promise = new Promise<T>();
            string file = BundleFolders(bundle)
                .Where(Directory.Exists)
                .SelectMany(Directory.GetFiles)
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), asset, StringComparison.OrdinalIgnoreCase));
            if (file == null)
            {
                promise.Reject(new FileNotFoundException(string.Format("asset {0} not found in bundle {1}", asset, bundle)));
            }
            else if (typeof(T) != typeof(TextAsset))
            {
                promise.Reject(new NotSupportedException("cannot load a " + typeof(T).Name + " from " + file));
            }
            else
            {
                try
                {
                    promise.Resolve((T)(Object)new TextAsset(File.ReadAllBytes(file)));
                }
                catch (Exception e)
                {
                    promise.Reject(e);
                }
            }
            return promise;
        }

        /// <summary>
        /// Resolves with the names of the bundle's assets; rejected when the bundle is nowhere.
        /// </summary>
        public Promise<string[]> LoadAssetBundle(string bundle)
        {
            var promise = new Promise<string[]>();
            string[] folders = BundleFolders(bundle).Where(Directory.Exists).ToArray();
            if (folders.Length == 0)
            {
                promise.Reject(new DirectoryNotFoundException("bundle " + bundle + " not found"));
            }
            else
            {
                promise.Resolve(folders.SelectMany(Directory.GetFiles)
                    .Select(Path.GetFileNameWithoutExtension)
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToArray());
            }
            return promise;
        }

        static string[] BundleFolders(string bundle)
        {
            return new[]
            {
                Path.Combine(Application.persistentDataPath, "AssetBundles", bundle),
                Path.Combine(Application.streamingAssetsPath, bundle),
            };
        }
    }
}
