/*
 * At Start, looks up AddVisualMiddlewareLogic by name in AssetBundleBoot.mainAssembly and adds it
 * to this object.
 */
using ABM;
using UnityEngine;

public class AddVisualMiddleware : VisualMiddleware
{
    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("AddVisualMiddlewareLogic");
        gameObject.AddComponent(t);
    }
}
