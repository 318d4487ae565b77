/*
 * Keeps the horizontal, vertical and cross special-object resources and the two line-clear sounds.
 * On Start it attaches the LineMatchVisualMiddlewareLogic type loaded from
 * AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;

/// <summary>
/// 匹配出line型的动画中间状态
/// </summary>
public class LineMatchVisualMiddleware : VisualMiddleware
{
    public GameObject horizontal;            //横行specialobj,前半部分的资源
    public GameObject vertical;              //直行的specialobj，前半部分的资源
    public GameObject cross;                  //十字的specialobj，前半部分的资源
    public AudioClip lineNormalSound;         //基础的line消除音效
    public AudioClip lineCrossSound;          //十字合成出来的特效音效

    void Start()
    {        
        var t = AssetBundleBoot.mainAssembly.GetType("LineMatchVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
           
    }
}
