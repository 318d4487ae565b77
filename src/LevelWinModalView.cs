/*
 * Adds LevelWinModalViewLogic at Start and holds a WeChatShares reference, a rank panel, title,
 * score, stars, effects and return labels.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class LevelWinModalView : View
{
    public WeChatShares weChatShares;

    public GameObject levelRankPanel;

    public UILabel title;
    public UILabel score;
    public GameObject[] stars;
    public GameObject effects;

    /// <summary>
    /// Defaults to (0, 12, 0), and waitTime defaults to 0.48; Inspector values replace both.
    /// </summary>
    public Vector3 effectPos = new Vector3(0, 12, 0);
    public float waitTime = 0.48F;
    public GameObject returnEnergyLabel;
    public GameObject returnCoinLabel;
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("LevelWinModalViewLogic");
        gameObject.AddComponent(logicType);
    }
}
