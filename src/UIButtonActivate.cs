using UnityEngine;

/// <summary>
/// Sample script showing how easy it is to implement a standard button that activates a specified game object when clicked.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick ()
	{
		// A missing target turns clicks into no-ops. The state flag picks show or hide.
		if (target != null)
			NGUITools.SetActive(target, state);
	}
}
