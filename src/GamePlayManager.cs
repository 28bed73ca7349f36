/*
 * Runs one gameplay scene. Awake reads the sound preference, finds the UI panels, life icons and
 * hit indicator by name, and spawns the selected car at the start marker. Start then picks the
 * first state (the countdown, or on level 1 the instruction popup) and publishes this object as
 * Instance. mGameState gates input, and the countdown, pause and resume, hits and level end all
 * move it. A press only plays a button animation; the release dispatches by GUITexture rect or by
 * collider name.
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
	[HideInInspector]
	public GAME_STATE mGameState;

	/// <summary>
	/// This is assigned in Start, not Awake, so other scripts' Awake calls cannot rely on it.
	/// </summary>
	public static GamePlayManager Instance=null;

	public GameObject HandInstruction;
	public GameObject HandInsHandler;
	public TextMesh _3dText;

	private GameObject mg_GamePlayUI;
	private GameObject mg_LevelCompleteUI;
	private GameObject mg_LevelFailedUI;
	private GameObject mg_PauseUI;
	private GameObject mg_CountDownUI;

	private GameObject mg_InstructionPopUP;
	public GameObject mg_InstructionHandler;

	private GameObject m_PauseButton;
	private GameObject m_CameraSwitchButton;

	private Camera m_UICamera;

	private GameObject m_HitIndicator;

	private GameObject mg_Life1;
	private GameObject mg_Life2;
	private GameObject mg_Life3;

	/// <summary>
	/// Holds the lives left. Awake resets it to 3 whatever the inspector says, and the
	/// level-complete screen turns it into stars.
	/// </summary>
	public int mi_TotalCarLife=3;

	private GameObject Car;
	private GameObject carStartPosition;

	void Awake()
	{
		// A missing key reads as 0, so sound stays muted unless the preference was stored as 1.
		if(PlayerPrefs.GetInt(GlobalVariables.g_sSoundCheck)==0)
		{
			AudioListener.volume=0;
		}
		else
			AudioListener.volume=1;

		mi_TotalCarLife=3;

		mg_GamePlayUI=GameObject.Find("GamePlay");
		mg_LevelCompleteUI=GameObject.Find("LevelCompleted");
		mg_LevelFailedUI=GameObject.Find("LevelFail");
		mg_PauseUI=GameObject.Find("PauseMenu");
		mg_CountDownUI=GameObject.Find("InitialTimer");

		// The instruction popup is only looked up on level 1, so the field stays null on every
		// other level.
		if(GlobalVariables.g_iSelectedLEvel==1)
		{
			_3dText.text="Follow Indicator \nand Park \nyour Car";
			
			mg_InstructionPopUP=GameObject.Find("Instructions");
		}

		m_PauseButton=GameObject.Find("PauseButton");
		m_CameraSwitchButton=GameObject.Find("CameraSwitchButton");
		
		m_UICamera=GameObject.Find("UICamera").camera;

		mg_Life1=GameObject.Find("Life1");
		mg_Life2=GameObject.Find("Life2");
		mg_Life3=GameObject.Find("Life3");

		m_HitIndicator=GameObject.Find("HitIndicator");
		m_HitIndicator.SetActive(false);
		carStartPosition=GameObject.Find("CarStartPosition");
		// The prefab is picked from Resources by index: selected car 2 loads "Car2".
		string carName="Car"+GlobalVariables.g_iSelectedCar;
		Car=Instantiate(Resources.Load (carName)) as GameObject;
		Car.transform.position=carStartPosition.transform.position;

		// The end screens turn touches off during their entry tweens, so a fresh scene turns them
		// back on.
		GlobalVariables.g_bIsGamePlayButtonTouchEnabled=true;
	}

	void Start()
	{
		Instance=this;
		// Only the countdown panel starts visible; gameplay controls appear when the countdown
		// ends.
		mg_CountDownUI.SetActive(true);
		mg_GamePlayUI.SetActive(false);
		mg_LevelCompleteUI.SetActive(false);
		mg_LevelFailedUI.SetActive(false);
		mg_PauseUI.SetActive(false);
		
		mGameState=GAME_STATE.CountDownTimer;
		// Until the hand instruction has run once, the countdown on level 1 waits for the
		// instruction popup to be closed.
		if(PlayerPrefs.GetInt("ISInstructionShow")==0 && GlobalVariables.g_iSelectedLEvel==1)
		{
			mGameState=GAME_STATE.Instruction;
			mg_CountDownUI.SetActive(false);
		}
		else
		{
			if(GlobalVariables.g_iSelectedLEvel==1)
			{
				mg_InstructionHandler.SetActive(false);
				mg_InstructionPopUP.SetActive(false);
			}
		}
		GameConfigs2015.Instance.runActions(GameConfigs2015.INGAME_page);
	}

	void Update()
	{
		// While an end screen's entry tween runs, this flag is false and all taps are ignored.
		if(!GlobalVariables.g_bIsGamePlayButtonTouchEnabled)
			return;

		if(Input.GetMouseButtonDown(0))
		{
			// The press only animates the touched button; the action fires on release in
			// handleInputTouches.
			Vector3 pos=m_UICamera.ScreenToWorldPoint(Input.mousePosition);
			Collider2D col=Physics2D.OverlapPoint (pos);
			
			if(!col)
				return;
			
			if(col.gameObject.GetComponent<ButtonTouchAnimation>())
			{
				col.gameObject.GetComponent<ButtonTouchAnimation>().OnButtonAnimation();
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			Vector3 pos=Input.mousePosition;
			handleInputTouches(pos);
		}
	}

	/// <summary>
	/// pos arrives in screen pixels. GUITexture buttons are tested against their screen rects
	/// first, and only then is the point converted through the UI camera for 2D collider buttons.
	/// </summary>
	void handleInputTouches(Vector3 pos)
	{
		// Pause works only during GamePlay, so taps during the countdown or on end screens don't
		// pause.
		if(m_PauseButton.guiTexture.GetScreenRect().Contains(pos) && Instance.mGameState==GAME_STATE.GamePlay)
		{
			SoundManager.Instance.OnButtonClickPlaySound();
			Instance.mGameState=GAME_STATE.Pause;
			enablePausePopUp();
			mg_GamePlayUI.SetActive(false);

			// Time is frozen one second later. disablePausePopUp cancels this pending call if
			// resume comes first.
			Invoke("stopGamePlayOnPause", 1f);
			return;
		}

		// The camera switch button may be absent from the scene; when it is tapped, it only plays
		// a click sound and logs.
		if(m_CameraSwitchButton)
		{
			if(m_CameraSwitchButton.guiTexture.GetScreenRect().Contains(pos))
			{
				SoundManager.Instance.OnButtonClickPlaySound();
				Debug.Log("Change Camera mode");
				return;
			}
		}

		pos=m_UICamera.ScreenToWorldPoint(pos);
		Collider2D collider=Physics2D.OverlapPoint (pos);
		if(collider==null )
			return;

		// These buttons are forwarded by collider name, so the scene objects must keep exactly
		// these names.
		if(collider.name=="RetryButton" ||
			collider.name=="LevelSelectionButton" ||
			collider.name=="NextLevel" ||
			collider.name=="MoreGamesButton" ||
			collider.name=="FBShareButton" ||
			collider.name=="FBMessangerButton" ||
			collider.name=="WhatsAppButton" ||
			collider.name=="TwitterButton"
			   )
		{
			ClickEventHandler.Instance.clickEventForButtons(collider.name);
		}
		else if(collider.name=="ResumeButton")
		{
			SoundManager.Instance.OnButtonClickPlaySound();
			disablePausePopUp();
			Instance.mGameState=GAME_STATE.GamePlay;
		}
		else if(collider.name=="SoundButton")
		{
			SoundManager.Instance.OnButtonClickPlaySound();
			// This toggles the stored flag between 1 and 0; any other stored value is left
			// unchanged. The listener volume itself is only applied in Awake.
			if(PlayerPrefs.GetInt(GlobalVariables.g_sSoundCheck)==1)
			{
				PlayerPrefs.SetInt(GlobalVariables.g_sSoundCheck,0);
			}
			else if(PlayerPrefs.GetInt(GlobalVariables.g_sSoundCheck)==0)
			{
				PlayerPrefs.SetInt(GlobalVariables.g_sSoundCheck,1);
			}
			collider.gameObject.GetComponent<SoundButtonManager>().changeButton();
		}
		else if(collider.name=="InstructionClose")
		{
			// Closing the popup starts the countdown that Start held back on the first level-1
			// run.
			mg_InstructionPopUP.SetActive(false);
			mGameState=GAME_STATE.CountDownTimer;
			mg_CountDownUI.SetActive(true);
		}
	}

	void stopGamePlayOnPause()
	{
		Time.timeScale=0;
	}
	
	/// <summary>
	/// The hand hint plays once on the device: only on level 1, and only while ISInstructionShow is
	/// not 1. After 4 seconds, disableInstruction hides it and stores the flag.
	/// </summary>
	public void enableCameraInstruction()
	{
		if(PlayerPrefs.GetInt("ISInstructionShow")==1)
			return;
		
		if(GlobalVariables.g_iSelectedLEvel!=1)
			return;
		
		HandInsHandler.SetActive(true);
		HandInstruction.GetComponent<Animation>().Play();
		Invoke("disableInstruction",4f);
	}

	void disableInstruction()
	{
		HandInsHandler.SetActive(false);
		HandInstruction.SetActive(false);
		PlayerPrefs.SetInt("ISInstructionShow",1);
	}

	public void enableGameControlsUI()
	{
		mg_GamePlayUI.SetActive(true);
		mg_CountDownUI.SetActive(false);
	}
	
	public void enablePausePopUp()
	{
		mg_PauseUI.SetActive(true);
		mg_PauseUI.GetComponent<PausePageHandler>().EntryAnimationForButtons();
	}

	public void disablePausePopUp()
	{
		// Also restores the time scale, which a pause set to zero, and drops a pause's pending stop.
		CancelInvoke("stopGamePlayOnPause");
		Instance.mGameState=GAME_STATE.GamePlay;
		mg_PauseUI.SetActive(false);
		mg_GamePlayUI.SetActive(true);
		Time.timeScale=1;
	}
	
	public void enableLevelFailed()
	{
		Instance.mGameState=GAME_STATE.LevelFailed;
		mg_LevelFailedUI.GetComponent<LevelFailedHandler>().EntryAnimationForButtons();
		mg_LevelFailedUI.SetActive(true);
		mg_GamePlayUI.SetActive(false);
		SoundManager.Instance.OnLevelFaildSound();
		CarAudioHandler.Instance.DisableAudioSource();
		CarCollisionHandler.Instance.OnLevelFail();

		// The level-fail page actions run 0.3 seconds after the panel opens.
		Invoke("levelFailAdd",0.3f);
	}

	public void enableLevelCompleted()
	{
		SoundManager.Instance.OnLevelCompleteSound();
		CarAudioHandler.Instance.DisableAudioSource();
		Instance.mGameState=GAME_STATE.LevelCompleted;
		mg_LevelCompleteUI.GetComponent<LevelCompleteHandler>().EntryAnimationForButtons();
		mg_LevelCompleteUI.SetActive(true);
		mg_GamePlayUI.SetActive(false);

		// The level-complete page actions run 2 seconds after the panel opens.
		Invoke("levelCompleteAdd",2f);
	}

	void levelFailAdd()
	{
		GameConfigs2015.Instance.runActions(GameConfigs2015.LEVELFAIL_page);
	}

	void levelCompleteAdd()
	{
		GameConfigs2015.Instance.runActions(GameConfigs2015.LEVELCOMPLETE_page);
	}

	/// <summary>
	/// Hits count only during GamePlay. For example, at 3 lives a hit leaves 2 and hides Life3. The
	/// third hit reaches 0, hides all icons and schedules enableLevelFailed, which moves the state
	/// out of GamePlay.
	/// </summary>
	public void onHitReduceLife()
	{
		if(Instance.mGameState!=GAME_STATE.GamePlay)
			return;
		if(mi_TotalCarLife<0)
			return;
		mi_TotalCarLife--;
		SoundManager.Instance.OnHitSound();
		showReducedLifeInUI();
		showHitIndicator();
		if(mi_TotalCarLife==0)
		{
			Invoke("enableLevelFailed",0.2f);
		}
	}

	/// <summary>
	/// FadeFrom starts at full alpha and returns to the current alpha over 0.25 s. FadeTo then
	/// fades to zero after a 0.75 s delay.
	/// </summary>
	void showHitIndicator()
	{
		m_HitIndicator.SetActive(true);
		iTween.FadeFrom(m_HitIndicator,iTween.Hash("a",1,"time",0.25f,"easetype",iTween.EaseType.linear));
		iTween.FadeTo(m_HitIndicator,iTween.Hash("a",0,"time",0.25f,"delay",0.75f,"easetype",iTween.EaseType.linear));
	}

	/// <summary>
	/// Icon n stays visible while at least n lives remain; counts outside 0 to 3 leave the icons as
	/// they are.
	/// </summary>
	void showReducedLifeInUI()
	{
		if(mi_TotalCarLife==3)
		{
			mg_Life1.SetActive(true);
			mg_Life2.SetActive(true);
			mg_Life3.SetActive(true);
		}
		else if(mi_TotalCarLife==2)
		{
			mg_Life1.SetActive(true);
			mg_Life2.SetActive(true);
			mg_Life3.SetActive(false);
		}
		else if(mi_TotalCarLife==1)
		{
			mg_Life1.SetActive(true);
			mg_Life2.SetActive(false);
			mg_Life3.SetActive(false);
		}
		else if(mi_TotalCarLife==0)
		{
			mg_Life1.SetActive(false);
			mg_Life2.SetActive(false);
			mg_Life3.SetActive(false);
		}
	}
}
