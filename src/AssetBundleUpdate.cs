using System;

namespace ABM
{
    /// <summary>
    /// The update server's manifest.json, and the local copy that records what is installed.
    /// </summary>
    public class UpdateManifest
    {
        public bool restart;
        public UpdateFile[] files = new UpdateFile[0];
    }

    /// <summary>
    /// One file of a manifest. name is its path under the bundles' root, e.g. "configs/chinese.txt";
    /// hash is the md5 of its bytes in lowercase hex.
    /// </summary>
    public class UpdateFile
    {
        public string name;
        public long size;
        public string hash;
    }

    /// <summary>
    /// The files that differ from the server's, and the state of their download. The download
    /// runs on a background thread and writes these fields; the panel reads them each frame.
    /// </summary>
    public class AssetBundleUpdate
    {
        public UpdateFile[] updateList;
        public bool shouldRestart;

        public volatile UpdateFile Current;
        public volatile int currentFileIndex;
        /// <summary>Bytes read of Current, from 0 to 1.</summary>
        public volatile float currentFileProgress;
        public volatile bool running;
        public volatile bool completed;
        public volatile Exception error;

        /// <summary>Written as the local manifest once every file is in.</summary>
        internal UpdateManifest manifest;
    }
}
