/*
 * ScriptableObject holding color and layer names and an array of plug types, with an id lookup
 * built when the asset is enabled. OnEnable copies plugs into a dictionary keyed by id and the
 * indexer reads from it, so lookups reflect plugs as of the last OnEnable. Each PlugType adds
 * prefabs, destroy effects and custom attributes to its PlugPrototype base, and sorts by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlugConfigAsset : ScriptableObject
{
    [Serializable]
    public class CustomAttribute
    {
        public string name;
        public string val;
        public int intval;
    }

    [Serializable]
    public class PlugType:PlugPrototype, IComparable
    {
        public GameObject[] prefabs;
        public GameObject[] destroyEffects;
        public CustomAttribute[] custom;

        /// <summary>
        /// color is one-based and clamped: with three effects, colors 0 and 1 both give index 0 and
        /// color 5 gives index 2; a null or empty destroyEffects gives null.
        /// </summary>
        public GameObject DestroyEffect(int color)
        {
            if (destroyEffects != null && destroyEffects.Length > 0)
            {
                return destroyEffects[Mathf.Clamp(color-1, 0, destroyEffects.Length-1)];
            }
            return null;
        }

        /// <summary>
        /// Orders by the inherited id; null sorts before any plug, and a non-PlugType argument
        /// throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            PlugType target = obj as PlugType;
            if (target != null)
            {
                return this.id.CompareTo(target.id);
            }
            else
            {
                throw new ArgumentException("Object is not a PlugType");
            }
        }
    }

    public string[] colors;
    public string[] layers;
    
    public PlugType[] plugs;
	
	[NonSerialized]
    Dictionary<int, PlugType> _plugsDict;

	void OnEnable ()
    {
        _plugsDict = new Dictionary<int, PlugType>();
        // When two plugs share an id, the later one replaces the earlier in the lookup.
        foreach (PlugType plug in plugs)
        {
            _plugsDict[plug.id] = plug;
        }
    }

    public PlugType this[int id]
    {
        get
        {
            // An id with no plug throws KeyNotFoundException from the dictionary.
            return _plugsDict[id];
        }
    }
}
