/*
 * Turns this object toward the object named ParkingBase every frame. Its renderer is hidden within
 * 5 units of that object and shown beyond. If no ParkingBase exists at Start, the object stays
 * idle.
 */
using UnityEngine;

public class LookAtDestination : MonoBehaviour 
{
	private GameObject mg_ParkingBase;

	void Start () 
	{
		mg_ParkingBase=GameObject.Find("ParkingBase");
	}

	void Update () 
	{

		if(mg_ParkingBase)
		{
			Vector3 direction=mg_ParkingBase.transform.position-transform.position;
			Quaternion _quat=Quaternion.LookRotation(direction);
			transform.rotation=_quat;
			if(Vector3.Distance(mg_ParkingBase.transform.position,transform.position)<5)
			{
				transform.GetComponent<Renderer>().enabled=false;
			}
			else
				transform.GetComponent<Renderer>().enabled=true;
		}
	}
}
