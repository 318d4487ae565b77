/*
 * Adds DevToolsViewLogic at Start and gives it a WeChatShares reference plus labels named for FPS,
 * connection and WeChat.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class DevToolsView : View
{
    public WeChatShares weChatShares; 
    public UILabel label_FPS;
    public UILabel label_connect;
    public UILabel weChatInit;
    public UILabel weChatMoment;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("DevToolsViewLogic");
        gameObject.AddComponent(logicType);
    }
}
