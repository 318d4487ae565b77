/*
 * Adds FriendsAddNormalViewLogic at Start; friend, avatar, name, level labels and a sent marker
 * describe one friend.
 */
using UnityEngine;
using ABM;

public class FriendsAddNormalView : Norvotor.View
{
    /// <summary>
    /// friendsAddView is hidden from the Inspector, so it cannot be wired there.
    /// </summary>
    [HideInInspector]
    public FriendsAddView friendsAddView;

    public FriendConfig friend;
    public UISprite avatar;
    public UILabel nameLabel;
    public UILabel completedLevel;
    public GameObject sended;

    // Use this for initialization
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("FriendsAddNormalViewLogic");
        gameObject.AddComponent(logicType);
    }
}
