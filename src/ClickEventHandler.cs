/*
 * Runs the action of a button shared by several screens, chosen by its name. Scene changes go
 * through LoadingScene, with the target kept in GlobalVariables.g_sSelectedSceneName; the other
 * buttons go to the native or social plug-ins. The click sound plays first for every name, even
 * one that no case matches. Instance is set in Awake, so callers must run after this object's
 * Awake.
 */
using UnityEngine;

/// <summary>
/// Carries out the buttons that several screens share, by their names in GlobalVariables.
/// </summary>
public class ClickEventHandler : MonoBehaviour 
{
	public static ClickEventHandler Instance;

	void Awake()
	{
		Instance=this;
	}

	public void clickEventForButtons(string buttonName)
	{
		SoundManager.Instance.OnButtonClickPlaySound();
		switch(buttonName)
		{
		case GlobalVariables.RetryButton:
			loadThroughLoadingScene("Level"+GlobalVariables.g_iSelectedLEvel);
			break;
		case GlobalVariables.NextLevel:
			// The level number rises before loading, so Level3 leads to Level4, and the new number
			// stays for later retries.
			GlobalVariables.g_iSelectedLEvel++;
			loadThroughLoadingScene("Level"+GlobalVariables.g_iSelectedLEvel);
			break;
		case GlobalVariables.LvlSelButton:
			loadThroughLoadingScene("LevelSelectionScene");
			break;
		case GlobalVariables.HomeButton:
			loadThroughLoadingScene("MenuScene");
			break;
		case GlobalVariables.MoreGamesButton:
			NativePlugin.showMoreGames();
			break;
		case "PromoCodeButton":
			NativePlugin.showPromoCodeDialog();
			break;
		case GlobalVariables.FBShareButton:
			GameConfigs2015.shareNew();
			break;
		case GlobalVariables.TwitterButton:
			GameConfigs2015.twitterShare();
			break;
		case GlobalVariables.WhatsAppButton:
			NativePlugin.shareToApp("com.whatsapp",shareText());
			break;
		case GlobalVariables.MessangerButton:
			NativePlugin.shareToApp("com.facebook.orca",shareText());
			break;
		}
	}

	string shareText()
	{
		return "I am playing https://play.google.com/store/apps/details?id=" + GameConfigs2015.gamePackageID;
	}

	void loadThroughLoadingScene(string sceneName)
	{
		GlobalVariables.g_sSelectedSceneName=sceneName;
		Application.LoadLevel("LoadingScene");
	}
}
