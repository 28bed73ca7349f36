/*
 * Shows an animated "Loading" label and, after one second, loads the scene named in
 * GlobalVariables. An empty name falls back to the menu scene. Start also sets the time scale back
 * to 1, so a scene left while paused runs normally.
 */
using UnityEngine;

public class LoadingPageHandler : MonoBehaviour 
{
	public TextMesh _3dText;
	private float mf_Timer=0;
	private float mi_count=0;
	private string ms_SceneToBeLoaded="hiii";
	private float mf_TargetTimer=0.1f;
	private string _str=string.Empty;

	// Use this for initialization
	void Start () 
	{
		GameObject go=new GameObject();
		iTween.RotateTo(go,Vector3.zero,1);

		if(GlobalVariables.g_sSelectedSceneName==string.Empty)
		{
			GlobalVariables.g_sSelectedSceneName="MenuScene";
		}
		mf_Timer=0;
		mf_TargetTimer=0.1f;
		PlayerPrefs.SetInt("ISLoadingPage",0);
		Time.timeScale=1;
		Invoke("switchScene",1f);
	}

	void switchScene()
	{
		Debug.Log(GlobalVariables.g_iSelectedCar);
		Debug.Log(GlobalVariables.g_sSelectedSceneName);
		Application.LoadLevel(GlobalVariables.g_sSelectedSceneName);
	}

	public void LoadNextScene()
	{
		
	}
	// Update is called once per frame
	void Update () 
	{
		mf_Timer+=Time.deltaTime;
		if(mf_Timer>mf_TargetTimer)
		{
			mf_Timer=0;
			mi_count++;
			_str=string.Empty;
			// Every 0.1 s the dot count steps 1, 2, 3 and then wraps from 4 to 0, so the label
			// cycles from "Loading." to "Loading...", then back to "Loading".
			if(mi_count==4)
			{
				mi_count=0;
			}
			for(int i=0;i<mi_count;i++)
			{
				_str+=".";
			}
			_3dText.text="Loading"+_str;
		}
	}
}
