/*
 * Adds LevelRankScrollViewLogic at Start and exposes a parent modal, scroll items, an item id and
 * the movement settings it reads.
 */
using Norvotor;
using UnityEngine;
using System;
using ABM;
using Object = UnityEngine.Object;

public class LevelRankScrollView : View
{
    public GameObject parentModal;
    public GameObject[] scrollItems;
    /// <summary>
    /// Default values: position (0, 550, 0), speed 640, precision 0.001 and distance 0.03;
    /// Inspector values replace them.
    /// </summary>
    public Vector3 moveBottomPos = new Vector3(0, 550, 0);
    public float verticalSpeed = 640F;
    public float dragPrecision = 0.001f;
    public float dragDistance = 0.03f;
    public int itemId;


    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("LevelRankScrollViewLogic");
        gameObject.AddComponent(logicType);
    }
}
