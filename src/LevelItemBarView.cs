/*
 * Item bar view holding its board view, an id and an effect object, and at Start adds
 * LevelItemBarViewLogic from AssetBundleBoot.mainAssembly.
 */
using ABM;
using Zi;
using UnityEngine;

public class LevelItemBarView : View
{
    public GameBoardView boardView;

    public int id;

    public GameObject effect;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("LevelItemBarViewLogic");
        gameObject.AddComponent(logicType);
    }
}
