/*
 * ScriptableObject listing target configs, each a Target with an icon, an icon list and custom
 * attributes, plus an id lookup that OnEnable rebuilds and the indexer reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TargetConfigAsset : ScriptableObject
{
    [Serializable]
    public class CustomAttribute
    {
        public string name;
        public string val;
        public int intval;
    }


    [Serializable]
    public class TargetConfig:Target
    {
        public GameObject icon;
        public GameObject[] icons;
        public CustomAttribute[] custom;
    }

    public TargetConfig[] targets;

    [NonSerialized]
    Dictionary<int, TargetConfig> _targetsDict;

    void OnEnable()
    {
        _targetsDict = new Dictionary<int, TargetConfig>();
        // When two targets share an id, the later entry replaces the earlier one in the lookup.
        foreach (TargetConfig target in targets)
        {
            _targetsDict[target.id] = target;
        }
    }

    public TargetConfig this[int id]
    {
        get
        {
            // An id with no target throws KeyNotFoundException from the dictionary.
            return _targetsDict[id];
        }
    }
}
