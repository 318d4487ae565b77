/*
 * Adds LevelInfoItemSelectViewLogic at Start and exposes a background, two cost objects, the
 * modal, a prop panel, a price, an id and a selected flag.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class LevelInfoItemSelectView : View
{
    public GameObject normalBG;
    public GameObject norPropsCost, selPropsCost;
    public GameObject levelInfoModal;
    public GameObject propPanel;
    public GameObject price; 
    public int id;
    public bool selected;
    /// <summary>
    /// Defaults to 1.5; an Inspector value replaces it.
    /// </summary>
    public float npcDisappearTime = 1.5f;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("LevelInfoItemSelectViewLogic");
        gameObject.AddComponent(logicType);
    }
}
