/*
 * Adds AreaViewLogic from the boot assembly at Start, then zeroes the alpha of a BackdropView
 * found on this object or its children.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class AreaView : View
{
    public GameObject scrollView;
    public GameObject scrollGrid;
    public GameObject levels;
    /// <summary>
    /// Hidden from the Inspector but still serialized, and starts as true.
    /// </summary>
    [HideInInspector]
    public bool clickOneTime = true;
    public GameObject[] conveyorParks;
    public GameObject uiPanel;
    public AnimationCurve moveCurve;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("AreaViewLogic");
        gameObject.AddComponent(logicType);

        // AddComponent has already run the new logic's Awake, so the backdrop's alpha is zeroed
        // after it; when no BackdropView is found, this step is skipped.
        var backdrop = GetComponentInChildren<BackdropView>();
        if (backdrop != null)
        {
            backdrop.alpha = 0F;
        }
    }
}
