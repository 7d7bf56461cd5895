// Stand-in for the analytics plug-in: each event and screen is printed as "[analytics] ...".
using UnityEngine;

public class GoogleAnalytics
{
    public static GoogleAnalytics Instance = new GoogleAnalytics();

    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("[analytics] event " + category + "/" + action + "/" + label + "/" + value);
    }

    public void LogScreen(string name)
    {
        Debug.Log("[analytics] screen " + name);
    }
}
