/*
 * Adds MailContainerViewLogic at Start and holds prop objects, a grid and an item object, sender
 * and time labels, and normal and special body groups.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;


public class MailContainerView : View
{
    public GameObject propsParent;
    public GameObject grid;
    public GameObject mailItem;
    public GameObject[] props;
    public GameObject coinProp;
    public GameObject crystalProp;
    /// <summary>
    /// Hidden from the Inspector, so the mail cannot be wired there.
    /// </summary>
    [HideInInspector]
    public MailConfig mail;
    public UILabel from;
    public UILabel sendAt;
    
    public GameObject normal;
    public UILabel bodyNormal;

    public GameObject specail;
    public UILabel bodySpecail;

    // Use this for initialization
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("MailContainerViewLogic");
        gameObject.AddComponent(logicType);
    }
}
