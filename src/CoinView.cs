/*
 * Does nothing except add CoinViewLogic, looked up by name in the boot assembly, at Start.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class CoinView : View
{
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("CoinViewLogic");
        gameObject.AddComponent(logicType);
    }
}
