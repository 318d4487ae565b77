/*
 * Holds inspector references and tuning values for the moon animation, and at Start adds the
 * AnimMoonViewLogic component found by name in AssetBundleBoot.mainAssembly.
 */
using ABM;
using Zi;
using UnityEngine;

public class AnimMoonView : View
{
    public LevelView levelView;

    public GameObject moonArea;
    public GameObject moonLightEffect;
    public GameObject moonIncreaseLightEffect;
	
    public GameObject moon;
    public UILabel label;
	
    public float targetPercent = 0.2f;
    public float increaseDuration = 1f; 
    /// <summary>
    /// The default start and end positions differ only in x, from 2.55 to 1.85, a shift of 0.7 to
    /// the left.
    /// </summary>
    public Vector3 moonStartPos = new Vector3(2.55f, 1.25f, 0f);
    public Vector3 moonEndPos = new Vector3(1.85f, 1.25f, 0f);
	
    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("AnimMoonViewLogic");
        gameObject.AddComponent(t);
    }
}
