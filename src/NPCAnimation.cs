/*
 * Holds the spine animation, a magic wand position, monkey catch effect and positions, and a fly
 * end duration, and at Start adds NPCAnimationLogic from AssetBundleBoot.mainAssembly.
 */
using ABM;

using UnityEngine;

public class NPCAnimation : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    public GameObject magicWandPos;
    public GameObject monkeyCatchEffect;
    public GameObject monkeyCatchStartPos;
    public GameObject monkeyCatchEndPos;
    public float flyEndDuration;
	
    /// <summary>
    /// specialTimes and playName are public runtime fields hidden from the inspector.
    /// </summary>
    [HideInInspector]
    public int specialTimes;
    [HideInInspector]
    public string playName;
    
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("NPCAnimationLogic");
        gameObject.AddComponent(logicType);
    }
}
