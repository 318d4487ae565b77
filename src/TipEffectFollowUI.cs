/*
 * On Start, finds TipEffectFollowUILogic in the main assembly loaded at boot and adds it here as a
 * component.
 */
using FullSerializer;
using Zi;
using UnityEngine;
using System;

public class TipEffectFollowUI : MonoBehaviour {
	public GameObject effect;
	public GameObject spriteParent;
	
	// Use this for initialization
	void Start () {
		Type type = ABM.AssetBundleBoot.mainAssembly.GetType("TipEffectFollowUILogic");
		gameObject.AddComponent(type);
	}
}
