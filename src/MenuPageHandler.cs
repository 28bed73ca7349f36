/*
 * Runs the main menu page. Each time the page is enabled, the elements in AllElements animate in
 * one after another, and touch is ignored until the tween on the last element finishes and calls
 * enableTouchOnAnimationComplete. Update then turns a mouse press over a named 2D collider into
 * button feedback, and a release into an action. Play loads the loading scene with the level
 * selection scene stored as the destination, while Settings and Store go through
 * MenuSceneManager.EnablePage, which deactivates this page and so clears the touch flag through
 * OnDisable. The skip path destroys running tweens, tweens the elements to their rest state and
 * hands the camera over to touch control.
 */
using UnityEngine;

public class MenuPageHandler :MonoBehaviour {
	

	/// <summary>
	/// Ordered elements: index 0 fades, index 1 and the last entry scale, and the rest slide in
	/// from the left, each starting 0.2 s after the previous one.
	/// </summary>
	public GameObject[] AllElements;
	/// <summary>
	/// Gates Update. It is false during entry animations and while the page is disabled, and only
	/// enableTouchOnAnimationComplete sets it to true.
	/// </summary>
	private bool mb_EnableTouch;

	/// <summary>
	/// Object holding the two camera behaviours that removeLookAtAndAddCameraMovement and
	/// disableCameraMovement switch on and off.
	/// </summary>
	public GameObject _cameraObj;
	// Use this for initialization

	void Awake()
	{
		// Resets the PlayerPrefs flag that EntryAnimation reads and then sets to 1.
		PlayerPrefs.SetInt("ISLoadingPage",0);
	}
	void Start () {
		GameConfigs2015.Instance.runActions(GameConfigs2015.MENU_page);
	}
	

	void OnEnable()
	{
			// Runs on every activation, including the return from Settings or Store through
			// MenuSceneManager, so the entry animation replays each time.
			EntryAnimation();

	}


