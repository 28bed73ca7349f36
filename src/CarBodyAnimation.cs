/*
 * Rocks the car body about its X axis each frame, swinging its pitch between 0 and 0.4 degrees
 * while keeping its Y and Z rotation.
 */
using UnityEngine;

public class CarBodyAnimation : MonoBehaviour 
{
	private float rotateX;
	void Start () 
	{
		rotateX=transform.eulerAngles.x;
	}
	
	void Update () 
	{

		rotateX=Mathf.PingPong(Time.time/2.5f,0.4f);
		transform.eulerAngles=new Vector3(rotateX,transform.eulerAngles.y,transform.eulerAngles.z);
	}
}
