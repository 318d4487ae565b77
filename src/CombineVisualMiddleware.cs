/*
 * Visual middleware holding swap, reverse and scale curves, the combine effect, a default scale
 * target of 1.5 and a big bomb swap extra, and at Start adds CombineVisualMiddlewareLogic from
 * AssetBundleBoot.mainAssembly.
 */
using ABM;
using UnityEngine;

public class CombineVisualMiddleware : VisualMiddleware
{
    public AnimationCurve swapCurve;
    public AnimationCurve reverseCurve;
    public AnimationCurve scaleCurve;
    public GameObject combineEffect;
    public float scaleTo = 1.5f;
    public float bigBombSwapExtra = 0.1f;

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("CombineVisualMiddlewareLogic");
        gameObject.AddComponent(t);
    }
}
