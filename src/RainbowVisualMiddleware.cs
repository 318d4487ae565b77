/*
 * Keeps the rainbow animator prefab, the sounds, the origin and target effects, and the swing and
 * parabola parameters. Start adds RainbowVisualMiddlewareLogic from AssetBundleBoot.mainAssembly
 * to this GameObject.
 */
using UnityEngine;
using ABM;

/// <summary>
/// 彩虹爆炸时动画的表现
/// </summary>
public class RainbowVisualMiddleware : VisualMiddleware
{
    public GameObject animatorPrefab;
    public AudioClip rainbowSound;      // 彩虹生成时音效
    public AudioClip rainbowFinishSound;// 彩虹结束时音效
    public AudioClip rainbowSpecialSoundA; // 彩虹鸟飞角色欢呼音效
    public AudioClip rainbowSpecialSoundB; // 彩虹鸟飞角色飞行音效

    public GameObject originEffect;     // 彩虹鸟与棋盘来源物一起执行的特效
    public GameObject targetDestroyEffect; // B物件被销毁时的特效

    // 参数
    public float rotateAngle = 10;                          // 旋转角度
    public float rotatePerTime = 0.1f;                      // 执行一次旋转要花的时间
    /// <summary>
    /// At the end of the parabola the defaults give half scale, alpha 0.3 and -360, which is one
    /// full turn in the direction opposite to a positive angle.
    /// </summary>
    public Vector3 parabolaEndScale = new Vector3(0.5f, 0.5f, 0.5f);    // 抛物线最后的缩放效果
    public float parabolaEndAlpha = 0.3f;                               // 抛物线最后的Alpha效果
    public float parabolaEndRotate = -360f;                                     // 抛物线旋转总角度

    // 抛物线的飞行轨迹
    public AnimationCurve moveEase;
    /// <summary>
    /// These defaults (0.5, 0.3) differ from the ones in the items and replace middlewares (0.333,
    /// 0.1).
    /// </summary>
    public float parabolaCenter = 0.5f;
    public float parabolaPower = 0.3f;

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("RainbowVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
