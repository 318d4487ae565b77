/*
 * Keeps the score parent, the label, and the text and outline color lists. On Start it attaches
 * ScoreVisualMiddlewareLogic from AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;

/// <summary>
/// 消除arrow分数的表现
/// </summary>
public class ScoreVisualMiddleware : VisualMiddleware
{
    public GameObject scoreParent;              // 分数父类
    public GameObject scoreLabel;               // 分数面板
    public Color[] scoreColors;                 // 字体颜色列表
    public Color[] scoreEffectColors;           // 外框颜色列表

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("ScoreVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
