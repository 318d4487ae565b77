/*
 * Adds FriendsCountViewLogic at Start and exposes a label and the object that parents it.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class FriendsCountView : View
{
    public GameObject labelParent;
    public UILabel label;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("FriendsCountViewLogic");
        gameObject.AddComponent(logicType);
    }
}
