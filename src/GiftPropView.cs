/*
 * Adds GiftPropViewLogic at Start and holds an id and number, icon, price and name elements,
 * layout arrays, props and colors.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class GiftPropView : View
{
    public int id;
    public int no;
    public UISprite icon;
    public UILabel price;
    public UILabel originPrice;
    public UISprite giftBackground;
    public UILabel giftName;
    public GameObject[] arrange3;
    public GameObject[] arrange4;
    public GameObject[] props;
    /// <summary>
    /// Two color arrays set in the Inspector; both are empty unless filled there.
    /// </summary>
    public Color[] iconColor;
    public Color[] iconEffectColor;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("GiftPropViewLogic");
        gameObject.AddComponent(logicType);
    }

}
