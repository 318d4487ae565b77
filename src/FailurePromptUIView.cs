/*
 * Adds FailurePromptUIViewLogic at Start and holds an npc object, a prop panel, a prop item, extra
 * prop objects and a price label.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class FailurePromptUIView : View
{
    public GameObject npc;
    public GameObject propPanel;
    public GameObject propItem;
    public GameObject[] propExtra;
    public GameObject priceLabel;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("FailurePromptUIViewLogic");
        gameObject.AddComponent(logicType);
    }
}
