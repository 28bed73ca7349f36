/*
 * Plays one-shot clips for UI and gameplay events through the AudioSource on the same object.
 * PlayOneShot lets clips overlap instead of cutting each other off, and AudioListener.volume, set
 * by SoundButtonManager, scales them all. Instance stays null until Start runs.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager Instance;
	public AudioClip ButtonClip;
	public AudioClip GearChnageSound;
	public AudioClip Hitsound;
	public AudioClip LevelCompleteSound;
	public AudioClip LevelFailedSound;
	public AudioClip CountDownSound;

	// Use this for initialization
	void Start () {
		Instance = this;
		}
	
	public void OnButtonClickPlaySound()
	{
		audio.PlayOneShot (ButtonClip);
	}

	public void OnHitSound()
	{
		audio.PlayOneShot (Hitsound);
	}
	
	public void OnGearChangeSound()
	{
		audio.PlayOneShot (GearChnageSound);
		
	}
	public void OnLevelCompleteSound()
	{
		audio.PlayOneShot(LevelCompleteSound);
	}
	public void OnLevelFaildSound()
	{
		audio.PlayOneShot(LevelFailedSound);
	}
	public void OnCountDownSound()
	{
		audio.PlayOneShot(CountDownSound);
	}

}
