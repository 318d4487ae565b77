using System.Collections.Generic;
using FullSerializer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zi.ActivityStack;

namespace Zi
{
    /// <summary>
    /// Opens activities (tips, notices, modals) over the scene and loads scenes.
    /// </summary>
    public static class ActivityActionsCreator
    {
        public static void Push(string name, fsData props)
        {
            Debug.Log(string.Format("Push activity {0}: {1}", name, props));
            ActivityStackStore.Instance.data.Add(new KeyValuePair<string, fsData>(name, props));
        }

        /// <summary>
        /// A new scene starts with no activity over it.
        /// </summary>
        public static void LoadLevel(string name, fsData props)
        {
            ActivityStackStore.Instance.data.Clear();
            SceneManager.LoadScene(name);
        }
    }
}

namespace Zi.ActivityStack
{
    /// <summary>
    /// The activities open over the current scene, newest last.
    /// </summary>
    public class ActivityStackStore : Store<List<KeyValuePair<string, fsData>>>
    {
        public static readonly ActivityStackStore Instance = new ActivityStackStore();

        ActivityStackStore() : base(null, new List<KeyValuePair<string, fsData>>())
        {
        }
    }
}
