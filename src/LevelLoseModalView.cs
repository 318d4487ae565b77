/*
 * Adds LevelLoseModalViewLogic at Start and holds a title, stars, a rank panel, failure info,
 * target labels and a target picture parent.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class LevelLoseModalView : View
{
    public UILabel title;
    public GameObject[] stars;

    public GameObject levelRankPanel;
    public GameObject failureInfo;

    public UILabel targetLabel;
    public GameObject targetPictureParent;
    /// <summary>
    /// Defaults to 1; an Inspector value replaces it.
    /// </summary>
    public int targetPictureBaseDepth = 1;

    public UILabel scoreTargetLabel;
    public UILabel scoreTargetLabelLeft;
    public UILabel failureLabel;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("LevelLoseModalViewLogic");
        gameObject.AddComponent(logicType);
    }
}
