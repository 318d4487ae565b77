/*
 * Collects the flight points and timings, prefabs, follow and center effects, curve, sound, NPCs,
 * animals, animation name, wand position and light effect for the party-time intro. Start looks up
 * PartyTimeVisualMiddlewareLogic by name in AssetBundleBoot.mainAssembly and adds it as a
 * component on this same GameObject.
 */
using UnityEngine;
using ABM;

/// <summary>
/// 准备添加小丑过程的表现
/// 添加步数随便
/// </summary>
public class PartyTimeVisualMiddleware : VisualMiddleware
{
    public GameObject startPos;             // 飞行起始位置
    public GameObject centerPos;            // 飞行中间位置
    public GameObject endPos;               // 飞行结束位置
    public float flyTime = 1.2f;            // 飞行时间
    public float showEffectTime = 0.3f;     // 到达目标后，过多久在目标处出现一个特效
    public GameObject partyTimePrefab;      // 小丑预制
    public GameObject font;
    public GameObject followEffect;         // 飞行跟随特效
    public GameObject centerEffect;         // 中心目标点到达后产生的特效
    /// <summary>
    /// This field shares its comment with centerEffect but is a separate reference, so it is
    /// assigned on its own.
    /// </summary>
    public GameObject centerLineEffect;     // 中心目标点到达后产生的特效
    public AnimationCurve curve;
    public AudioClip partyTimeSound;        // 飞行音效
    public GameObject monkeyNPC;                 //猴子
    public GameObject NPC;                        //动物角色

    public GameObject bearNpc;               //熊
    public GameObject chefNpc;               //过光头地图路径
    /// <summary>
    /// The array length comes from the inspector, and nothing here ties it to the single NPC fields
    /// above.
    /// </summary>
    public GameObject[] animals;             //动物
    public string animationName;             //animation的名字
    public GameObject magicWandPos;         //魔法棒位置
    public GameObject lightEffect;              // 爆炸炫光效果

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("PartyTimeVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
