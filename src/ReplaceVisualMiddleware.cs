/*
 * Holds the snail, target, line-rebound and mermaid sounds and effects, two areas, curves and
 * parameters used during replacement. On Start it attaches ReplaceVisualMiddlewareLogic from
 * AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;

public class ReplaceVisualMiddleware : VisualMiddleware
{
    public GameObject snailEatEffect;           // 蜗牛尝尝特效
    public AnimationCurve snailEatCurve;        // 蜗牛动画曲线
    public AudioClip snailSound;                // 蜗牛音效
    public GameObject stepArea;                 // 步数与爆炸区域
    public GameObject targetArea;               // 目标区域
    public GameObject[] lineEffects;            // 回弹线消除特效
    public AnimationCurve moveEase;             // 回弹路径
    public GameObject targetEffect;             // 目标特效
    public AudioClip targetSound;               // 目标音效
    public AudioClip MermainbubbleSound;           // MermainbubbleSound泡泡生成时音效
    public AudioClip mermainDropSound;             // 鱼女掉落音效

    // 参数
    public float snailTargetDuration = 0.4f;                // 蜗牛融化的时间
    /// <summary>
    /// The default has negative x and y (-16, -12) and a z of 0.
    /// </summary>
    public Vector3 snailTargetScaleTo = new Vector3(-16f, -12f, 0f);         // 蜗牛吃东西时缩放数据
    
    // 抛物线的飞行轨迹
    public float parabolaCenter = 0.333f;
    public float parabolaPower = 0.1f;

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("ReplaceVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
