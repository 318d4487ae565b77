/*
 * Adds EnergyItemUseItemViewsLogic at Start and stores tuning for fly, scale and shake animations
 * together with energy objects, an EnergyUIView reference and an effect object.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class EnergyItemUseItemViews : View
{
    public EnergyUIView energyUIView;
    public int id;
    public GameObject energyIcon;
    public GameObject bottles;
    /// <summary>
    /// EaseInOut(0,0,1,1) rises from 0 to 1 over time 0 to 1 with flat ends, so Evaluate(0.5) gives
    /// 0.5; Inspector edits replace it.
    /// </summary>
    public AnimationCurve flyCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
    public AnimationCurve flyScaleCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
    public float flyDuration = 0.3f;
    public float scaleEnlargeDuration = 0.05f;
    public float scaleReduceDuration = 0.05f;
    public float shakeDuration = 0.05f;
    /// <summary>
    /// Defaults to 3 on x and 0 on y and z.
    /// </summary>
    public Vector3 shakePower = new Vector3(3, 0, 0);
    public AnimationCurve shakeCurve;
    public Vector3 enlargeScale = new Vector3(1.3f, 1.3f, 1f);
    public GameObject energyui;
    public GameObject shandianEffect;

    // Use this for initialization
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("EnergyItemUseItemViewsLogic");
        gameObject.AddComponent(logicType);
    }
}
