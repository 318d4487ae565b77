/*
 * A field-free view whose Start adds EnergyShowCountsViewLogic, resolved by its name in the boot
 * assembly.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class EnergyShowCountsView : View
{
    // Use this for initialization
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("EnergyShowCountsViewLogic");
        gameObject.AddComponent(logicType);
    }
}
