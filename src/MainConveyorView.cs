/*
 * Adds MainConveyorViewLogic at Start and exposes the last level object, two effects, two timings
 * and an isfront flag.
 */
using UnityEngine;
using ABM;

public class MainConveyorView : Norvotor.View 
{
	public GameObject lastLevel;
	public GameObject normalEffect;
	public GameObject clickEffect; 
	/// <summary>
	/// Defaults are 1.5 and 0.5, and isfront starts as true.
	/// </summary>
	public float flyWaitTime = 1.5f;
    public float delayTime = 0.5f;

    public bool isfront = true;

	// Use this for initialization
	void Start () 
	{
        var logicType = AssetBundleBoot.mainAssembly.GetType("MainConveyorViewLogic");
        gameObject.AddComponent(logicType);
	}
}
