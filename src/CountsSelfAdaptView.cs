/*
 * Has no fields of its own; Start adds CountsSelfAdaptViewLogic, found by name in the boot
 * assembly.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class CountsSelfAdaptView : View
{
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("CountsSelfAdaptViewLogic");
        gameObject.AddComponent(logicType);
    }
}
