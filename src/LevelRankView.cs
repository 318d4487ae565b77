/*
 * Adds LevelRankViewLogic at Start and holds tab, scroll and grid arrays, a list entry, the
 * player's rank data, level and tab indexes, and a rank label.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;


public class LevelRankView : View
{
    public GameObject[] tabNormal;
    public GameObject[] tabSelect;

    public GameObject[] scrolls;
    public GameObject[] grids;
    public GameObject levelRankList;
    public RankItemConfig _player;
    public int levelId;
    public int tableIndex;
    public UILabel myRank;
    /// <summary>
    /// Starts as false unless set in the Inspector.
    /// </summary>
    public bool hasWeChat = false;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("LevelRankViewLogic");
        gameObject.AddComponent(logicType);
    }

}
