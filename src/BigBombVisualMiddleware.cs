/*
 * Visual middleware holding the big bomb effects and sound; at Start it adds
 * BigBombVisualMiddlewareLogic from AssetBundleBoot.mainAssembly.
 */
using ABM;
using UnityEngine;

public class BigBombVisualMiddleware : VisualMiddleware
{
    public GameObject bigBombEffect;
    public GameObject bigBombDoubleEffect;

    public AudioClip superColorBombSound;

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("BigBombVisualMiddlewareLogic");
        gameObject.AddComponent(t);
    }
}
