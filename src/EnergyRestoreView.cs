/*
 * Adds EnergyRestoreViewLogic at Start; isUIpanel defaults to false and, like showLabel, is set
 * per instance in the Inspector.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class EnergyRestoreView : View
{
    public GameObject showLabel;
    public bool isUIpanel = false;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("EnergyRestoreViewLogic");
        gameObject.AddComponent(logicType);
    }
}
