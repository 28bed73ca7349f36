/*
 * Turns touches on an on-screen wheel image into a steering value. Start lays out the wheel and
 * its center. Update either follows the finger that grabbed the wheel, adding the change in its
 * angle around the center, or eases a released wheel back to zero. OnGUI draws the texture rotated
 * by that angle. The angle lives in static fields, so every instance shares it.
 */
using UnityEngine;

public class Steering : MonoBehaviour {

	public Texture2D wheelTexture;
	private float maximumAngle = 100;
	private bool wheelBeingHeld = false;
	public float wheelSize = 128;
	
	private Rect wheelPosition;
	private Vector2 wheelCenter;
	private float wheelTempAngle;
	private Vector2 touchPosition;
	public static float wheelAngle;
	private float wheelFreeSpeed = 220;
	public Vector2 deltaPivot = Vector2.zero;
	public static float SteerAngle ;
	private int touchId = -1;
	
	void Start ()
	{
		wheelBeingHeld  = false;
		// The rect is in GUI coordinates, with y measured down from the top, and both sides are a
		// quarter-ish of screen width so the wheel stays square.
		wheelPosition = new Rect(Screen.width /50, (Screen.height / 1.65f), Screen.width / 4.5f, Screen.width / 4.5f);
		// The center's y is flipped into touch coordinates, where y runs up, so it can be compared
		// with Touch.position directly.
		wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * 0.5f, (Screen.height - wheelPosition.y) - wheelPosition.height * 0.5f);
		wheelAngle = 0;		
	}

	public float GetAngle ()
	{
		return wheelAngle;
	}

	void Update ()
	{
		// Taken before this frame's update, so SteerAngle lags by a frame; at the clamp of 100 it
		// is 1 or -1.
		SteerAngle =wheelAngle/100;
		Input.multiTouchEnabled = true;
		if (wheelBeingHeld)
		{
			foreach (Touch touch in Input.touches)
			{
				if (touch.fingerId == touchId)
				{
					touchPosition = touch.position;
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						wheelBeingHeld = false;
					}
				}
			}
			
			// Vector2.Angle is unsigned, 0 to 180, so the finger's side of the center decides the
			// sign of the change below.
			float angle2 = Vector2.Angle(Vector2.up, touchPosition- wheelCenter);
			
			// Within 20 pixels of the center no turn is applied, yet wheelTempAngle is still
			// updated, so the next frame measures from here.
			if (Vector2.Distance(touchPosition, wheelCenter)> 20)
			{
				if ((touchPosition.x) > wheelCenter.x)
				{
					wheelAngle -= (angle2 - wheelTempAngle);
				}
				else
				{
					wheelAngle += (angle2 - wheelTempAngle);
				}
			}

			if (wheelAngle > maximumAngle)
			{
				wheelAngle = maximumAngle;
			}
			else if (wheelAngle < -maximumAngle)
			{
				wheelAngle = -maximumAngle;
			}
			wheelTempAngle = angle2;
		}
		else
		{
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began)
				{
					// Touch y is flipped back into GUI coordinates to test against the rect.
					if (wheelPosition.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
					{
						wheelBeingHeld = true;
						wheelTempAngle = Vector2.Angle(Vector2.up, touch.position - wheelCenter);
						touchId = touch.fingerId;
					}
				}
			}
			if (Mathf.Approximately(0, wheelAngle))
			{
				return;
			}
			
			// At 220 degrees per second and 60 fps, move is about 3.7, so an angle of 2 snaps to 0
			// instead of overshooting.
			float move = wheelFreeSpeed * Time.deltaTime;
			
			if (Mathf.Abs(move) > Mathf.Abs(wheelAngle))
			{
				wheelAngle = 0;
				return;
			}
			
			if (wheelAngle > 0)
			{
				wheelAngle -= move;
			}
			else
			{
				wheelAngle += move;
			}
		}
	}

	void OnGUI ()
	{
		Matrix4x4 matrixBackup = GUI.matrix;
		// The saved matrix is restored after drawing so later GUI calls are not rotated.
		GUIUtility.RotateAroundPivot( -wheelAngle, wheelPosition.center +  deltaPivot);
		GUI.DrawTexture(wheelPosition, wheelTexture);
		GUI.matrix = matrixBackup;
	}
}
