/*
 * Holds the rocket prefab, effects, sounds, skin name lists and launch timings for rockets and the
 * special pieces produced by swaps. Start adds RocketVisualMiddlewareLogic from
 * AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;
/// <summary>
/// 生成道具火箭的表现,生成交换后sp元素的表现
/// </summary>
public class RocketVisualMiddleware : VisualMiddleware
{
    public GameObject prefab;                   // prefab预制物件
    public GameObject horizontal;               // 水平火箭效果
    public GameObject vertical;                 // 垂直火箭效果
    public GameObject bomb;                     // 火箭爆炸效果

    public AudioClip rocketFlySound;            // 火箭发射音效
    public AudioClip rocketAndRocketStartSound; // 火箭火箭组合发射音效
    public AudioClip rocketAndNormalStartSound; // 火箭普通元素组合发射音效
    public AudioClip rocketAndSpecialStartSound;   // 火箭sp元素组合发射音效
    public AudioClip rocketArriveSound;         // 火箭爆炸音效
    public AudioClip rocketLineSound;           // 道具行消除音效

    /// <summary>
    /// These three are independent arrays whose lengths are set separately in the inspector.
    /// </summary>
    public string[] skins;                      // 皮肤列表
    public string[] bombSkins;                  // 火箭爆炸皮肤列表
    public string[] lineSkins;                  // 火箭行先皮肤列表

    /// <summary>
    /// With the defaults, spawning, flight and explosion add up to 0.15 + 0.7 + 0.2 = 1.05.
    /// </summary>
    public float spawnDuration = 0.15f;         // 生成火箭动作时间
    public float flyDuration = 0.7f;            // 飞行动作时间
    public float exposionDuration = 0.2f;       // 爆炸动作时间
    /// <summary>
    /// The default (-1, 1, 0) is the up-left diagonal with length √2, about 1.41, because it is not
    /// normalized.
    /// </summary>
    public Vector3 launchDirection = new Vector3(-1, 1, 0);     // 发射方向
    public int minDistance = 2;                                 // 最小的发射距离
    /// <summary>
    /// AnimationCurve.Linear(0, 0, 1, 1) gives an output equal to its input, so by default the
    /// launch is interpolated evenly.
    /// </summary>
    public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);    // 发射差值曲线

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("RocketVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
