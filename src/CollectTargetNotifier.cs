/*
 * Holds an animator prefab and a wait duration, and in Awake adds CollectTargetNotifierLogic from
 * AssetBundleBoot.mainAssembly.
 */
using ABM;
using UnityEngine;

public class CollectTargetNotifier : MonoBehaviour
{
    public GameObject animatorPrefab;

    public float waitDuration;

    void Awake()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("CollectTargetNotifierLogic");
        gameObject.AddComponent(t);
    }
}
