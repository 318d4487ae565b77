/*
 * Adds BagLatticeViewLogic at Start and holds prop objects, their parents and a sign object.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class BagLatticeView : View
{
    /// <summary>
    /// itemId is hidden from the Inspector, so it cannot be wired there.
    /// </summary>
    [HideInInspector]
    public int itemId;
    public GameObject propParent;
    public GameObject propsSignParent;
    public GameObject[] props;
    public GameObject propsSign;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("BagLatticeViewLogic");
        gameObject.AddComponent(logicType);
    }
}
