/*
 * A plain MonoBehaviour, not a middleware, that holds the board view plus water timing, bubble and
 * wave settings, and at Start adds BoardWaterLogic from AssetBundleBoot.mainAssembly.
 */
using ABM;
using UnityEngine;

public class BoardWater : MonoBehaviour
{
    public GameBoardView boardView;
    public float secondsPerLevel = 0.3f;

    public GameObject bubbleParent;
    public float bubbleAppearChance = 0.1f;
    public float bubbleAppearChange = 2.0f;
    public float bubbleScaleMin = 0.5f;
    public float bubbleScaleMax = 3f;

    public float increaseHeightPower;
    public float increaseWidthtPower;
    public int waveClamMax;

    private void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("BoardWaterLogic");
        gameObject.AddComponent(t);
    }
}
