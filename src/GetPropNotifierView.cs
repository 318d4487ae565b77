/*
 * Adds GetPropNotifierViewLogic in Awake rather than Start, so it is added even while this script
 * is disabled.
 */
using UnityEngine;
using ABM; 

public class GetPropNotifierView : Norvotor.View 
{
	public GameObject getPropAnimator;
	public GameObject sprite;

    void Awake() {
        var logicType = AssetBundleBoot.mainAssembly.GetType("GetPropNotifierViewLogic");
        gameObject.AddComponent(logicType); 
    }
}
