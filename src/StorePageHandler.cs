/*
 * Drives the store page with the same entry animation and touch gating as the settings page: touch
 * is off from activation until the last element's tween completes. Presses over the three purchase
 * buttons, MoreGamesButton and HomeButton play their feedback. On release, the purchase buttons
 * only play the click sound, MoreGamesButton goes to ClickEventHandler, and HomeButton returns to
 * the menu page. Store_RS starts the purchases themselves, reacting to presses on the same
 * collider names.
 */
using UnityEngine;

public class StorePageHandler : MonoBehaviour {
	
	
	public GameObject[] AllElements;
	private bool mb_EnableTouch;
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable()
	{
		
			EntryAnimation();
		
	}
	
	
	
	void Update () {
		if(!mb_EnableTouch)
			return;
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 worldPos =  Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D collid  = Physics2D.OverlapPoint(worldPos);
			if(!collid)
				return ;
			if(collid.name == "UnlockAllBuy" || collid.name == "UnlockLevelBuy" || collid.name == "NoAdsBuy" || collid.name == "MoreGamesButton" || collid.name == "HomeButton") // Single Tap on Buttons Animation
			{
				if(collid.gameObject.GetComponent<ButtonTouchAnimation>())
					collid.gameObject.GetComponent<ButtonTouchAnimation>().OnButtonAnimation();
				
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			Vector3 worldPos =  Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D collid  = Physics2D.OverlapPoint(worldPos);
			if(!collid)
				return ;
			if(collid.name == "UnlockAllBuy")
			{
				SoundManager.Instance.OnButtonClickPlaySound();

			}
			else if(collid.name == "UnlockLevelBuy")
			{
				 SoundManager.Instance.OnButtonClickPlaySound();

			}
			else if(collid.name == "NoAdsBuy")
			{
				 SoundManager.Instance.OnButtonClickPlaySound();

			}
			else if(collid.name == "MoreGamesButton")
			{
				ClickEventHandler.Instance.clickEventForButtons(collid.name);
			}
			else if(collid.name == "HomeButton")
			{
				SoundManager.Instance.OnButtonClickPlaySound();
				mb_EnableTouch = false;
				// Clearing touch first stops further taps before EnablePage deactivates this page.
				MenuSceneManager.mInstance.EnablePage(eSELECTEDPAGE.Menu);
			}
		}
	}
	
	void EntryAnimation()
	{
		mb_EnableTouch = false;
		float delayAmount = 0;
		int count = 0;
		foreach(GameObject obj in AllElements)
		{
			if(!obj)
				continue;
			if(count == 0)
			{
				// The first element drops from 2 units above. The others scale up from zero, 0.15
				// s apart.
				iTween.MoveFrom(obj,iTween.Hash("y",obj.transform.position.y + 2,"time",0.25f,"delay",delayAmount,"easetype",iTween.EaseType.easeOutBack));
			}
			else if(count == AllElements.Length - 1)
			{
				// With six elements the last one starts at 0.75 s, and touch returns at 1.0 s.
				iTween.ScaleFrom(obj,iTween.Hash("y",0,"x",0f,"time",0.25f,"delay",delayAmount,"easetype",iTween.EaseType.easeOutBack,"oncomplete","enableTouchOnAnimationComplete","oncompletetarget",gameObject));
				
			}
			else
			{
				iTween.ScaleFrom(obj,iTween.Hash("y",0f,"x",0f,"time",0.25f,"delay",delayAmount,"easetype",iTween.EaseType.easeOutBack));
			}
			count ++;
			delayAmount += 0.15f;
		}
		
	}
	void OnDisable()
	{
		mb_EnableTouch = false;
	}
	public void enableTouchOnAnimationComplete()
	{
		mb_EnableTouch = true;
	}
}
