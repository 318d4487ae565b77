using FullSerializer;
using Zi;

/// <summary>
/// The server notice shown at login when the official server is down for maintenance or halted.
/// </summary>
public class NoticeView
{
    private static NoticeView _instance;
    public static NoticeView Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new NoticeView();
            }
            return _instance;
        }
    }

    public void ShowMaintenanceNotice()
    {
        ActivityActionsCreator.Push("Notice", new fsData("服务器正在维护，请稍后再来。"));
    }

    public void ShowHaltNotice()
    {
        ActivityActionsCreator.Push("Notice", new fsData("服务器已停机。"));
    }
}
