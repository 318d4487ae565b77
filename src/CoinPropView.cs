/*
 * Adds CoinPropViewLogic at Start and exposes an id, a sprite with its name, price, amount and
 * bonus labels, and an icon.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class CoinPropView : View
{
    public int id;
    public UISprite sprite;
    public string spriteName;
    public UILabel price; 
    public UILabel amount;
    public GameObject bonusParent;
    public UILabel bonus;
    public GameObject icon;
    /// <summary>
    /// A plain Vector3 that is zero unless set in the Inspector.
    /// </summary>
    public Vector3 iconIncreasePos;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("CoinPropViewLogic");
        gameObject.AddComponent(logicType);
    }
}
