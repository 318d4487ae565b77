/*
 * Adds GameStartTargetDisplayViewLogic at Start and exposes target labels, a parent object and a
 * wait time.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class GameStartTargetDisplayView : View
{
    public UILabel targetLabel;
    public GameObject targetParent;
    public UILabel label;
    /// <summary>
    /// Defaults to 1.5; an Inspector value replaces it.
    /// </summary>
    public float waitDuration = 1.5f;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("GameStartTargetDisplayViewLogic");
        gameObject.AddComponent(logicType);
    }
}
