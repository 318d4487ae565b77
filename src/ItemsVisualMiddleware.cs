/*
 * Stores the step parent, the move ease curve, the target and line effects, the target sound, the
 * flight-shape parameters and the prop view used when items fly in, and on Start adds
 * ItemsVisualMiddlewareLogic from AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;


/// <summary>
/// 准备添加小飞虫过程的表现
/// 添加的步数随便
/// </summary>
public class ItemsVisualMiddleware : VisualMiddleware
{
    public GameObject stepParent;
    public AnimationCurve moveEase;

    // 遍历数据
    // (1)每个目标点会发散一个小光
    // (2)执行飞虫动画
    // (3)执行特效
    public GameObject targetEffect;             // 中间目标产生的特效
    public AudioClip targetSound;               // 中间目标收集时音效
    public GameObject lineEffect;            //道具类型的特效

    // 道具的飞行轨迹可设置
    public float parabolaCenter = 0.333f;
    public float parabolaPower = 0.1f;
    public PropShowView propShowView;


    void Start()
    {
        // Assembly.GetType returns null when no type has exactly this name, so this string has to
        // match the logic class name.
        var t = AssetBundleBoot.mainAssembly.GetType("ItemsVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
