/*
 * Adds the ActWeekBonusViewLogic component when Start runs and holds the scene references that
 * component reads.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class ActWeekBonusView : View
{
    public GameObject icon;
    public GameObject scrollView;
    public UIGrid uiGrid;
    public GameObject actWeekBonusBox;

    void Start()
    {
        // Assembly.GetType matches the exact full type name and returns null when no type has it.
        var logicType = AssetBundleBoot.mainAssembly.GetType("ActWeekBonusViewLogic");
        gameObject.AddComponent(logicType);
    }
}
