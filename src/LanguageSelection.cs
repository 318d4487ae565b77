/*
 * Fills the attached popup list with Localization's known languages and selects the current one.
 * Each later pick from the list is written back to Localization.language.
 */
using UnityEngine;

/// <summary>
/// Language selection screen should be able to work with or without NGUI.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Awake () { mList = GetComponent<UIPopupList>(); Refresh(); }

	void Start ()
	{
		EventDelegate.Add(mList.onChange, delegate()
		{
			Localization.language = UIPopupList.current.value;
		});
	}

	/// <summary>
	/// Called from Awake before Start registers the change handler. Does nothing if the list or the
	/// language array is missing.
	/// </summary>
	public void Refresh ()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			mList.value = Localization.language;
		}
	}
}
