/*
 * Runs the level-selection screen. It makes sure an unlocked-level count exists, tweens the screen
 * elements in, and dims level buttons past that count. A released tap becomes either the home
 * action or a level choice. A chosen level is stored in GlobalVariables along with the
 * car-selection scene name before the loading scene opens.
 */
using UnityEngine;

public class LevelSelectionManager : MonoBehaviour 
{
	private int mi_EnabledLevelsCount=1;
	public GameObject[] LevelDatas;

	public Camera _UICamera;
	public GameObject[] AllElementsForAnimation;
	void Awake()
	{
		// On first run only level 1 is unlocked.
		if(!PlayerPrefs.HasKey(GlobalVariables.g_SLevelsEnabled))
		{
			PlayerPrefs.SetInt(GlobalVariables.g_SLevelsEnabled,1);
		}
	}

	void Start () 
	{
		EntryAnimation();
		setEnabledLevelsOnStart();
		Input.multiTouchEnabled=false;
	}
	void EntryAnimation()
	{
		float waitTime=0.10f;
		
		
		float j=0;
		foreach(GameObject element in AllElementsForAnimation)
		{
			if(!element)
				continue;
			
			// Element 0 fades in, element 1 drops from 3 units above, the last rises from 3 units
			// below, and the rest pop from zero scale. Each starts 0.1 s after the previous one,
			// and null slots don't advance the order.
			if(j==AllElementsForAnimation.Length-1)	
			{
				iTween.MoveFrom(element, iTween.Hash(
					"y",(element.transform.position.y-3),
					"time",0.5f,
					"delay",waitTime,
					"easetype",iTween.EaseType.easeOutBack));
			}
			else if(j==1)	
			{
				iTween.MoveFrom(element, iTween.Hash(
					"y",(element.transform.position.y+3),
					"time",0.5f,
					"delay",waitTime,
					"easetype",iTween.EaseType.easeOutBack));
			}
			else if(j==0)			
			{
				iTween.FadeFrom(element, iTween.Hash(
					"a",0,
					"time",0.5f,
					"delay",waitTime,
					"easetype",iTween.EaseType.easeOutBack));
			}
			else
			{
				iTween.ScaleFrom(element, iTween.Hash(
					"x",0,
					"y",0,
					"delay",waitTime,
					"time",0.15f,
					"easetype",iTween.EaseType.easeOutBack));
			}
			j++;
			waitTime+=0.1f;
		}
	}

	void setEnabledLevelsOnStart()
	{
		mi_EnabledLevelsCount=PlayerPrefs.GetInt(GlobalVariables.g_SLevelsEnabled);
		// Button n is LevelDatas[n-1]. With 3 unlocked levels and 10 buttons, entries 3 to 9 get
		// alpha 0.35; the actual lock is checked in OnLevelButtonClick.
		for(int i=1;i<=LevelDatas.Length;i++)
		{
			if(i>mi_EnabledLevelsCount)
			{
				GameObject go=LevelDatas[i-1];
				Color c=go.GetComponent<SpriteRenderer>().color;
				go.GetComponent<SpriteRenderer>().color=new Color(c.r,c.g,c.b,0.35f);
			}
		}
	}

	void Update ()
	{

		if(Input.GetMouseButtonDown(0))
		{
			// The press uses Camera.main, while the release below goes through _UICamera.
			Vector3 pos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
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
			pos=_UICamera.ScreenToWorldPoint(pos);
			Collider2D collider=Physics2D.OverlapPoint (pos);
			if(!collider)
				return;

			if(collider.name=="HomeButton")
			{
				SoundManager.Instance.OnButtonClickPlaySound();
				ClickEventHandler.Instance.clickEventForButtons(collider.name);
			}
			else
			{
				// Any other collider is treated as a level button, so its name must be its level
				// number.
				OnLevelButtonClick(collider.name);
			}
		}
	}


	void OnLevelButtonClick(string BtnName)
	{
		// Names like "4" parse; a non-numeric name makes int.Parse throw. Taps on locked levels
		// are ignored without a sound.
		int i=int.Parse(BtnName);
		if(i>mi_EnabledLevelsCount)
			return;
		SoundManager.Instance.OnButtonClickPlaySound();
		GlobalVariables.g_iSelectedLEvel=i;
		GlobalVariables.g_sSelectedSceneName="CarSelection";
		Application.LoadLevel("LoadingScene");
	}
}
