/*
 * Holds only an includeChildren flag, false by default, and has no behaviour of its own.
 */
using UnityEngine;

public class SortingLayerExposed : MonoBehaviour
{
    public bool includeChildren = false;
}
