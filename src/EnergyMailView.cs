/*
 * Adds EnergyMailViewLogic at Start and holds the mail data, an avatar, from and expiry labels,
 * and reject, agree and time-over objects.
 */
using UnityEngine;
using ABM;

public class EnergyMailView : Norvotor.View
{
    /// <summary>
    /// mailUIView is hidden from the Inspector, so it cannot be wired there.
    /// </summary>
    [HideInInspector]
    public MailUIView mailUIView;
    public MailConfig mail;
    public UISprite avatar;
    public UILabel from;
    public UILabel expireAt;
    public GameObject rejectInfo;
    public GameObject agreeInfo;
    public GameObject energyTimeOver;

    // Use this for initialization
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("EnergyMailViewLogic");
        gameObject.AddComponent(logicType);
    }
}
