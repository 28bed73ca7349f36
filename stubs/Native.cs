// Stand-in for the game's Android native plug-in (toasts, ads for a page, the Google+ bar, more
// games, the promo-code dialog, shares to an app) and for WebViewTest, the more-games web view.
// It answers at once as the native side does, with UnitySendMessage to the GameConfigs2015 object.
using UnityEngine;

public static class NativePlugin
{
	static void Send(string method, string value = "") => GameObject.Find("GameConfigs2015").SendMessage(method, value);

	public static void showToast(string text) => Debug.Log("toast: " + text);

	public static void runActions(string page)
	{
		Debug.Log("ads for page " + page);
		Send(page == "menu" ? "onMenuPageAdEvent" : page == "levelcomplete" ? "onLevelCompletePageAdEvent"
			: page == "levelfail" ? "onLevelFailPageAdEvent" : page == "ingame" ? "onIngamePageEvent" : "onOthersPageAdEvent");
	}

	public static void hideGplusBar() => Debug.Log("google+ bar hidden");

	public static void showMoreGames() => Debug.Log("more games opened");

	// The promo server refuses every code.
	public static void showPromoCodeDialog() => Send("onPromoCode", "no");

	public static void shareToApp(string app, string text) => Debug.Log("share to " + app + ": " + text);
}

public static class WebViewTest
{
	// No web view is shown here.
	public static bool ismoreGamesShowing = false;
}
