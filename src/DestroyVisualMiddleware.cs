/*
 * Carries the target, fruit, snail and monkey area transforms used by destroy effects, and on
 * Start adds the DestroyVisualMiddlewareLogic type found in AssetBundleBoot.mainAssembly.
 */
using UnityEngine;
using ABM;

public class DestroyVisualMiddleware : VisualMiddleware
{
    public Transform[] targetAreas;//目标区域，超哥阿拉丁之类
    public Transform[] fruitCollectAreas;//收水果的,爆炸树那一类的
    public Transform snailCollectArea;//蜗牛的年轮，區分一下
    public Transform monkeyTargetArea;//泡泡猴三个年轮,区分一下

    void Start()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("DestroyVisualMiddlewareLogic");
        this.gameObject.AddComponent(t);
    }    
}
