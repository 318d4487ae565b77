/*
 * Holds the hammer prefab, the destroy and charge effects and the hammer sound, and on Start
 * attaches the HammerVisualMiddlewareLogic type from AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;

/// <summary>
/// 锤子锤掉物件后的表现
/// </summary>
public class HammerVisualMiddleware : VisualMiddleware
{
    public GameObject hammerPrefab;       // 锤子的预制
    public GameObject destroyEffect;      // 物件被销毁时特效的预制
    public GameObject xuLiEffect;      //超哥蓄力特效的预制
    public AudioClip hammerSound;         // 锤子动作的音效

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("HammerVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
