/*
 * Holds mask water, an energy maximum defaulting to 30 and a label, and at Start adds
 * MermaidViewLogic from AssetBundleBoot.mainAssembly.
 */
using ABM;
using Zi;
using UnityEngine;

public class MermaidView : View
{
    public MaskWater water;

    public int energyMax = 30;

    public UILabel label;

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("MermaidViewLogic");
        gameObject.AddComponent(t);
    }
}
