/*
 * Holds the level view and the prop and prop-extra objects, and at Start adds PropShowViewLogic
 * from AssetBundleBoot.mainAssembly.
 */
using ABM;
using Zi;
using UnityEngine;

public class PropShowView : View
{
    public LevelView levelView;

    public GameObject[] props;

    public GameObject[] propExtra;


    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("PropShowViewLogic");
        gameObject.AddComponent(t);
    }
}
