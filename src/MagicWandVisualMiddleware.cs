/*
 * Holds the magic wand effect and sound, and on Start adds MagicWandVisualMiddlewareLogic from
 * AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;

public class MagicWandVisualMiddleware : VisualMiddleware
{
    public GameObject magicEffect;               //魔法特效
    public AudioClip magicwandSound; //魔法音效

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("MagicWandVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
