/*
 * Has no fields; its only work is adding MainViewLogic, found by name in the boot assembly, at
 * Start.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class MainView : View
{
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("MainViewLogic");
        gameObject.AddComponent(logicType);
    }
}
