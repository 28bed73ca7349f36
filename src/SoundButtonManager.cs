/*
 * Applies the stored sound setting, where 0 means muted and any other value means on. In Start it
 * writes 1 when no value is stored yet, registers itself as Instance, and then either refreshes
 * the sound button sprite or only sets AudioListener.volume, depending on isSoundButton.
 */
using UnityEngine;

public class SoundButtonManager : MonoBehaviour {
	
	
	public static SoundButtonManager Instance;
	public Sprite[] soundTextures;

	public bool isSoundButton;
	// Use this for initialization
	void Start () {
		// Instance ends up as whichever SoundButtonManager ran Start last.
		Instance = this;
		if(!PlayerPrefs.HasKey(GlobalVariables.g_sSoundCheck))
		{
			PlayerPrefs.SetInt(GlobalVariables.g_sSoundCheck,1);
			
		}
		if(isSoundButton)
		{
		changeButton();
		}
		else
		{
		changeSoundBasedOnEnable();
		}
	}

	void changeSoundBasedOnEnable()
	{
		if(PlayerPrefs.GetInt(GlobalVariables.g_sSoundCheck) == 0)
		{
			AudioListener.volume = 0;
		}else
		{
			AudioListener.volume = 1;
		}
	}
	
	public void changeButton()
	{
		int val = 0;
		if(PlayerPrefs.GetInt(GlobalVariables.g_sSoundCheck) == 0)
		{
			val = 1;
		}
		Debug.Log("Change Texture "+val);
		// Sprite 0 is shown for sound on and sprite 1 for muted, so soundTextures needs at least
		// two entries.
		gameObject.GetComponent<SpriteRenderer>().sprite = soundTextures[val];
		changeSoundBasedOnEnable();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
