/*
 * Adds FriendsAddViewLogic at Start and holds tab objects in normal and selected states, grids, an
 * entry object, and search input, box, result and info objects.
 */
using UnityEngine;
using ABM;

public class FriendsAddView : Norvotor.View
{
    public GameObject[] tabNormal;
    public GameObject[] tabSelect;

    public GameObject[] grids;

    public GameObject friendsAddNormal;
    public UIInput searchID;

    public GameObject searchBox;
    public GameObject searchResult;
    public GameObject searchIDInfo;
    // Use this for initialization
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("FriendsAddViewLogic");
        gameObject.AddComponent(logicType);
    }
}
