using UnityEngine;

/// <summary>
/// Drives the car in play: a finger held on Accelerator drives and on Brake brakes, a tap on GearBox
/// switches between forward and reverse, and the steering wheel turns the car while it moves.
/// </summary>
public class CarMovementHandler : MonoBehaviour 
{
	public float maxSpeed=4;
	public float acceleration=4;
	public float brakeDeceleration=12;
	public float rollDeceleration=2;
	// Degrees a second at full lock and full speed.
	public float turnSpeed=60;
	public float speed;
	public bool isReverse;

	private GUITexture accelerator;
	private GUITexture brake;
	private GUITexture gearBox;
	private bool wasAccelerating;
	private bool wasBraking;

	void Update () 
	{
		if(GamePlayManager.Instance.mGameState!=GAME_STATE.GamePlay)
		{
			speed=0;
			return;
		}
		// The pedals are found once play has shown them.
		if(!accelerator)
		{
			accelerator=GameObject.Find("Accelerator").guiTexture;
			brake=GameObject.Find("Brake").guiTexture;
			gearBox=GameObject.Find("GearBox").guiTexture;
		}

		bool accelerating=false;
		bool braking=false;
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase==TouchPhase.Ended || touch.phase==TouchPhase.Canceled)
				continue;
			if(accelerator.GetScreenRect().Contains(touch.position))
				accelerating=true;
			if(brake.GetScreenRect().Contains(touch.position))
				braking=true;
		}
		if(Input.GetMouseButtonDown(0) && gearBox.GetScreenRect().Contains(Input.mousePosition))
		{
			isReverse=!isReverse;
			SoundManager.Instance.OnGearChangeSound();
		}
		if(accelerating!=wasAccelerating)
			GamePlayUIHandler.Instance.OnAccelClick(accelerating);
		if(braking!=wasBraking)
			GamePlayUIHandler.Instance.OnBrakeClick(braking);
		wasAccelerating=accelerating;
		wasBraking=braking;
		StaticVariables.isBrake=braking;

		float targetSpeed=0;
		float rate=rollDeceleration;
		if(braking)
			rate=brakeDeceleration;
		else if(accelerating)
		{
			targetSpeed=isReverse ? -maxSpeed : maxSpeed;
			rate=acceleration;
		}
		speed=Mathf.MoveTowards(speed,targetSpeed,rate*Time.deltaTime);

		// Turns in proportion to speed, so a standing car does not turn; the wheel's positive angle
		// is to the left.
		float turn=Steering.SteerAngle*turnSpeed*speed/maxSpeed*Time.deltaTime;
		transform.rotation=Quaternion.Euler(0,transform.eulerAngles.y-turn,0);
		transform.position=transform.position+transform.forward*speed*Time.deltaTime;
	}
}
