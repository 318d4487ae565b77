/*
 * Only adds EnergyViewLogic from the boot assembly at Start; it has no fields.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class EnergyView : View
{
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("EnergyViewLogic");
        gameObject.AddComponent(logicType);
    }
}
