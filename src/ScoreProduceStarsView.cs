/*
 * Holds the score parent, star object, star score marks, scaling, spread and per-second speed
 * settings, and in Awake adds ScoreProduceStarsViewLogic from AssetBundleBoot.mainAssembly.
 */
using ABM;
using UnityEngine;

public class ScoreProduceStarsView : MonoBehaviour
{
    public GameObject scoreParent;
    public GameObject star;
    public int[] markStarsScore;
    public float minScaling = 0.2f;
    public float maxScaling = 0.8f;
    public float minSpread = 30;
    public float maxSpread = 50;
    /// <summary>
    /// 每秒行动速度
    /// </summary>
    public float moveSpeed = 1f;
	
    void Awake()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("ScoreProduceStarsViewLogic");
        gameObject.AddComponent(t);
    }
}
