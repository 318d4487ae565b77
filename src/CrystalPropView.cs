/*
 * Adds CrystalPropViewLogic at Start and holds the sprite, price, amount, bonus, first-gain and
 * icon elements it reads.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class CrystalPropView : View
{
    public int id;
    public UISprite sprite;
    public string spriteName;
    public GameObject priceParent;
    public UILabel price; 
    public UILabel amount;
    public GameObject bonusParent;
    public UILabel bonus;
    public GameObject firstGainParent;
    public UILabel firstGain;
    /// <summary>
    /// Two price positions, one named for the first-gain case; both stay zero until set in the
    /// Inspector.
    /// </summary>
    public Vector3 pricePosition;
    public Vector3 pricePositionFirstGain;
    public GameObject icon;
    public Vector3 iconIncreasePos;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("CrystalPropViewLogic");
        gameObject.AddComponent(logicType);
    }
}
