// Stands in for NGUI, the UI toolkit the views draw with: widgets, panel, button, popup list, tweens, EventDelegate, NGUITools, Localization.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a panel and a widget share: the alpha that TweenAlpha drives.
/// </summary>
public class UIRect : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIWidget : UIRect
{
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UIPanel : UIRect
{
}

public class UIGrid : MonoBehaviour
{
}

public class UIInput : MonoBehaviour
{
}

public class TweenRotation : MonoBehaviour
{
}

/// <summary>
/// A click arrives as the "OnClick" message (SendMessage); an enabled button then runs onClick with
/// current set to itself.
/// </summary>
public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (!enabled)
        {
            return;
        }
        UIButton previous = current;
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = previous;
        }
    }
}

/// <summary>
/// Setting value to a different one runs onChange with current set to this list.
/// </summary>
public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mSelected;

    public string value
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value)
            {
                return;
            }
            mSelected = value;
            if (value == null)
            {
                return;
            }
            UIPopupList previous = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = previous;
            }
        }
    }

    public void Clear()
    {
        items.Clear();
    }
}

/// <summary>
/// Fades the alpha of the UIPanel or widget on its object from "from" to "to" (PlayForward) or back
/// (PlayReverse) over duration seconds of game time, going on from where it stands.
/// </summary>
public class TweenAlpha : MonoBehaviour
{
    public float from = 1f;
    public float to = 1f;
    public float duration = 1f;
    float factor;
    int direction;

    public void PlayForward()
    {
        direction = 1;
        Sample();
    }

    public void PlayReverse()
    {
        direction = -1;
        Sample();
    }

    void Update()
    {
        if (direction == 0)
        {
            return;
        }
        factor = duration > 0f ? Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f) : (direction > 0 ? 1f : 0f);
        Sample();
        if (factor == (direction > 0 ? 1f : 0f))
        {
            direction = 0;
        }
    }

    void Sample()
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null)
        {
            rect.alpha = from + (to - from) * factor;
        }
    }
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    /// <summary>
    /// Adds the callback unless the list already has it.
    /// </summary>
    public static void Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate del in list)
        {
            if (del != null && del.mCallback == callback)
            {
                return;
            }
        }
        list.Add(new EventDelegate(callback));
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate del = list[i];
            if (del != null && del.mCallback != null)
            {
                del.mCallback();
            }
        }
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }
}

/// <summary>
/// The languages are the columns after the first of the first line of the "Localization" table in
/// Resources (a CSV text: "KEY,English,中文..."). The chosen one is kept in PlayerPrefs "Language".
/// </summary>
public static class Localization
{
    static string[] mLanguages;
    static bool mLoaded;
    static string mLanguage;

    public static string[] knownLanguages
    {
        get
        {
            if (!mLoaded)
            {
                mLoaded = true;
                TextAsset table = Resources.Load<TextAsset>("Localization");
                if (table != null)
                {
                    string header = table.text.Split('\n')[0].TrimEnd('\r');
                    string[] columns = header.Split(',');
                    mLanguages = new string[Math.Max(0, columns.Length - 1)];
                    for (int i = 1; i < columns.Length; i++)
                    {
                        mLanguages[i - 1] = columns[i].Trim().Trim('"');
                    }
                }
            }
            return mLanguages;
        }
    }

    /// <summary>
    /// The saved language if the table knows it, else the table's first one ("English" without a
    /// table).
    /// </summary>
    public static string language
    {
        get
        {
            if (mLanguage == null)
            {
                string[] known = knownLanguages;
                string saved = PlayerPrefs.GetString("Language");
                mLanguage = known == null || known.Length == 0 ? (saved != "" ? saved : "English")
                    : Array.IndexOf(known, saved) >= 0 ? saved : known[0];
            }
            return mLanguage;
        }
        set
        {
            if (mLanguage != value)
            {
                mLanguage = value;
                PlayerPrefs.SetString("Language", value);
            }
        }
    }

    internal static void Forget()
    {
        mLanguages = null;
        mLoaded = false;
        mLanguage = null;
    }
}
