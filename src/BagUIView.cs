/*
 * Adds BagUIViewLogic at Start and supplies a grid, lattice and prop objects, a tooltip and a
 * minimum lattice count.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class BagUIView : View
{
    public GameObject grid;
    public GameObject bagLattice;
    public GameObject propColloder;
    [HideInInspector]
    public bool useItem;
    public GameObject tooltip; 
    /// <summary>
    /// Defaults to 24; a value saved in the Inspector replaces it.
    /// </summary>
    public int minLatticeLimit = 24;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("BagUIViewLogic");
        gameObject.AddComponent(logicType);
    }
}
