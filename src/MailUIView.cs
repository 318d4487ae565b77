/*
 * Adds MailUIViewLogic at Start and holds tab, grid, button and dot arrays, mail entry objects,
 * fly-animation objects and two friend lists.
 */
using UnityEngine;
using ABM;
using System.Collections.Generic;

public class MailUIView : Norvotor.View
{
    public GameObject[] tabNormal;
    public GameObject[] tabSelect;

    public GameObject[] grids;
    public GameObject[] buttoms;

    public GameObject systemMailNormal;
    public GameObject systemMailSpecail;
    public GameObject friendApplyNormal;

    public GameObject energyMail;
    public GameObject energyRequestMail;

    public GameObject flyProp;
    public GameObject upFlyStart;
    public GameObject bottomFlyStart;
    /// <summary>
    /// Both lists start empty rather than null, so code can add to them at once; Inspector data
    /// replaces them.
    /// </summary>
    public List<FriendConfig> friends = new List<FriendConfig>();
    public List<FriendConfig> requests = new List<FriendConfig>();

    public GameObject[] dots; 
    // Use this for initialization
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("MailUIViewLogic");
        gameObject.AddComponent(logicType);
    }
}
