/*
 * Holds the text to show and the shuffle sound, and on Start adds ShuffleVisualMiddlewareLogic
 * from AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;

/// <summary>
/// 打乱棋盘的Dialog
/// </summary>
public class ShuffleVisualMiddleware : VisualMiddleware
{
    public string words;                       // 显示上去的话
    public AudioClip shuffleSound;             // 打乱棋盘时音效

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("ShuffleVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
