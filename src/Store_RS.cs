/*
 * Connects the store buttons to Google Play in-app billing through the Prime31 GoogleIAB plugin
 * and keeps the unlocks in PlayerPrefs. Start hides the buttons for items already owned,
 * initialises billing, subscribes to the purchase and inventory events, and queries the three
 * products. A press on a purchase button starts the matching purchase unless the more-games view
 * is showing. A successful purchase or inventory result writes the unlock values and hides
 * buttons, and a failed purchase queries the inventory again.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class Store_RS : MonoBehaviour {

	public GameObject Btn_Buy_NoAds;
	public GameObject Btn_Buy_UnLckAllLevels;
	public GameObject Btn_Buy_UnLckLvlnTrucks;
	
	void Start ()
	{
		
		// Hides buttons from saved state before billing answers, so owned items are not offered
		// while the query runs.
		checkLocks();
		
		//initialize the store
		string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		GoogleIAB.init( key );
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		
		//query Inventory
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		
		var skus = new string[]
		{
			"com.integer.policecardrive3d.noads",
			"com.integer.policecardrive3d.unlockalllevels",
			"com.integer.policecardrive3d.unlockallcarsandlevels"
		};
		// Results arrive later through queryInventorySucceededEvent or queryInventoryFailedEvent.
		GoogleIAB.queryInventory( skus );
		checkLocks();
	}
	

	void Update ()
	{
		if (Input.GetMouseButtonDown (0))
		{
			// Presses are ignored while the more-games web view is up, so taps on it don't reach
			// the store buttons.
			if (!WebViewTest.ismoreGamesShowing) {
				MovementControl (Input.mousePosition);
			}
		}
	}

	void MovementControl(Vector2 position)
	{
		
		Vector3 screenPos =  Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Collider2D collid  = Physics2D.OverlapPoint((Vector2)screenPos);
		if(!collid)
			return ;

		if(collid.name == "UnlockAllBuy")
		{
			 SoundManager.Instance.OnButtonClickPlaySound();
			// The purchase is asynchronous. The outcome arrives through purchaseSucceededEvent or
			// purchaseFailedEvent.
			GoogleIAB.purchaseProduct( "com.integer.policecardrive3d.unlockallcarsandlevels", "payload that gets stored and returned" );
		}
		else if(collid.name == "UnlockLevelBuy")
		{
			 SoundManager.Instance.OnButtonClickPlaySound();
			GoogleIAB.purchaseProduct( "com.integer.policecardrive3d.unlockalllevels", "payload that gets stored and returned" );
		}
		else if(collid.name == "NoAdsBuy")
		{
			print("Noads Button");
			SoundManager.Instance.OnButtonClickPlaySound();
			GoogleIAB.purchaseProduct( "com.integer.policecardrive3d.noads", "payload that gets stored and returned" );
		}

		
		
	} 
	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
		if(purchase.productId == "com.integer.policecardrive3d.noads")
		{
			// Both keys are set to the string "true", but checkLocks reads only gameEnum.NoAds.
			PlayerPrefs.SetString(gameEnum.NoAds,"true");
			PlayerPrefs.SetString(GameConfigs2015.NoAdsDone,"true");
			Btn_Buy_NoAds.gameObject.SetActive(false);

        }
		if(purchase.productId == "com.integer.policecardrive3d.unlockalllevels")
		{
			// An unlock is recorded by storing the total count, which checkLocks compares with >=.
			PlayerPrefs.SetInt(GlobalVariables.g_SLevelsEnabled,GlobalVariables.g_iTotalLevelInGame);
			Btn_Buy_UnLckAllLevels.gameObject.SetActive(false);

        }
		// The combined product writes both counts, so checkLocks hides both unlock buttons
		// afterwards.
		if(purchase.productId == "com.integer.policecardrive3d.unlockallcarsandlevels")
		{
			PlayerPrefs.SetInt(GlobalVariables.g_sEnabledCarCount,GlobalVariables.g_iTotalCarsInGame);
			PlayerPrefs.SetInt(GlobalVariables.g_SLevelsEnabled,GlobalVariables.g_iTotalLevelInGame);
			Btn_Buy_UnLckLvlnTrucks.gameObject.SetActive(false);

        }
		checkLocks();
    }

	/// <summary>
	/// A failed purchase queries the inventory again, so an item the account already owns is still
	/// applied through queryInventorySucceededEvent.
	/// </summary>
	private void purchaseFailedEvent( string error, int errorCode )
	{
		
		var skus = new string[]
		{
			"com.integer.policecardrive3d.noads",
			"com.integer.policecardrive3d.unlockalllevels",
			"com.integer.policecardrive3d.unlockallcarsandlevels"
		};
               
		GoogleIAB.queryInventory( skus );
	}
	
	
	/// <summary>
	/// A failed query leaves state unchanged, and the buttons stay as checkLocks last set them.
	/// </summary>
	private void queryInventoryFailedEvent( string error )
	{
	}
	
	
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log(string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ));
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		// Each owned product is applied the same way as a fresh purchase, matched by product id
		// only, so earlier unlocks are written again on every Start.
		foreach (GooglePurchase purchase in purchases) {
			if(purchase.productId == "com.integer.policecardrive3d.noads")
			{
				PlayerPrefs.SetString(gameEnum.NoAds,"true");
				PlayerPrefs.SetString(GameConfigs2015.NoAdsDone,"true");
			}
			if(purchase.productId == "com.integer.policecardrive3d.unlockalllevels")
			{
				PlayerPrefs.SetInt(GlobalVariables.g_SLevelsEnabled,GlobalVariables.g_iTotalLevelInGame);
				Btn_Buy_UnLckAllLevels.gameObject.SetActive(false);
				
			}
			if(purchase.productId == "com.integer.policecardrive3d.unlockallcarsandlevels")
			{
				PlayerPrefs.SetInt(GlobalVariables.g_sEnabledCarCount,GlobalVariables.g_iTotalCarsInGame);
				PlayerPrefs.SetInt(GlobalVariables.g_SLevelsEnabled,GlobalVariables.g_iTotalLevelInGame);
				Btn_Buy_UnLckLvlnTrucks.gameObject.SetActive(false);
				
			}
		} 
		
		checkLocks();
	}

	/// <summary>
	/// Works only from stored values and only ever hides buttons; it never shows one again.
	/// </summary>
	void checkLocks()
	{
		print ("test.........."+PlayerPrefs.GetInt(GlobalVariables.g_SLevelsEnabled));
		print ("test2........."+GlobalVariables.g_iTotalLevelInGame);
		
		if(PlayerPrefs.GetString(gameEnum.NoAds) == "true")
		{
			Btn_Buy_NoAds.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetInt(GlobalVariables.g_SLevelsEnabled) >= GlobalVariables.g_iTotalLevelInGame)
		{
			Btn_Buy_UnLckAllLevels.gameObject.SetActive(false);
		}
		// With cars at 10 of 10 and levels at 20 of 20, both unlock buttons are hidden. With fewer
		// cars than the total, only the levels button is hidden, and only by the check above.
		if(PlayerPrefs.GetInt(GlobalVariables.g_sEnabledCarCount) >= GlobalVariables.g_iTotalCarsInGame && PlayerPrefs.GetInt(GlobalVariables.g_SLevelsEnabled) >= GlobalVariables.g_iTotalLevelInGame)
		{
			Btn_Buy_UnLckAllLevels.gameObject.SetActive(false);
			Btn_Buy_UnLckLvlnTrucks.gameObject.SetActive(false);
			
		}
	}

}
