/*
 * Does nothing except add CrystalViewLogic, looked up by name in the boot assembly, at Start.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class CrystalView : View
{
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("CrystalViewLogic");
        gameObject.AddComponent(logicType);
    }
}
