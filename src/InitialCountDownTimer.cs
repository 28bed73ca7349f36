/*
 * Plays the pre-race countdown. The first texture shows at Start. While the state is
 * CountDownTimer, each time mf_TargetTimer seconds pass, a sound plays and the next texture shows.
 * After the last texture, one more interval switches the state to GamePlay, shows the controls and
 * tries the level-1 hand hint.
 */
using UnityEngine;

public class InitialCountDownTimer : MonoBehaviour 
{
	public Texture[] _GameCountDownTexture;
	private float mf_Timer=0;
	public float mf_TargetTimer=5;
	private int countDownCount=0;
	
	void Start () 
	{
		gameObject.guiTexture.texture=_GameCountDownTexture[countDownCount];
		countDownCount++;
	}
	
	void Update () 
	{
		if(GamePlayManager.Instance.mGameState==GAME_STATE.CountDownTimer)
		{
			mf_Timer+=Time.deltaTime;
			if(mf_Timer>mf_TargetTimer)
			{
				SoundManager.Instance.OnCountDownSound();
				// With 4 textures and 5 s: texture 0 shows at start, 1 at 5 s, 2 at 10 s, 3 at 15
				// s, and play begins at about 20 s.
				if(countDownCount>=_GameCountDownTexture.Length)
				{
					GamePlayManager.Instance.mGameState=GAME_STATE.GamePlay;
					GamePlayManager.Instance.enableGameControlsUI();
					GamePlayManager.Instance.enableCameraInstruction();
					return;
				}
				gameObject.guiTexture.texture=_GameCountDownTexture[countDownCount];
				mf_Timer=0;
				countDownCount++;
			}
		}
	}
}
