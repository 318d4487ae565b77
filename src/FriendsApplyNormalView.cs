/*
 * Adds FriendsApplyNormalViewLogic at Start and holds one FriendConfig, its avatar, an info label,
 * and reject and agree objects.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class FriendsApplyNormalView : Norvotor.View
{
    /// <summary>
    /// mailUIView is hidden from the Inspector, so it cannot be wired there.
    /// </summary>
    [HideInInspector]
    public MailUIView mailUIView;
    public FriendConfig friend;
    public UISprite avatar;
    public UILabel info;

    public GameObject rejectInfo;
    public GameObject agreeInfo;
    // Use this for initialization
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("FriendsApplyNormalViewLogic");
        gameObject.AddComponent(logicType);
    }
}
