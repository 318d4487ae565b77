/*
 * Holds the board size, slot layout, prefabs and lists of game and visual middlewares, and at
 * Start adds GameBoardViewLogic from AssetBundleBoot.mainAssembly. The middleware arrays are
 * filled in the editor by the Sync Middlewares command, which also points each middleware back at
 * this board. The defaults give a 9 by 9 grid of 78 by 78 slots.
 */
using ABM;
using Zi;
using UnityEngine;


public class GameBoardView : View
{
    public LevelView levelView;

    public int logsLimit = 80;

	public int rows = 9;
	public int columns = 9;

    public int cameraExtraWide = 2;

    public Vector3 slotSize = new Vector3(78f, 78f, 0);

    public GameObject selectBox;
    public GameObject slotPrefab;
    public GameObject slotNumPrefab;

    public GameMiddleware[] gameMiddlewares;
    public VisualMiddleware[] visualMiddlewares;

    public SwapHintAnimator swapHint;

    public BoardWater boardWater;

    public bool camerawide;

    private void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("GameBoardViewLogic");
        gameObject.AddComponent(logicType);
    }

    /// <summary>
    /// Run from the component's context menu after middleware children change;
    /// GetComponentsInChildren with no argument includes this object but skips inactive ones, so
    /// middlewares on disabled children are left out.
    /// </summary>
    [ContextMenu("Sync Middlewares")]
    void SyncMiddlewares()
    {
        gameMiddlewares = GetComponentsInChildren<GameMiddleware>();
        visualMiddlewares = GetComponentsInChildren<VisualMiddleware>();

        // Overwrites each boardView, including one found earlier by GameMiddleware.Reset, so every
        // listed middleware points at this board.
        foreach (var m in gameMiddlewares)
        {
            m.boardView = this;
        }

        foreach (var m in visualMiddlewares)
        {
            m.boardView = this;
        }
    }
}
