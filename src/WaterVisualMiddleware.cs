/*
 * Holds the board water and the rise sound, and on Start adds WaterVisualMiddlewareLogic from
 * AssetBundleBoot.mainAssembly.
 */
using ABM;
using UnityEngine;

public class WaterVisualMiddleware : VisualMiddleware
{
    public BoardWater water;
    public AudioClip waterRiseSound;

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("WaterVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
