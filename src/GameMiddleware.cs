/*
 * Base class for game middlewares that keeps a name string and a board view reference, which is
 * filled from the nearest parent GameBoardView when Unity calls Reset in the editor, and again at
 * Start if it is still null.
 */
using UnityEngine;

public class GameMiddleware : MonoBehaviour
{
    public string gameMiddleLogicName;

    public GameBoardView boardView;

    void Reset()
    {
        boardView = GetComponentInParent<GameBoardView>();
    }

	/// <summary>
	/// Calls Reset directly, so a middleware whose boardView was never set still finds its board at
	/// runtime.
	/// </summary>
	void Start ()
    {
        if (boardView == null)
        {
            Reset();
        }
	}
}
