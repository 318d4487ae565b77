/*
 * Base component for the board visuals: it keeps a logic name and fills boardView from its parents
 * when that field is unset.
 */
using UnityEngine;

public class VisualMiddleware : MonoBehaviour
{
    public string visualMiddleLogicName;

    public GameBoardView boardView;

    void Reset()
    {
        boardView = GetComponentInParent<GameBoardView>();
    }

    void Start()
    {
        if (boardView == null)
        {
            Reset();
        }
    }    
}
