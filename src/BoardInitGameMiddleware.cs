/*
 * Game middleware holding the level view, tile and glow widgets, hole prefab and tile names, and
 * at Start adds BoardInitGameMiddlewareLogic from AssetBundleBoot.mainAssembly.
 */
using ABM;
using UnityEngine;

public class BoardInitGameMiddleware : GameMiddleware
{

    public LevelView levelView;

    public UIWidget tile;
    public UIWidget glow;
    public GameObject holePrefab;
    public string defaultTileName;
    public string[] tileNames;

    private void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("BoardInitGameMiddlewareLogic");
        gameObject.AddComponent(logicType);
    }
}
