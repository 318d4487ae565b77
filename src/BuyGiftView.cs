/*
 * Adds BuyGiftViewLogic at Start and hands it an icon sprite, an info label, a count input and a
 * total-cost object.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class BuyGiftView : View
{
    public UISprite icon;
    public UILabel info;
    public UIInput buyCounts;
    public GameObject totalCost;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("BuyGiftViewLogic");
        gameObject.AddComponent(logicType);
    }
}
