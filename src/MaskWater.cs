/*
 * Holds water timing, growth power and wave clamp settings, and in Awake adds MaskWaterLogic from
 * AssetBundleBoot.mainAssembly, so the logic exists before any Start call.
 */
using ABM;
using UnityEngine;

public class MaskWater : MonoBehaviour
{
    public float secondsPerLevel = 0.2f;

    public float increaseHeightPower = 1f;
    public float increaseWidthtPower = 1f;
    public int waveClamMax = 100;

    // Use this for initialization
    void Awake()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("MaskWaterLogic");
        gameObject.AddComponent(t);
    }
}
