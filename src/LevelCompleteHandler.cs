/*
 * Animates the level-complete panel in and records the result. EntryAnimationForButtons blocks
 * gameplay touches, tweens each element in with staggered delays, and then writes the times, stars
 * and level unlock. Touches come back when the first element's fade ends. Time comes from
 * GamePlayTimer and lives from GamePlayManager; the best time and the unlocked-level count are
 * stored in PlayerPrefs.
 */
using UnityEngine;

public class LevelCompleteHandler : MonoBehaviour 
{
	public GameObject[] AllElements;
	public GameObject yourTimeText;
	public GameObject bestTimeText;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	void Awake()
	{
	}

	void Start () 
	{
	}
	
	public void EntryAnimationForButtons()
	{
		int i=0;
		float f=0;
		GlobalVariables.g_bIsGamePlayButtonTouchEnabled=false;
		foreach(GameObject go in AllElements)
		{
			// Null slots are skipped without advancing i or the delay, so indices count only
			// non-null elements.
			if(go==null)continue;
			if(i==0)
			{
				// Element 0's oncomplete calls EnableTouch on this object, ending the touch block
				// after 0.5 s.
				iTween.FadeFrom(go,iTween.Hash("a",0,"time",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","EnableTouch","oncompletetarget",gameObject));
			}
			else if(i<=AllElements.Length-4)
			{
				iTween.ScaleFrom(go,iTween.Hash("x",0,"y",0,"time",0.25f,"delay",f,"easetype",iTween.EaseType.easeOutBack));
				if(i==AllElements.Length-4)
					f+=0.2f;
			}
			else
			{
				iTween.ScaleFrom(go,iTween.Hash("x",0,"y",0,"time",0.1f,"delay",f,"easetype",iTween.EaseType.easeOutBack));
				f+=0.1f;
			}

			// On the last level, the element at index 5 is hidden.
			if(GlobalVariables.g_iSelectedLEvel==GlobalVariables.g_iTotalLevelInGame)
			{
				if(i==5)
					go.SetActive(false);
			}
			i++;
			f+=0.1f;
		}
		OnLevelCompleteSetDatas();
	}

	public void EnableTouch()
	{
		GlobalVariables.g_bIsGamePlayButtonTouchEnabled=true;
	}

	void OnLevelCompleteSetDatas()
	{
		// Lives left give the stars: 3 lives are three stars, 0 none.
		int livesLeft=GamePlayManager.Instance.mi_TotalCarLife;
		float yourTime=GamePlayTimer.Instance.elapsedTime;
		// The key is the best-score prefix followed by the level number, one record per level.
		string s=GlobalVariables.g_sLevelBestScore+GlobalVariables.g_iSelectedLEvel;
		float bestTime=PlayerPrefs.GetFloat(s);
		// A stored 0 (also what a missing key reads as) counts as no record. For example, a best
		// of 80 against 95 keeps 80, and a best of 0 takes 95.
		if(bestTime==0 || bestTime>yourTime)
		{
			bestTime=yourTime;
		}
		PlayerPrefs.SetFloat(s,bestTime);

		//text display
		int minutes=(int)bestTime/60;
		int seconds=(int)bestTime%60;
		bestTimeText.GetComponent<TextMesh>().text=minutes.ToString("00")+":"+seconds.ToString("00");

		minutes=(int)yourTime/60;
		seconds=(int)yourTime%60;
		yourTimeText.GetComponent<TextMesh>().text=minutes.ToString("00")+":"+seconds.ToString("00");

		if(livesLeft==3)
		{
			star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(true);
		}
		else if(livesLeft==2)
		{
			star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(false);
		}
		else if(livesLeft==1)
		{
			star1.SetActive(true);
			star2.SetActive(false);
			star3.SetActive(false);
		}
		else
		{
			star1.SetActive(false);
			star2.SetActive(false);
			star3.SetActive(false);
		}


		//checking is it completed a unlocked level
		Debug.Log("Total Levels "+GlobalVariables.g_iTotalLevelInGame);
		Debug.Log("Eanable LEve "+PlayerPrefs.GetInt(GlobalVariables.g_SLevelsEnabled));
		Debug.Log("Selected LEve "+GlobalVariables.g_iSelectedLEvel);
		// The count grows only when the furthest unlocked level is completed. With 3 unlocked,
		// finishing level 3 stores 4, and replaying level 2 changes nothing; on the last level the
		// count is rewritten unchanged.
		int i=PlayerPrefs.GetInt(GlobalVariables.g_SLevelsEnabled);
		if(i<=GlobalVariables.g_iSelectedLEvel)
		{
			//Next Level Is Unlocked now
			Debug.Log(i);

			Debug.Log("Total Levels "+GlobalVariables.g_iTotalLevelInGame);
			if(GlobalVariables.g_iSelectedLEvel!=GlobalVariables.g_iTotalLevelInGame)
				i++;
			PlayerPrefs.SetInt(GlobalVariables.g_SLevelsEnabled,i);
			Debug.Log("New Enabled LEvels "+i);

		}
	}

}
