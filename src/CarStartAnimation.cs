/*
 * Shakes the object along its local Z axis, just in front of where it started. A ping-pong offset
 * of up to 0.01 is applied each frame. Whenever the offset falls to 0.005 or less, the motion
 * freezes for half a second before it resumes.
 */
using UnityEngine;

public class CarStartAnimation : MonoBehaviour 
{
	private float mfTimer=0;
	private float mfTargetTimer=0.5f;

	private float zStartPos;
	private bool isUpdate=true;
	// Use this for initialization
	void Start () 
	{
		zStartPos=transform.localPosition.z;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!isUpdate)
		{
			mfTimer+=Time.deltaTime;
			if(mfTimer>=mfTargetTimer)
			{
				isUpdate=true;
				mfTimer=0;
			}
			return;
		}

		// Dividing Time.time by 20 against a length of 0.01 gives one full up-and-down cycle every
		// 0.4 seconds.
		float zPos=Mathf.PingPong(Time.time/20f,0.01f);

		if(zPos<=0.005f)
		{
			isUpdate=false;
		}

		zPos=zPos+zStartPos;
		transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,zPos);
	}
}
