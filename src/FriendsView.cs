/*
 * Adds FriendsViewLogic at Start and holds grids, selection controls, two list-entry objects, the
 * player's FriendConfig and friend lists.
 */
using UnityEngine;
using ABM;
using System.Collections.Generic;

public class FriendsView : Norvotor.View
{
    public GameObject specialGrid;
    public GameObject[] grids;

    public UILabel selectInAll;
    public GameObject selectTick;

    public GameObject friendsListNormal;
    public GameObject friendsListSpecial;
    public FriendConfig _player;
    /// <summary>
    /// Hidden from the Inspector; ymd starts at 0.
    /// </summary>
    [HideInInspector]
    public int ymd = 0;


    /// <summary>
    /// Both lists start empty rather than null, so code can add to them before anything reassigns
    /// them.
    /// </summary>
    public List<FriendConfig> friends = new List<FriendConfig>();
    public List<FriendConfig> suggestions = new List<FriendConfig>();

    /// <summary>
    /// Ids as long values; hidden from the Inspector and starts empty.
    /// </summary>
    [HideInInspector]
    public List<long> selected = new List<long>();

    // Use this for initialization
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("FriendsViewLogic");
        gameObject.AddComponent(logicType);
    }
}
