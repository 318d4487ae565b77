/*
 * Keeps the swap scale curve, the effect, three swap sounds and timing and scale values, and on
 * Start attaches SwapVisualMiddlewareLogic from AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;

/// <summary>
/// 物件交换时执行的
/// </summary>
public class SwapVisualMiddleware : VisualMiddleware
{
    public AnimationCurve scaleCurve;      // 情侣时缩放数据
    public GameObject effect;              // 星星棒交换时特效
    public AudioClip swapNormalSound;      // 普通交换时音效
    public AudioClip swapForceSound;       // 强制交换时音效
    public AudioClip negativeSwapSound;    // 交换失败时音效

    /// <summary>
    /// The defaults are a sound point of 0.15, a scale of 1.5 and an effect speed of 1.0. Saved
    /// inspector values replace these.
    /// </summary>
    public float playSoundAt = 0.15f;      // 播放音效点
    public float scaleTo = 1.5f;           // 物件缩放到
    public float effectPlaybackSpeed = 1.0f; // 特效播放速度

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("SwapVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
