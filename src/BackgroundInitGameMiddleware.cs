/*
 * A game middleware that carries background object references for the inspector and, at Start,
 * adds BackgroundInitGameMiddlewareLogic from AssetBundleBoot.mainAssembly to the same object.
 */
using ABM;
using UnityEngine;

public class BackgroundInitGameMiddleware : GameMiddleware
{
    public GameObject backgroundParent;
    public GameObject defaultBackground;
    public GameObject[] backgrounds;
    public GameObject[] targetBackgrounds;

    private void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("BackgroundInitGameMiddlewareLogic");
        gameObject.AddComponent(logicType);
    }

}
