/*
 * Visual middleware holding the normal, 5x5 and cross bomb objects with one sound for each, and at
 * Start adds BombVisualMiddlewareLogic from AssetBundleBoot.mainAssembly.
 */
using ABM;
using UnityEngine;

public class BombVisualMiddleware : VisualMiddleware
{
    public GameObject bomb;
    public GameObject bomb5x5;
    public GameObject bombCross;

    public AudioClip bombSound;
    public AudioClip bomb5x5Sound;
    public AudioClip bombCrossSound;

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("BombVisualMiddlewareLogic");
        gameObject.AddComponent(t);
    }
}
