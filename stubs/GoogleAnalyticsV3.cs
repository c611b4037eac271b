// Stand-in for the GoogleAnalyticsV3 plug-in (an outside analytics service, not rebuilt): it
// sends nothing and prints each screen it is asked to log.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen(string title) => Debug.Log("LogScreen " + title);
}
