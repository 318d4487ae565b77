/*
 * Adds LevelInfoActivityViewLogic at Start and holds prop objects plus day and week groups of
 * count, claim and time objects, a score object and an ActDataStore.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class LevelInfoActivityView : View
{
    public GameObject[] props;
    public GameObject crystalProp;
    public GameObject coinProp;
    public GameObject propParentScale;
    public GameObject propParent;
    public GameObject propCount;
    public GameObject dayNeedsParent;
    public GameObject dayNeedsCount;
    public GameObject dayCanClaim;
    public GameObject dayClaimedAll;
    public GameObject dayTime;
    /// <summary>
    /// Plain strings set in the Inspector; the array is empty unless filled there.
    /// </summary>
    public string[] weekIcons;
    public GameObject weekIconSpriteScale;
    public GameObject weekIconSprite;
    public GameObject weekNeedsParent;
    public GameObject weekNeedsCount;
    public GameObject weekCanClaim;
    public GameObject weekTime;

    public GameObject myScore;

    /// <summary>
    /// A serialized ActDataStore reference that stays unset until assigned in the Inspector or by
    /// code.
    /// </summary>
    public ActDataStore _actData;

    public GameObject startCount;

    public GameObject levelRankPanel;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("LevelInfoActivityViewLogic");
        gameObject.AddComponent(logicType);
    }
}
