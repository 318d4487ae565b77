/*
 * Adds LevelItemCountsViewLogic at Start and exposes an id, two flags with hasSign defaulting to
 * false, and a counts parent.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class LevelItemCountsView : View
{
    public int id;
    public bool selectShow;
    public bool hasSign = false;
    public GameObject countsParent;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("LevelItemCountsViewLogic");
        gameObject.AddComponent(logicType);
    }
}
