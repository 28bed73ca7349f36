using UnityEngine;

/// <summary>
/// Each hit on a solid object costs a life; a failed level stops the car.
/// </summary>
public class CarCollisionHandler : MonoBehaviour 
{
	public static CarCollisionHandler Instance;

	void Awake()
	{
		Instance=this;
	}

	void OnCollisionEnter(Collision collision)
	{
		GamePlayManager.Instance.onHitReduceLife();
	}

	public void OnLevelFail()
	{
		GetComponent<CarMovementHandler>().speed=0;
		rigidbody.isKinematic=true;
	}
}
