/*
 * Adds FriendsListViewLogic at Start and holds one friend's data, rank objects, avatar, name,
 * level and star labels, and selection objects.
 */
using UnityEngine;
using ABM;


public class FriendsListView : Norvotor.View
{
    [HideInInspector]
    public FriendsView friendsView;
    /// <summary>
    /// Hidden from the Inspector; rank starts at 0.
    /// </summary>
    [HideInInspector]
    public int rank = 0;
    public FriendConfig friend;
    public GameObject[] rankLevels;
    public GameObject rankPanel;
    public UILabel rankNumber;
    public UISprite avatar;
    public UILabel nameLabel;
    public UILabel completedLevel;
    public UILabel totalStars;

    public GameObject selectBox;
    public GameObject selectBtm;

    public GameObject demanded;
    /// <summary>
    /// Starts as true unless changed in the Inspector.
    /// </summary>
    public bool selected = true;

    // Use this for initialization
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("FriendsListViewLogic");
        gameObject.AddComponent(logicType);
    }
}
