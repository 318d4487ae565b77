/*
 * Holds a score and a delay defaulting to one second, and in Awake adds ScoreSmallStarViewLogic
 * from AssetBundleBoot.mainAssembly.
 */
using ABM;
using Zi;
using UnityEngine;

public class ScoreSmallStarView : View
{
    public int score;
    public float delay = 1f;

    void Awake()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("ScoreSmallStarViewLogic");
        gameObject.AddComponent(t);
    }
}
