/*
 * Animates the level-failed panel in. Touches are blocked while element 0 fades in over 0.5 s, and
 * its completion calls EnableTouch. Each later non-null element scales up from zero, starting 0.1
 * s after the one before it.
 */
using UnityEngine;

public class LevelFailedHandler : MonoBehaviour 
{
	public GameObject[] AllElements;


	public void EntryAnimationForButtons()
	{

		int i=0;
		float f=0;
		GlobalVariables.g_bIsGamePlayButtonTouchEnabled=false;
		foreach(GameObject go in AllElements)
		{
			if(go==null)continue;
			if(i==0)
			{
				iTween.FadeFrom(go,iTween.Hash("a",0,"time",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","EnableTouch","oncompletetarget",gameObject));
			}
			else 
			{
				iTween.ScaleFrom(go,iTween.Hash("x",0,"y",0,"time",0.25f,"delay",f,"easetype",iTween.EaseType.easeOutBack));
			}
			f+=0.1f;
			i++;
		}
	}

	public void EnableTouch()
	{
		GlobalVariables.g_bIsGamePlayButtonTouchEnabled=true;
	}
}
