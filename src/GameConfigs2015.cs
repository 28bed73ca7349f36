/*
 * Holds the game's session-wide settings and connects the game with a native plug-in. Page names
 * and toasts go out through NativePlugin, while the public methods that take a single string
 * receive results such as rating, promo code, email and referrer replies. Start seeds PlayerPrefs
 * defaults. Awake sets Instance, which shareNew and the other helpers read, so they need Awake to
 * have run. Email and referrer uploads run as coroutines. The referrer path keeps the
 * processingRef flag and the "sentref" PlayerPrefs key across calls, so a referrer whose upload
 * failed can be sent again later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Lives for the whole session: Awake stores it in Instance and keeps it across scene loads, so
/// other code can reach it through GameConfigs2015.Instance.
/// </summary>
public class GameConfigs2015 : MonoBehaviour
{

	/// <summary>
	/// Set by myreferrer to the referrer it is about to upload, and not cleared afterwards.
	/// </summary>
	public static string lastReferrer = string.Empty;
	public static bool isAIActivated = false;
	public static GameConfigs2015 Instance;
	
	/// <summary>
	/// True while a referrerstore request is outstanding.
	/// </summary>
	private bool processingRef;

	/// <summary>
	/// Used as a PlayerPrefs key name. Start writes "false" under it when the key is absent.
	/// </summary>
	public static string NoAdsDone = "NoAdsDone";
	public static bool needAdFreeButton = true;
	public bool testingBuild = false;
	public static string gamePackageID = "com.example.carparking";
	public string gameName = "Car Parking";
	public string shareIconLink = "http://share.example/game/icon.png";
	public string caption = "Park the car";
	public string description = "Follow the arrow and park your car in the space.";
	public string gameXML_ID = "1";

	// The pages that the native plug-in shows ads for.
	public static string MENU_page = "menu";
	public static string INGAME_page = "ingame";
	public static string LEVELFAIL_page = "levelfail";
	public static string LEVELCOMPLETE_page = "levelcomplete";

	public void jarToast(string message)
	{
		NativePlugin.showToast(message);
	}

	public void hideGplusBar()
	{
		NativePlugin.hideGplusBar();
	}

	public void runActions(string page)
	{
		NativePlugin.runActions(page);
	}
	
	void Start()
	{
		// Each default is written only when its key is absent, so saved progress survives
		// restarts. A new player starts with 10 coins, 3 keys and one mission unlocked.
		if(!PlayerPrefs.HasKey(GameConfigs2015.NoAdsDone))
		{
			PlayerPrefs.SetString(GameConfigs2015.NoAdsDone,"false");
		}
		if(!PlayerPrefs.HasKey(gameEnum.Distance))
		{
			PlayerPrefs.SetInt(gameEnum.Distance,0);
		}
		if(!PlayerPrefs.HasKey(gameEnum.Coins))
		{
		PlayerPrefs.SetInt(gameEnum.Coins,10);
		}
		if(!PlayerPrefs.HasKey(gameEnum.Keys))
		{
		PlayerPrefs.SetInt(gameEnum.Keys,3);
		}
		if(!PlayerPrefs.HasKey(gameEnum.missionsUnlocked))
		{
		PlayerPrefs.SetInt(gameEnum.missionsUnlocked,1);
		}
	}
	
	void Awake()
	{
		// If a second instance runs Awake, it replaces this one in Instance.
		Instance = this;
		DontDestroyOnLoad(gameObject);
		
	}

	public void  OnRateClicked( string clicked)
	{
		// Any value other than exactly "yes" counts as a cancel and leaves the "rated" key
		// untouched.
		if (string.Equals (clicked, "yes")) {
			Debug.Log ("applog rate cliced yes" + clicked);
			PlayerPrefs.SetString ("rated", "true");
		} else {
			Debug.Log ("applog rate cancled" + clicked);
		}
	}

	public static void shareNew()
	{
		string link = "http://share.example/game/fb/";
		
		// The share fields come from the instance, so Instance must already be set by Awake.
		var parameters = new Dictionary<string, object>();
			parameters["link"] = link;
			parameters["name"] = "Playing " + GameConfigs2015.Instance.gameName;
			parameters["picture"] = GameConfigs2015.Instance.shareIconLink;
			parameters["caption"] = GameConfigs2015.Instance.caption;
			parameters["description"] = GameConfigs2015.Instance.description;

		   FacebookAndroid.showFacebookShareDialog( parameters );
			Analytics.gua.sendEventHit( "shareFacebook", "SharePublishEvent", null);
	}

	public static void twitterShare()
	{
		TwitterAndroid.postStatusUpdate( "I am playing https://play.google.com/store/apps/details?id=" + GameConfigs2015.gamePackageID ); 
	}

	public void fbdone()
	{
		
	}

	public void myreferrer(string myref)
	{
		// The flag is cleared when referrerstore gets a response, or at once when there is nothing
		// to send, so calls made while a request is in flight are dropped.
		if (processingRef)
		{
			Debug.Log("Applog processingRef already.. pls w8");
			return;
		}
		
		processingRef = true;
		
		// The "sentref" key holds "yes" once the server has accepted a referrer, or the referrer
		// itself while it is unconfirmed. A new value longer than two characters is stored and
		// sent. Otherwise a stored value longer than three characters is resent, for example a
		// saved "ab12" after a failed upload. Once "sentref" is "yes", nothing is sent again.
		if (PlayerPrefs.GetString("sentref","no") != "yes" && myref.Length > 2)
		{
			print ("applog unity got referrer GC2015 =" + myref);
			lastReferrer = myref;
			PlayerPrefs.SetString ("sentref", myref);
			StartCoroutine (referrerstore (myref));
		}
		else if (PlayerPrefs.GetString("sentref","no") != "yes" && PlayerPrefs.GetString("sentref").Length > 3)
		{
			print ("applog referrer GC2015 failed last time trying now..=" + PlayerPrefs.GetString("sentref"));
			StartCoroutine (referrerstore (PlayerPrefs.GetString("sentref")));
		}
		else
		{
			// No request was started, so the flag is released at once.
			processingRef = false;
		}
	}

	public void onPromoCode(string dataa)
	{
		Debug.Log("Applog onPromoCode got in GC2015=" + dataa);
		// Writing the totals (5 cars, 15 levels) into the enabled counts unlocks every car and
		// level.
		if(dataa == "yes")
		{
			GameConfigs2015.Instance.jarToast("Successfully Added PromoCode..!");
			PlayerPrefs.SetInt(GlobalVariables.g_sEnabledCarCount, GlobalVariables.g_iTotalCarsInGame);
			PlayerPrefs.SetInt(GlobalVariables.g_SLevelsEnabled, GlobalVariables.g_iTotalLevelInGame);
		}
		else
		{
		  GameConfigs2015.Instance.jarToast("Promo Code Invalid..!");
		}
	}

	public void OnEmail (string email) {
		if (email != "no") {
			print ("applog got email and sending =" + email);
			StartCoroutine (storeEmail (email));
		} else {
			print ("applog user email not giving..");
		}
	}

	IEnumerator storeEmail(string email)
	{
		// An address containing ".xml" is cut at its first dot, so "player.xml" becomes "player".
		if(email.Contains(".xml"))
		{
			email = email.Split('.')[0];
		}
		WWW www = new WWW("http://games.example/apps/store_emailid.php?emailid=" + WWW.EscapeURL(email) + "&gameno=" + GameConfigs2015.Instance.gameXML_ID);
		Debug.Log("play count incrementor" + email);
		yield return www;
		if(www.error == null)
		{
			print ("applog stored email to server..");
		}
	}

	IEnumerator referrerstore(string referrer)
	{
		Debug.Log("Came into referer store");
		string url;
		// A referrer such as "src_kind" is split at its underscores: "src" goes to download_from
		// and "kind" to d_type. Any text after a second underscore is dropped.
		if(referrer.Contains("_"))
		{
		    url = "http://referrer.example/gamedownload/download.php?download_from=" + WWW.EscapeURL(referrer.Split('_')[0]) + "&download_to=" + GameConfigs2015.gamePackageID + "&d_type=" + WWW.EscapeURL(referrer.Split('_')[1]);
		}
		else
		{
		    url = "http://referrer.example/gamedownload/download.php?download_from=" + WWW.EscapeURL(referrer) + "&download_to=" + GameConfigs2015.gamePackageID;
		}
		WWW www = new WWW(url);
		Debug.Log("install referrer sending to server=" + referrer);
		yield return www;
		// The flag is cleared before the result is checked, so a failed upload also frees
		// myreferrer for a later retry.
		processingRef = false;
		if(www.error == null)
		{
			print ("applog stored referrer to server..");
			// Only success marks the referrer as sent. On error the stored referrer stays in place
			// for the retry branch in myreferrer.
			PlayerPrefs.SetString("sentref","yes");
		}
		else
		{
			print ("applog Error at referrer to server.." + www.error);
		}
	}

	public void onMenuPageAdEvent()
	{
		Debug.Log ("applog onMenuPageAdEvent GC2015");
		// The menu, level complete, level fail and other-page handlers all show the ad-free button
		// only while needAdFreeButton is true. The in-game handler does nothing.
		if (GameConfigs2015.needAdFreeButton) {
						Debug.Log ("Applog adFreeButtonFindAndSetAvtive GC2015 = " + GameConfigs2015.needAdFreeButton);
						adFreeButtonFindAndSetAvtive(true);
				} else {
			   Debug.Log ("Applog needAdFreeButton GC2015 = " + GameConfigs2015.needAdFreeButton);
				}
	}

	public void onLevelCompletePageAdEvent()
	{
		Debug.Log ("applog onLevelCompletePageAdEvent GC2015");
		if (GameConfigs2015.needAdFreeButton) {
			Debug.Log ("Applog adFreeButtonFindAndSetAvtive GC2015 = " + GameConfigs2015.needAdFreeButton);
			adFreeButtonFindAndSetAvtive(true);
		} else {
			Debug.Log ("Applog needAdFreeButton GC2015 = " + GameConfigs2015.needAdFreeButton);
		}
	}

	public void onLevelFailPageAdEvent()
	{
		Debug.Log ("applog onLevelFailPageAdEvent GC2015");
		if (GameConfigs2015.needAdFreeButton) {
			Debug.Log ("Applog adFreeButtonFindAndSetAvtive GC2015 = " + GameConfigs2015.needAdFreeButton);
			adFreeButtonFindAndSetAvtive(true);
		} else {
			Debug.Log ("Applog needAdFreeButton GC2015 = " + GameConfigs2015.needAdFreeButton);
		}
	}

	public void onIngamePageEvent()
	{

	}

	public void onOthersPageAdEvent()
	{
		Debug.Log ("Applog onOthersPageAdEvent");
		if (GameConfigs2015.needAdFreeButton) {
			Debug.Log ("Applog adFreeButtonFindAndSetAvtive GC2015 = " + GameConfigs2015.needAdFreeButton);
			adFreeButtonFindAndSetAvtive(true);
		} else {
			Debug.Log ("Applog needAdFreeButton GC2015 = " + GameConfigs2015.needAdFreeButton);
		}
	}

	public void OnNoAdsMessageOkay(string message)
	{
		Debug.Log("Applog OnNoAdsMessageOkay");
	}
	

	void OnLevelWasLoaded(int level)
	{
		// Each scene load hides the button until a page ad event shows it again.
		adFreeButtonFindAndSetAvtive (false);
		GameConfigs2015.Instance.hideGplusBar ();
	}
	public void onWebViewShow( bool isNormal)
	{
		Debug.Log ("Applog On WebView is Showing NormalMG=" + isNormal);
	}
	public void onWebViewHide()
	{
		Debug.Log ("Applog On WebView Hide");
	}

	GameObject adFreeButton;
	public void adFreeButtonFindAndSetAvtive(bool isActive)
	{
		 // FindObjectOfType does not return inactive objects, so a hidden button is only reachable
		 // through the cached adFreeButton.
		 AdLeftBottom newAdFreeButton = FindObjectOfType<AdLeftBottom> ();
		if(newAdFreeButton)
		{
			Debug.Log("Applog AdsFree button found in scene..");
			adFreeButton = newAdFreeButton.gameObject;
			newAdFreeButton.gameObject.SetActive(isActive);
		}
		// The cached object stays set after it is hidden, so a later call can show it again even
		// though FindObjectOfType no longer finds it.
		if(adFreeButton)
		{
			adFreeButton.SetActive(isActive);
		}
		// Only in testing builds, a toast warns when the scene holds more than one AdLeftBottom.
		if(FindObjectsOfType<AdLeftBottom>() != null && FindObjectsOfType<AdLeftBottom>().Length>1 && GameConfigs2015.Instance.testingBuild)
		{
			GameConfigs2015.Instance.jarToast("Check: More then One Adsfree Button Exist..Only One pls");
		}
	}
}
