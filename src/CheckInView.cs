/*
 * Adds CheckInViewLogic at Start and holds a grid, an entry prefab, prop objects and a check-in
 * sound clip.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using ABM;

public class CheckInView : View
{
    public GameObject grid;
    public GameObject checkInPrefab;

    public GameObject retroActiveLabel;
    /// <summary>
    /// Unity does not serialize nested lists, so this field never shows in the Inspector and stays
    /// null until code assigns it.
    /// </summary>
    public List<List<int>> items;
    public GameObject[] props;
    public GameObject crystalProp;
    public GameObject coinProp;

    public AudioClip checkInSound;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("CheckInViewLogic");
        gameObject.AddComponent(logicType);
    }
}
