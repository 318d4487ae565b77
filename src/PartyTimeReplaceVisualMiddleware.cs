/*
 * Holds the effects, sound, step parent, ease curve, NPC prefab, animation name and start position
 * for the party-time replacement. Start adds PartyTimeReplaceVisualMiddlewareLogic from
 * AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;

/// <summary>
/// partyTime替换
/// </summary>
public class PartyTimeReplaceVisualMiddleware : VisualMiddleware
{
    public GameObject replaceEffect;
    public AudioClip replaceSound;
    public GameObject lineEffect;           //普通线消除特效
    public GameObject[] lineEffects;            // 回弹线消除特效
    public GameObject stepParent;            // 步数父类
    public AnimationCurve moveEase;            // 移动方向
    public GameObject NPC;                  //小丑的预制
    public string animationName;            //animation名字

    /// <summary>
    /// With the default of 0.15 for half of the rebound, the whole rebound takes 0.3.
    /// </summary>
    public float animDuration = 0.15f;      // 半拉回的动画时间，整个回弹的动画时间的一半

    // 目标的位置
    public GameObject startItemsPos;            // 起始的位置
    public GameObject lightEffect;              // 爆炸炫光效果

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("PartyTimeReplaceVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
