/*
 * Keeps the dye animator prefab and star sounds, and on Start attaches the
 * DyeVisualMiddlewareLogic type from AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;

public class DyeVisualMiddleware : VisualMiddleware
{
    public GameObject animatorPrefab;
    public AudioClip dyeStarSound;
    public AudioClip dyeStarSpecialSound;

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("DyeVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }

}
