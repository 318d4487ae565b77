/*
 * Adds LevelFailurePromptItemCountsViewLogic at Start and exposes buy and use sprite objects, a
 * price label and an id.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class LevelFailurePromptItemCountsView : View
{
    public GameObject BuySprite;
    public GameObject UseSprite;
    public UILabel price;
    public int id;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("LevelFailurePromptItemCountsViewLogic");
        gameObject.AddComponent(logicType);
    }

}
