/*
 * Adds LevelInfoModalViewLogic at Start and holds the title, stars, locks, item props, npc speech
 * objects, target display, bottles and a rank panel.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class LevelInfoModalView : View
{
    /// <summary>
    /// Static, so it is shared by every instance and is not serialized; it holds 1, 2 and 3, and
    /// its elements can be changed at runtime because arrays are mutable.
    /// </summary>
    public static int[] itemKeys = { 1, 2, 3 };
    public Activity activity;
    public UILabel title;
    public GameObject[] stars;
    public GameObject[] locks;
    public GameObject[] itemProps;
    public GameObject[] lightEffects;
    public GameObject[] hands;
    public GameObject[] propsBg;
    public GameObject mask;
    public GameObject startButtonPanel;

    public GameObject speakNpc;
    public GameObject speakLabel;
    public GameObject npcWords;
    public GameObject forbidNpcArea;
    public GameObject forbidNpcWords;
    public GameObject forbidSpeakLabel;
    public GameObject forbidArrow;

    public UILabel targetLabel;

    public GameObject targetPictureParent;
    public GameObject targetPicturesParent;
    /// <summary>
    /// Defaults to 1; an Inspector value replaces it.
    /// </summary>
    public int targetPictureBaseDepth = 1;

    public GameObject flyBottle;
    public GameObject targetBottle;

    /// <summary>
    /// Hidden from the Inspector; levelId starts at 0.
    /// </summary>
    [HideInInspector]
    public int levelId;

    public GameObject levelRankPanel;

    public UIPanelView uiPanelView;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("LevelInfoModalViewLogic");
        gameObject.AddComponent(logicType);
    }

}
