/*
 * Visual middleware holding the board clip panel, water object, outside prefab and outside width,
 * and at Start adds CameraMoveVisualMiddlewareLogic from AssetBundleBoot.mainAssembly.
 */
using ABM;
using UnityEngine;

public class CameraMoveVisualMiddleware : VisualMiddleware
{
    public UIPanel boardClip;
    public GameObject water;
    public GameObject outsidePrefab;

    public float outsideWidth = 8f;
    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("CameraMoveVisualMiddlewareLogic");
        gameObject.AddComponent(t);
    }
}
