/*
 * Adds ItemPropViewLogic at Start and exposes an id, price and description labels, coin and
 * crystal signs, and a prop with its parent.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class ItemPropView : View
{
    public int id;
    public UILabel price;
    public UILabel description;

    public GameObject coinSign;
    public GameObject crystalSign;
    public GameObject propParent;
    public GameObject prop;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("ItemPropViewLogic");
        gameObject.AddComponent(logicType);
    }

}
