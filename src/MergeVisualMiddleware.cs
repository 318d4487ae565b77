/*
 * Holds the merge effects, two board lights and a scale curve, and on Start attaches
 * MergeVisualMiddlewareLogic from AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;

/// <summary>
/// 棋盘上两个物件合并成超级体的表现
/// </summary>
public class MergeVisualMiddleware : VisualMiddleware 
{
    public GameObject mergeEffect;                      // 正常的特效
    public GameObject mergeParticleEffect;              // 抛物线特效
    /// <summary>
    /// mergeGlow and mergeLight are separate references even though they carry the same comment, so
    /// each one is assigned on its own.
    /// </summary>
    public GameObject mergeGlow;                      // 棋盘光 
    public GameObject mergeLight;                       // 棋盘光      
    public AnimationCurve scaleCurve;            // 情侣时缩放数据
    
    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("MergeVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
