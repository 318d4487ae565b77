/*
 * Adds MainUIRightPanelViewLogic at Start and exposes four box objects for survey, notice,
 * activity and PVP, plus a UIGrid.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class MainUIRightPanelView : View
{
    public GameObject surveyBox;
    public GameObject noticeBox;
    public GameObject activityBox;
    public GameObject PVPBox; 
    public UIGrid uiGrid;
    
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("MainUIRightPanelViewLogic");
        gameObject.AddComponent(logicType);
    }
}
