/*
 * Holds references to the level, collect-store and moon views and to three NPC objects. On Start
 * it adds UIVisualMiddlewareLogic from AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;

/// <summary>
/// 更改棋盘上程度数据时，道具面板形成的表现
/// </summary>
public class UIVisualMiddleware : VisualMiddleware
{   
    public LevelView levelView;                 // 道具计算器
    public CollectStoreView collectStoreView;   // 可收集物收集器
    public AnimMoonView animMoonView;           // 月亮收集器
    public GameObject monkeyNPC;                   // 猴子
    public GameObject chefNpc;                   // chef
    public GameObject bearNpc;                   // bear
    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("UIVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
