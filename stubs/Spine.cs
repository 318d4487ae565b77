// Stands in for Spine's runtime component SkeletonAnimation (held as a field type only).
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
}
