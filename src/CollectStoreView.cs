/*
 * Holds the level view, mask water, label, button, spine animation, effect objects, scaling and
 * move tuning, and two sounds, and at Start adds CollectStoreViewLogic from
 * AssetBundleBoot.mainAssembly.
 */
using ABM;
using Zi;

using UnityEngine;

public class CollectStoreView : View
{
    public LevelView levelView;

    public MaskWater water;

    /// <summary>
    /// energyMax defaults to 30, the same default as in MermaidView.
    /// </summary>
    public int energyMax = 30;

    public UILabel label;

    public DefaultButton defaultButton;

    public GameObject prefab;

    public SkeletonAnimation skeletonAnimation;

    public GameObject backDrop;

    public GameObject circleLight;

    public GameObject frothEffect;

    public GameObject star;


    public float minScaling = 0.1f;

    public float maxScaling = 0.25f;

    public float moveTime = 1f;

    public AnimationCurve moveEase;

    public AudioClip mermainMoanSound;

    public AudioClip mermainBigPostureSound;

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("CollectStoreViewLogic");
        gameObject.AddComponent(t);
    }
}
