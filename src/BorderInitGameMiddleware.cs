/*
 * Game middleware holding the board border pieces, eight outside and sixteen inside, for the
 * inspector; at Start it adds BorderInitGameMiddlewareLogic from AssetBundleBoot.mainAssembly.
 */
using ABM;
using UnityEngine;

public class BorderInitGameMiddleware : GameMiddleware
{
    /// <summary>
    /// Outside set: four corners, followed by the four straight edges top, bottom, left and right.
    /// </summary>
    public GameObject outsideTopLeft;
    public GameObject outsideTopRight;

    public GameObject outsideBottomLeft;
    public GameObject outsideBottomRight;

    public GameObject outsideTop;
    public GameObject outsideBottom;

    public GameObject outsideLeft;
    public GameObject outsideRight;

    /// <summary>
    /// Inside set: four corners, then for each of top, bottom, left and right a plain piece plus
    /// two suffixed variants.
    /// </summary>
    public GameObject insideTopLeft;
    public GameObject insideTopRight;
    public GameObject insideBottomLeft;
    public GameObject insideBottomRight;
    public GameObject insideTop;
    public GameObject insideTopL;
    public GameObject insideTopR;
    public GameObject insideBottom;
    public GameObject insideBottomL;
    public GameObject insideBottomR;
    public GameObject insideLeft;
    public GameObject insideLeftT;
    public GameObject insideLeftB;
    public GameObject insideRight;
    public GameObject insideRightT;
    public GameObject insideRightB;

    private void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("BorderInitGameMiddlewareLogic");
        gameObject.AddComponent(logicType);
    }
}
