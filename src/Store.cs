using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Zi
{
    /// <summary>
    /// Base of everything held in App.stores.
    /// </summary>
    public class Store
    {
    }

    /// <summary>
    /// A store whose data is kept as a JSON file under persistentDataPath when it has a file name,
    /// so the next start of the game reads the same data back.
    /// </summary>
    public class Store<T> : Store
    {
        public T data;
        readonly string fileName;

        public Store(string fileName, T empty)
        {
            this.fileName = fileName;
            data = fileName != null && File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : empty;
        }

        string path
        {
            get { return Path.Combine(Application.persistentDataPath, fileName); }
        }

        public void Save()
        {
            if (fileName != null)
            {
                File.WriteAllText(path, JsonConvert.SerializeObject(data));
            }
        }
    }

    /// <summary>
    /// App.stores: the stores by name.
    /// </summary>
    public class Stores
    {
        readonly Dictionary<string, Store> stores = new Dictionary<string, Store>();

        public Store this[string name]
        {
            get { return stores[name]; }
            set { stores[name] = value; }
        }

        public bool TryGetStore(string name, out Store store)
        {
            return stores.TryGetValue(name, out store);
        }
    }
}
