using System;
using UnityEngine;

// Types that the views only hold as fields. The game assembly gives them their behaviour.

public class MailConfig
{
}

public class FriendConfig
{
}

public class RankItemConfig
{
}

public class ActDataStore
{
}

public class Activity
{
}

public class Level
{
}

public class UIPanelView : MonoBehaviour
{
}

public class DefaultButton : MonoBehaviour
{
}

public class SwapHintAnimator : MonoBehaviour
{
}

public class WeChatShares : MonoBehaviour
{
}

public class BackdropView : MonoBehaviour
{
    public float alpha = 1f;
}

public class FitWidthToScreenAspect : MonoBehaviour
{
    public float fitScreenAspect = 16f / 9f;
    public float delta = 0.01f;
}

[Serializable]
public class PlugPrototype
{
    public int id;
}

[Serializable]
public class Target
{
    public int id;
}
