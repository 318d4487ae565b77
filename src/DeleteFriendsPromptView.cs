/*
 * Carries no fields; its only job is adding DeleteFriendsPromptViewLogic from the boot assembly
 * when Start runs.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class DeleteFriendsPromptView : View
{

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("DeleteFriendsPromptViewLogic");
        gameObject.AddComponent(logicType);
    }
}