	// Update is called once per frame
	void Update () {
		if(!mb_EnableTouch)
			return ;
		// A press only starts visual feedback. The action is decided on release by whatever
		// collider lies under the release point.
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 worldPos =  Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D collid  = Physics2D.OverlapPoint(worldPos);
			// Returning here also skips the release check below for this frame.
			if(!collid)
				return ;
			if(collid.name == "PlayButton" || collid.name == "SettingsButton" || collid.name == "StoreButton" || collid.name == "MoreGamesButton") // Single Tap on Buttons Animation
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
			if(collid.name == "PlayButton")
			{
				// Touch is switched off before the scene change so that further taps cannot start
				// a second action.
				mb_EnableTouch = false;
				 SoundManager.Instance.OnButtonClickPlaySound();
				// The destination is stored before switching to the intermediate loading scene.
				GlobalVariables.g_sSelectedSceneName = "LevelSelectionScene";
				Application.LoadLevel("LoadingScene");
			}
			else if(collid.name == "SettingsButton")
			{
				mb_EnableTouch = false;
				 SoundManager.Instance.OnButtonClickPlaySound();

				// EnablePage deactivates this page, which runs OnDisable here, and activates the
				// settings page, whose OnEnable starts its own entry animation.
				MenuSceneManager.mInstance.EnablePage(eSELECTEDPAGE.Settings);
			}
			else if(collid.name == "StoreButton")
			{
				mb_EnableTouch = false;
				 SoundManager.Instance.OnButtonClickPlaySound();

				MenuSceneManager.mInstance.EnablePage(eSELECTEDPAGE.Store);
			}
			else if(collid.name == "MoreGamesButton")
			{
				// Touch stays enabled here because the menu page remains active.
				ClickEventHandler.Instance.clickEventForButtons(collid.name);
			}
		}
	}

	void EntryAnimation()
	{
		mb_EnableTouch = false;
		float delayAmount = 0;
		int count = 0;

		// Only the first run since Awake finds the flag at 0 and sets it to 1.
		if (PlayerPrefs.GetInt("ISLoadingPage") == 0) {
			delayAmount = 9.5f;
			PlayerPrefs.SetInt("ISLoadingPage",1);
		}
		delayAmount = 0.15f;
		foreach(GameObject obj in AllElements)
		{
			if(!obj)
				continue;
			// count only advances for non-null entries, so the tween is chosen by position among
			// the assigned elements.
			if(count == 0)
			{
				iTween.FadeFrom(obj,iTween.Hash("a",0f,"time",0.5f,"delay",delayAmount,"easetype",iTween.EaseType.linear));
			}
			else if(count == 1)
			{
				iTween.ScaleFrom(obj,iTween.Hash("y",0f,"x",0f,"time",0.25f,"delay",delayAmount,"easetype",iTween.EaseType.easeOutBack));
			}
			else if(count == AllElements.Length - 1)
			{
				// Only this tween reports completion, so touch returns once the last element is
				// done. With five elements this element starts at 0.15 + 4 × 0.2 = 0.95 s, and
				// touch returns at 1.2 s.
				iTween.ScaleFrom(obj,iTween.Hash("y",0f,"x",0f,"time",0.25f,"delay",delayAmount,"easetype",iTween.EaseType.easeOutBack,"oncomplete","enableTouchOnAnimationComplete","oncompletetarget",gameObject));

			}
			else
			{
				// MoveFrom starts the element 4 units left of its current x and ends it at the
				// current position.
				iTween.MoveFrom(obj,iTween.Hash("x",obj.transform.position.x - 4,"time",0.25f,"delay",delayAmount,"easetype",iTween.EaseType.easeOutBack));
			}
			count ++;
			delayAmount += 0.2f;
		}

	}

	/// <summary>
	/// Destroying the iTween components stops running tweens where they are, so
	/// OnskipClickAnimation tweens onward from those mid-way values.
	/// </summary>
	public void removeAllITweenAndSetAnimation()
	{
		foreach(GameObject obj in AllElements)
		{
			if(!obj)
				continue;
			if(obj.GetComponent<iTween>())
				Destroy(obj.GetComponent<iTween>());
		}
		OnskipClickAnimation();
	}

	void OnskipClickAnimation()
	{
		float delayAmount = 0;
		int count = 0;
		foreach(GameObject obj in AllElements)
		{
			if(!obj)
				continue;
			if(count == 0)
			{
				// Mirrors EntryAnimation with To tweens: alpha goes back to 1, scales go to 1, and
				// the middle elements move 4 units right of their current x.
				iTween.FadeTo(obj,iTween.Hash("a",1f,"time",0.5f,"delay",delayAmount,"easetype",iTween.EaseType.linear));
			}
			else if(count == 1)
			{
				iTween.ScaleTo(obj,iTween.Hash("y",1f,"x",1f,"time",0.25f,"delay",delayAmount,"easetype",iTween.EaseType.easeOutBack));
			}
			else if(count == AllElements.Length - 1)
			{
				// Touch comes back through the same callback as on the entry path.
				iTween.ScaleTo(obj,iTween.Hash("y",1f,"x",1f,"time",0.25f,"delay",delayAmount,"easetype",iTween.EaseType.easeOutBack,"oncomplete","enableTouchOnAnimationComplete","oncompletetarget",gameObject));
				
			}
			else
			{
				iTween.MoveTo(obj,iTween.Hash("x",obj.transform.position.x + 4,"time",0.25f,"delay",delayAmount,"easetype",iTween.EaseType.easeOutBack));
			}
			count ++;
			delayAmount += 0.2f;
		}
		// Runs straight away rather than after the tweens finish.
		removeLookAtAndAddCameraMovement();
	}
	/// <summary>
	/// Turns off MenuCameraMovementScript and turns on CameraTouchMovementControlMenu on
	/// _cameraObj. Each step is skipped when that component is missing.
	/// </summary>
	public void removeLookAtAndAddCameraMovement()
	{
		if(_cameraObj.GetComponent<MenuCameraMovementScript>())
			_cameraObj.GetComponent<MenuCameraMovementScript>().enabled = false;
		if(_cameraObj.GetComponent<CameraTouchMovementControlMenu>())
			_cameraObj.GetComponent<CameraTouchMovementControlMenu>().enabled = true;
	}
	/// <summary>
	/// Leaves both camera components disabled. MenuSceneManager calls this before every page
	/// switch.
	/// </summary>
	public void disableCameraMovement()
	{
		if(_cameraObj.GetComponent<MenuCameraMovementScript>())
			_cameraObj.GetComponent<MenuCameraMovementScript>().enabled = false;
		if(_cameraObj.GetComponent<CameraTouchMovementControlMenu>())
			_cameraObj.GetComponent<CameraTouchMovementControlMenu>().enabled = false;
	}
	void OnDisable()
	{
		// Clears touch so that a re-enabled page waits for its entry animation again.
		mb_EnableTouch = false;
	}
	/// <summary>
	/// Skips the first two entries and enables ButtonTouchAnimation on every later one. Unlike the
	/// animation loops, this loop counts null entries too, and it expects each later element to
	/// carry that component.
	/// </summary>
	public void enableTouchOnAnimationComplete()
	{
		mb_EnableTouch = true;
		int count = 0;
		foreach(GameObject obj in AllElements)
		{
			if(count < 2)
			{
				count ++;
				continue;
			}
			obj.GetComponent<ButtonTouchAnimation>().enabled = true;
			count ++;
		}
	}
}
