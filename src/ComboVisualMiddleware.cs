/*
 * Holds the inspector data for the combo burst: flight points and timings, prefabs, sounds, a
 * curve, per-combo configs and scale steps. Start looks up the type named
 * ComboVisualMiddlewareLogic in AssetBundleBoot.mainAssembly and adds it as a component on this
 * same GameObject.
 */
using UnityEngine;
using System;
using ABM;
using System.Collections.Generic;

/// <summary>
/// combo爆发的步进中间处理组建
/// </summary>
public class ComboVisualMiddleware : VisualMiddleware
{
    /// <summary>
    /// Serializable so that each entry in the configs list can be edited in the inspector, with a
    /// combo count and its audio, sprite and NPC spine name.
    /// </summary>
    [Serializable]
    public class ComboConfig
    {
        public int combos;
        public AudioClip audio;
        public string sprite;
        public string npcSpineName;
    }
    public GameObject startPos;
    public GameObject centerPos;
    public GameObject endPos;
    public float flyTime = 1.2f;
    public float showEffectTime = 0.4f;
    public GameObject comboPrefab;
    public GameObject followEffect;
    public GameObject centerEffect;
    public AudioClip[] combosSound;
    public AnimationCurve curve;
    public List<ComboConfig> configs;
    public GameObject NPC;
    public float scaleDuration = 0.1f;
    /// <summary>
    /// Unity keeps serialized inspector values, so changing these initialisers does not affect
    /// components already saved in scenes or prefabs.
    /// </summary>
    public Vector3 scaleStart = new Vector3(1f, 1f, 1f);
    public Vector3 scaleCenter = new Vector3(1.2f, 1.2f, 1f);
    public Vector3 scaleEnd = new Vector3(1f, 1f, 1f);
    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("ComboVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }
}
