/*
 * Only adds EnergyUIViewLogic from the boot assembly at Start; it has no fields.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class EnergyUIView : View
{
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("EnergyUIViewLogic");
        gameObject.AddComponent(logicType);
    }
}
