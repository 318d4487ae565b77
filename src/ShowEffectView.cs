/*
 * Holds an effect object, a delay and a star sound, and at Start adds ShowEffectViewLogic from
 * AssetBundleBoot.mainAssembly.
 */
using ABM;
using Zi;
using UnityEngine;

public class ShowEffectView : View
{
    public GameObject effect;

    public float delay;

    public AudioClip starSound;

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("ShowEffectViewLogic");
        gameObject.AddComponent(t);
    }
}
