/*
 * Adds EnergyRequestMailViewLogic at Start; it has the same fields as EnergyMailView except
 * energyTimeOver, and also derives from Norvotor.View.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class EnergyRequestMailView : Norvotor.View
{
    [HideInInspector]
    public MailUIView mailUIView;
    public MailConfig mail;
    public UISprite avatar;
    public UILabel from;
    public UILabel expireAt;
    public GameObject rejectInfo;
    public GameObject agreeInfo;


    // Use this for initialization
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("EnergyRequestMailViewLogic");
        gameObject.AddComponent(logicType);
    }
}
