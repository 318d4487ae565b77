/*
 * Adds AreaUpdateViewLogic, looked up by name in AssetBundleBoot.mainAssembly, at Start and
 * exposes a progress label and bar.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class AreaUpdateView : View
{
    public UILabel progressLabel;
    public GameObject progressBar;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("AreaUpdateViewLogic");
        gameObject.AddComponent(logicType);
    }
}
