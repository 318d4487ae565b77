// Stands in for the TalkingData game analytics SDK (TalkingDataGA).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Logs each call; events keeps the names of the events sent, in order (Host.Reset clears it).
/// </summary>
public static class TalkingDataGA
{
    public static readonly List<string> events = new List<string>();

    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("TalkingDataGA.OnStart " + appId + " " + channelId);
    }

    public static void OnEnd()
    {
        Debug.Log("TalkingDataGA.OnEnd");
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        lock (events)
        {
            events.Add(actionId);
        }
        string values = parameters == null ? "" : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
        Debug.Log("TalkingDataGA.OnEvent " + actionId + " {" + values + "}");
    }
}
