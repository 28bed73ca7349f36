using UnityEngine;

/// <summary>
/// Drives the menu car along "CarPath" for 7.5 s, facing along the path.
/// </summary>
public class MenuCarAnimationScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		iTween.MoveTo(gameObject,iTween.Hash(
			"path", iTweenPath.GetPath("CarPath"),
			"time",7.5f,
			"orienttopath",true,
			"easetype",iTween.EaseType.easeOutExpo
			));
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
