using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;

namespace ABM
{
    /// <summary>
    /// Talks to the update server: GET manifest.json ({"restart":bool,"files":[{name,size,hash}]})
    /// and GET files/name. Downloaded files and the manifest they came with go under
    /// persistentDataPath/AssetBundles, where the loader looks first. The network work runs on
    /// background threads; its promises are polled by coroutines on the main thread.
    /// </summary>
    public class AssetBundleDownloader
    {
        /// <summary>How long the server may stay silent before a request fails.</summary>
        static readonly TimeSpan Timeout = TimeSpan.FromSeconds(5);
        static readonly HttpClient http = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        readonly string _address;

        public AssetBundleDownloader(string updateAddress)
        {
            _address = updateAddress.TrimEnd('/');
        }

        /// <summary>
        /// Fetches the server's manifest and compares it with the local one (the last applied
        /// update's, else the one shipped with the game). progress gets the share of the manifest
        /// read, on the main thread, each frame that a coroutine waits on the promise.
        /// </summary>
        public Promise<AssetBundleUpdate> CheckForUpdate(Action<float> progress)
        {
            var promise = new ProgressPromise<AssetBundleUpdate>(progress);
            // Unity's Application paths may only be read on the main thread.
            string installed = Path.Combine(DownloadFolder(), "manifest.json");
            string shipped = Path.Combine(Application.streamingAssetsPath, "manifest.json");
            Task.Run(async () =>
            {
                try
                {
                    var body = new MemoryStream();
                    await Download(_address + "/manifest.json", body, (read, length) =>
                        promise.fraction = length > 0 ? (float)read / length : 0f);
                    promise.fraction = 1f;
                    var server = JsonConvert.DeserializeObject<UpdateManifest>(Encoding.UTF8.GetString(body.ToArray()));
                    var local = ReadManifest(installed) ?? ReadManifest(shipped) ?? new UpdateManifest();
                    var hashes = new Dictionary<string, string>();
                    foreach (var file in local.files)
                    {
                        hashes[file.name] = file.hash;
                    }
                    promise.Resolve(new AssetBundleUpdate
                    {
                        updateList = server.files
                            .Where(f => !hashes.TryGetValue(f.name, out var hash) || !string.Equals(hash, f.hash, StringComparison.OrdinalIgnoreCase))
                            .ToArray(),
                        shouldRestart = server.restart,
                        manifest = server,
                    });
                }
                catch (Exception e)
                {
                    promise.Reject(e);
                }
            });
            return promise;
        }

        public bool isUpdatable(AssetBundleUpdate update)
        {
            return update != null && update.updateList.Length > 0;
        }

        /// <summary>
        /// Downloads the update's files one by one. A failure stops there: the promise is rejected,
        /// update.error is set and update.Current is the file that failed. Once all are in, the
        /// server's manifest becomes the local one, so the next check finds nothing.
        /// </summary>
        public Promise<AssetBundleUpdate> ApplyUpdate(AssetBundleUpdate update)
        {
            var promise = new Promise<AssetBundleUpdate>();
            string root = DownloadFolder();
            update.error = null;
            update.completed = false;
            update.currentFileIndex = 0;
            update.currentFileProgress = 0f;
            update.Current = update.updateList.FirstOrDefault();
            update.running = true;
            Task.Run(async () =>
            {
                try
                {
                    for (int i = 0; i < update.updateList.Length; i++)
                    {
                        UpdateFile file = update.updateList[i];
                        update.currentFileProgress = 0f;
                        update.Current = file;
                        update.currentFileIndex = i;
                        await DownloadFile(file, root, update);
                    }
                    Directory.CreateDirectory(root);
                    File.WriteAllText(Path.Combine(root, "manifest.json"), JsonConvert.SerializeObject(update.manifest));
                    update.running = false;
                    update.completed = true;
                    promise.Resolve(update);
                }
                catch (Exception e)
                {
                    update.error = e;
                    update.running = false;
                    promise.Reject(e);
                }
            });
            return promise;
        }

        /// <summary>
        /// Writes to a side file first, so a failed or corrupt download leaves the old file in place.
        /// </summary>
        async Task DownloadFile(UpdateFile file, string root, AssetBundleUpdate update)
        {
            string target = Path.Combine(root, file.name);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            string part = target + ".part";
            try
            {
                string hash;
                using (var output = new FileStream(part, FileMode.Create, FileAccess.ReadWrite))
                {
                    await Download(_address + "/files/" + Uri.EscapeDataString(file.name).Replace("%2F", "/"), output, (read, length) =>
                        update.currentFileProgress = file.size > 0 ? Math.Min(1f, (float)read / file.size) : 1f);
                    output.Position = 0;
                    hash = Convert.ToHexString(MD5.HashData(output));
                }
                if (!string.Equals(hash, file.hash, StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidDataException(string.Format("{0}: md5 {1}, expected {2}", file.name, hash.ToLowerInvariant(), file.hash));
                }
                File.Move(part, target, true);
                update.currentFileProgress = 1f;
            }
            finally
            {
                if (File.Exists(part))
                {
                    File.Delete(part);
                }
            }
        }

        /// <summary>
        /// Copies the body of a GET to output. Fails on any status but 200, and when the server
        /// sends nothing for the length of Timeout.
        /// </summary>
        static async Task Download(string url, Stream output, Action<long, long> progress)
        {
            using (var cancel = new CancellationTokenSource(Timeout))
            using (var response = await http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
            {
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw new HttpRequestException(string.Format("GET {0}: {1} {2}", url, (int)response.StatusCode, response.ReasonPhrase));
                }
                long length = response.Content.Headers.ContentLength ?? -1;
                using (var input = await response.Content.ReadAsStreamAsync(cancel.Token))
                {
                    var buffer = new byte[16 * 1024];
                    long read = 0;
                    int n;
                    progress(0, length);
                    cancel.CancelAfter(Timeout);
                    while ((n = await input.ReadAsync(buffer, 0, buffer.Length, cancel.Token)) > 0)
                    {
                        await output.WriteAsync(buffer, 0, n);
                        read += n;
                        progress(read, length);
                        cancel.CancelAfter(Timeout);
                    }
                }
            }
        }

        static UpdateManifest ReadManifest(string path)
        {
            return File.Exists(path) ? JsonConvert.DeserializeObject<UpdateManifest>(File.ReadAllText(path)) : null;
        }

        static string DownloadFolder()
        {
            return Path.Combine(Application.persistentDataPath, "AssetBundles");
        }

        /// <summary>
        /// Hands the progress of the background work to the main thread: the coroutine that waits
        /// on it polls keepWaiting there each frame.
        /// </summary>
        class ProgressPromise<T> : Promise<T>
        {
            public volatile float fraction;
            readonly Action<float> _progress;

            public ProgressPromise(Action<float> progress)
            {
                _progress = progress;
            }

            public override bool keepWaiting
            {
                get
                {
                    if (_progress != null)
                    {
                        _progress(fraction);
                    }
                    return base.keepWaiting;
                }
            }
        }
    }
}
