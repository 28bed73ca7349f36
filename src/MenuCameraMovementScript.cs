using UnityEngine;

/// <summary>
/// Flies the menu camera along "CameraMovepath" for 10 s while its rotation eases toward
/// finalCarPos.
/// </summary>
public class MenuCameraMovementScript : MonoBehaviour 
{
	public GameObject finalCarPos;//car which is finally in position
	public GameObject AniamtionObj;//used to do rotation animation
	public GameObject TargetObj;//rotaton is done towards this object
	private bool isLookAt=false;
	private bool StopAnimation=false;
	public GameObject menuHandler;//main menu scene object handler

	public bool isNormalCameraMove=true;

	// Use this for initialization
	void Start () 
	{
		iTween.MoveTo(gameObject,iTween.Hash(
			"path", iTweenPath.GetPath("CameraMovepath"),
			"time",10f,
			"orienttopath",false,
			"delay",0f,
			"easetype",iTween.EaseType.easeOutSine,
			"oncomplete","OnCompleteCallCameraTouch",
			"oncompletetarget",gameObject
			));
		Invoke("EnableLookAt",2);
		Invoke("DisableCameraMovement",8);

		menuHandler.GetComponent<MenuPageHandler>().removeAllITweenAndSetAnimation();

		// Set true at once, so the tap-to-skip in Update never fires.
		StopAnimation=true;
		
	}

	//lookAt camera is not required because  iTweenPath has bezier path feature avaliable
	void EnableLookAt()
	{
		isLookAt=true;
	}

	public void DisableCameraMovement()
	{
		StopAnimation=true;
	}

	void OnCompleteCallCameraTouch()
	{
		menuHandler.GetComponent<MenuPageHandler>().removeLookAtAndAddCameraMovement();
	}
	void Update () 
	{
		{
			//lerping animation for camera
			transform.rotation=Quaternion.Slerp(transform.rotation,finalCarPos.transform.rotation,Time.deltaTime*0.35f);
		}

	
		if(Input.GetMouseButtonDown(0))
		{
			if(!StopAnimation)
			{
				if(gameObject.GetComponent<iTween>())
				{
					// Removed at once, so the path tween cannot move the camera after it has been
					// snapped.
					DestroyImmediate(gameObject.GetComponent<iTween>());
					transform.position=finalCarPos.transform.position;
					transform.rotation=finalCarPos.transform.rotation;

					menuHandler.GetComponent<MenuPageHandler>().removeAllITweenAndSetAnimation();
				}
				StopAnimation=true;
			}

		}
	}
}
