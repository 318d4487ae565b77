/*
 * Carries effect prefabs, timings, curves, scales, sounds and rotations for the collect-target
 * animation, and attaches BaseCollectTargetAnimatorLogic from AssetBundleBoot.mainAssembly.
 */
using ABM;
using UnityEngine;

public class BaseCollectTargetAnimator : Zi.View
{
    public GameObject poseEffectPrefab;
    public GameObject followEffectPrefab;
    public GameObject endEffectPrefab;

    public float zoomInDuration = 0.3f;
    public float poseDuration = 0.6f;
    public float flyDuration = 0.6f;

    public bool effectFollow = true;

    /// <summary>
    /// zoomInTo enlarges x and y to 1.5 and zoomOutTo shrinks them to 0.2; both leave z at 1.
    /// </summary>
    public Vector3 zoomInTo = new Vector3(1.5f, 1.5f, 1f);
    public Vector3 zoomOutTo = new Vector3(0.2f, 0.2f, 1f);

    public AnimationCurve zoomInCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public AnimationCurve flyCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
    public AnimationCurve flyScaleCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);

    public AudioClip collectStartFly;
    public AudioClip collectEndFly;

    public float rotateDuration;
    public float flyEndWait;

    public Vector3 rotation;
    public Vector3 flyRotation;
    public TweenRotation childTweenRotation;

    /// <summary>
    /// Uses Awake rather than Start, so the logic component is added as soon as the object is
    /// instantiated, before any Start call on it.
    /// </summary>
    void Awake()
    {
        var t = AssetBundleBoot.mainAssembly.GetType("BaseCollectTargetAnimatorLogic");
        gameObject.AddComponent(t);
    }
}
