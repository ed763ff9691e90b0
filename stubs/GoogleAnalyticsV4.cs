// Stand-in for the GoogleAnalyticsV4 component: the analytics service can't be had here, so a
// logged screen goes to the player's log.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Debug.Log("analytics screen: " + title);
    }
}
