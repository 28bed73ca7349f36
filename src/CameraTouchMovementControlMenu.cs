using UnityEngine;

/// <summary>
/// Once the menu intro has ended, a one-finger drag turns the menu camera around the menu car.
/// </summary>
public class CameraTouchMovementControlMenu : MonoBehaviour 
{
	public GameObject target;
	public float degreesPerPixel=0.3f;

	void Update () 
	{
		if(Input.touches.Length!=1 || Input.touches[0].phase!=TouchPhase.Moved)
			return;
		Quaternion turn=Quaternion.Euler(0,Input.touches[0].deltaPosition.x*degreesPerPixel,0);
		transform.position=target.transform.position+turn*(transform.position-target.transform.position);
		transform.rotation=Quaternion.LookRotation(target.transform.position-transform.position);
	}
}
