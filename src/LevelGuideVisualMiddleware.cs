/*
 * Gathers every scene object the level tutorial uses, such as masks, NPCs, dialogs, hand
 * animations, prop guides, step and target UI, and the countdown, together with two timing values.
 * Start adds the LevelGuideVisualMiddlewareLogic type from AssetBundleBoot.mainAssembly to this
 * GameObject. The type is found by its name string, so renaming that class also means changing the
 * string here.
 */
using UnityEngine;
using ABM;

public class LevelGuideVisualMiddleware : VisualMiddleware
{
    public GameObject uiMask;                   // 引导遮罩
    public GameObject uiClickMask;              // 引导点击遮罩
    public GameObject clickGoOn;                 //点击任意处继续
    public GameObject npcWords;                 // npc台词的spine
    public GameObject wordPosition;				//对话框出现位置
    public GameObject npc;                      // npc
    public GameObject animalSpeak;               //动物说话
    public GameObject desk;                      // 棋盘
    public GameObject bell;                     //铃铛
    public GameObject animalGuidePos;             //y动物图标引导的位置
    public GameObject monkeyNPC;             //猴子地图路径特效
    public GameObject bearNpc;               //熊地图路径和拼拼
    public GameObject chefNpc;               //过光头地图路径
    public GameObject stepCount;             //步数UI
    public GameObject stepCountEffect;       //数量特效
    public GameObject target;                //目标物
    public GameObject targetEffect;          //目标物特效
    public GameObject handmove;              //手滑动动画
    public GameObject handclick;             //手点击动画
    public GameObject handanimation;          //手动画
    /// <summary>
    /// A serialized array keeps whatever length is set in the inspector, so the count of four is
    /// not enforced by code.
    /// </summary>
    public GameObject[] level_dialogs;        // 4种通用的对话框
    public GameObject teachDialog;            //教学任务对话框
    public GameObject hammer;                 //锤子引导
    public GameObject magicwand;             //魔法棒引导
    public GameObject swap;                  //交换引导
    public GameObject timeCount;             //消除倒计时,时限关

    // 移动动画的时间和位置
    public float handMoveDuration = 1.5f;         // 手移动的时间
    public float disAppearDuration = 2f;          // 引导消失的时间

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("LevelGuideVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
