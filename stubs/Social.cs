// Stand-ins for Prime31's social plug-ins (FacebookAndroid, TwitterAndroid) and the analytics plug-in
// (Analytics.gua): each prints one line with what would be shared or sent.
using System.Collections.Generic;
using System.Linq;

public static class FacebookAndroid
{
	public static void showFacebookShareDialog(Dictionary<string, object> parameters) =>
		UnityEngine.Debug.Log("facebook share: " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
}

public static class TwitterAndroid
{
	public static void postStatusUpdate(string status) => UnityEngine.Debug.Log("twitter status: " + status);
}

public class Analytics
{
	public static Analytics gua { get; } = new Analytics();
	public void sendEventHit(string category, string action, string label) =>
		UnityEngine.Debug.Log("analytics event: " + category + " " + action + " " + label);
}
