/*
 * Plays the pause page's entry animation and holds off gameplay button touches through the global
 * flag until element 0 has faded in over 0.5 s and called EnableTouch. The other elements scale up
 * from zero with delays 0.1 s apart. With six elements the last one ends at 0.75 s, after touch
 * has already returned at 0.5 s.
 */
using UnityEngine;

public class PausePageHandler : MonoBehaviour {

	public GameObject[] AllElements;
	
	public void EntryAnimationForButtons() {
		int count = 0;
		float delayAmount = 0;
		GlobalVariables.g_bIsGamePlayButtonTouchEnabled = false;
		foreach (GameObject obj in AllElements ) {
			if(obj==null)
				continue;
			if(count == 0)
			{
				iTween.FadeFrom(obj,iTween.Hash("a",0,"time",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","EnableTouch","oncompletetarget",gameObject));
				
			}
			else
			{
				iTween.ScaleFrom(obj,iTween.Hash("x",0,"y",0,"time",0.25f,"delay",delayAmount,"easetype",iTween.EaseType.easeOutBack));
				
				
			}
			delayAmount += 0.1f;
			count++;
			
		}
		
	}
	public void EnableTouch()
	{
		GlobalVariables.g_bIsGamePlayButtonTouchEnabled = true;
	}
}
