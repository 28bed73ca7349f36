/*
 * Tracks how far a car has entered its parking space with named trigger colliders and shows it on
 * a progress bar. Start looks up both ends of the space and of the car, plus the bar. While the
 * game is in play, OnTriggerStay and OnTriggerExit keep a flag per end and a progress value
 * published to EnergyBar.ValuePassed. With both ends in, a coroutine completes the level after a
 * one-second recheck.
 */
using UnityEngine;
using System.Collections;

public class TriggerForParking : MonoBehaviour 
{
	private GameObject parkingFrontTrigger;
	private GameObject parkingBackTrigger;
	private GameObject carTriggerFront;
	private GameObject carTriggerBack;
	private GameObject ProgressionBar;
	
	private bool mb_CarFrontParked;
	private bool mb_CarBackParked;
	private int mf_ProgressionValue;
	void Awake ()
	{
	
	}

	void Start () {
		mb_CarBackParked = false;
		mb_CarFrontParked = false;
		
		parkingFrontTrigger = GameObject.Find ("ParkingFrontTrigger");
		parkingBackTrigger = GameObject.Find ("ParkingBackTrigger");
		carTriggerFront = GameObject.Find ("CarTriggerFront");
		carTriggerBack = GameObject.Find ("CarTriggerBack");
		ProgressionBar  = GameObject.Find ("ParkingProgressBar");
		
		if(ProgressionBar)
			ProgressionBar.SetActive (false);
		
		// GameObject.Find returns null for a missing name, so all four objects must exist here;
		// the cross pairs are set never to collide with each other.
		Physics.IgnoreCollision(parkingBackTrigger.GetComponent<Collider>(),carTriggerFront.GetComponent<Collider>());
		Physics.IgnoreCollision(parkingFrontTrigger.GetComponent<Collider>(),carTriggerBack.GetComponent<Collider>());
	}
	
	void activateProgressionBar (bool isActive)
	{
		ProgressionBar.SetActive (isActive);
	}
	
	void OnTriggerExit(Collider col)
	{
		if(GamePlayManager.Instance.mGameState != GAME_STATE.GamePlay)
			return;		
		
		// An end leaving the space drops progress to 25 while the other end is still in, else to 0.
		if(col.gameObject.name == "ParkingFrontTrigger")
		{
			Debug.Log("Car Fromt Enter  25%");
			mb_CarFrontParked = false;
			
			mf_ProgressionValue = 0;
			if(mb_CarBackParked)
				mf_ProgressionValue = 25;
		}
		if(col.gameObject.name == "ParkingBackTrigger")
		{
			Debug.Log("Car Back Enter 25%");
			mb_CarBackParked = false;
			mf_ProgressionValue = 0;
			if(mb_CarFrontParked)
				mf_ProgressionValue = 25;
		}
		
		if(!mb_CarBackParked && !mb_CarFrontParked)
			mf_ProgressionValue = 0;
		activateProgressionBar (mb_CarBackParked || mb_CarFrontParked);
		
		
		EnergyBar.ValuePassed = mf_ProgressionValue;
	}
	
	void OnTriggerStay(Collider col)
	{	
		if(GamePlayManager.Instance.mGameState != GAME_STATE.GamePlay)
			return;		
		
		// One end alone gives 45 for the front or 30 for the back. The front is checked first, so
		// when both flags turn true in one call the back check sees the front already set.
		if(col.gameObject.name == "ParkingFrontTrigger")
		{
			if (!mb_CarBackParked)
				mf_ProgressionValue = 45;
			mb_CarFrontParked = true;
		}
		if(col.gameObject.name == "ParkingBackTrigger")
		{
			if (!mb_CarFrontParked)
				mf_ProgressionValue = 30;
			mb_CarBackParked = true;
		}
		activateProgressionBar (mb_CarBackParked || mb_CarFrontParked);

		// This runs on every physics step both ends stay inside, starting a new levelCompleted
		// each time.
		if (mb_CarBackParked && mb_CarFrontParked && GamePlayManager.Instance.mGameState == GAME_STATE.GamePlay) 
		{
			mf_ProgressionValue = 75;
			StartCoroutine("levelCompleted",1f);
		}

		EnergyBar.ValuePassed = mf_ProgressionValue;
		
	}

	IEnumerator levelCompleted (float waitTime) 
	{
		yield return new WaitForSeconds(waitTime);
		// Leaving within the second cancels completion; setting LevelCompleted makes any later
		// coroutine skip this block.
		if (mb_CarBackParked && mb_CarFrontParked && GamePlayManager.Instance.mGameState == GAME_STATE.GamePlay) {
			// A kinematic rigidbody is no longer moved by physics, so the car stays where it
			// parked.
			rigidbody.isKinematic = true;
			GamePlayManager.Instance.mGameState = GAME_STATE.LevelCompleted;
			GamePlayManager.Instance.enableLevelCompleted ();

		}
	}
}
