/*
 * Shows a mm:ss clock measured from this component's Start. elapsedTime only updates while the
 * state is GamePlay, so it holds still otherwise, and the level-complete screen reads it.
 */
using UnityEngine;

public class GamePlayTimer : MonoBehaviour 
{
	public static GamePlayTimer Instance;
	private float startTime;
	public float elapsedTime;
	private GUIText _timertText;
	
	void Start()
	{
		Instance=this;
		startTime=Time.time;
		_timertText=GetComponent<GUIText>();
	}

	void Update () 
	{
		if(GamePlayManager.Instance.mGameState==GAME_STATE.GamePlay)
		{
			elapsedTime=Time.time-startTime;
			// The cast happens before the division, so 125.7 seconds gives 2 minutes and 5
			// seconds, shown as 02:05.
			int minutes=(int)elapsedTime/60;
			int seconds=(int)elapsedTime%60;
			_timertText.text=minutes.ToString("00")+":"+seconds.ToString("00");
		}
	}
}
