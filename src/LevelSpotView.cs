/*
 * Adds LevelSpotViewLogic at Start and holds a level number with its label, stars, an effect,
 * sounds, and fly-animation objects and timings.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class LevelSpotView : View
{
    public UILabel label;
    public int level;
    public GameObject[] stars;
    public GameObject starBg;
    public GameObject spotEffect;
    public AudioClip deblockSound;
    public AudioClip iconSound;

    public GameObject energyBottle;
    public GameObject flyIcon;
    /// <summary>
    /// EaseInOut(0,0,1,1) goes from 0 to 1 with flat ends, so Evaluate(0.5) gives 0.5.
    /// </summary>
    public AnimationCurve flyCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
    public AnimationCurve flyScaleCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
    /// <summary>
    /// Defaults are 0.6, 1.5 and 0.5; Inspector values replace them.
    /// </summary>
    public float flyDuration = 0.6f;
    public float flyWaitTime = 1.5f;
    public float propMoveDuration = 0.5f;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("LevelSpotViewLogic");
        gameObject.AddComponent(logicType);
    }
}
