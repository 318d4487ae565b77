/*
 * Game middleware with no fields of its own that at Start adds
 * MatchScannersInitGameMiddlewareLogic from AssetBundleBoot.mainAssembly.
 */
using ABM;
using UnityEngine;

public class MatchScannersInitGameMiddleware : GameMiddleware
{
    private void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("MatchScannersInitGameMiddlewareLogic");
        gameObject.AddComponent(logicType);
    }
}
