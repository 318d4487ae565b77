/*
 * Adds BuyItemViewLogic at Start, giving it a count input, a cost label, coin and crystal sign
 * objects, a prop panel, a title and prop objects.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class BuyItemView : View
{
    public UIInput buyCounts;
    public UILabel totalCost;
    public GameObject coinSign;
    public GameObject crystalSign;
    public GameObject propPanel;
    public UILabel buyTitle;
    public GameObject[] props;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("BuyItemViewLogic");
        gameObject.AddComponent(logicType);
    }
}
