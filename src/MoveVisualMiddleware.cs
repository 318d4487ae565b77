/*
 * Keeps the move scale curve and the move sound, and on Start adds MoveVisualMiddlewareLogic from
 * AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;

/// <summary>
/// 物件动作时执行的
/// </summary>
public class MoveVisualMiddleware : VisualMiddleware
{
    public AnimationCurve scaleCurve;      // 情侣时缩放数据
    public AudioClip moveSound;            // 交换时音效

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("MoveVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);        
    }
}
