/*
 * Its Start and Update are empty, so attaching this component adds no behaviour.
 */
using UnityEngine;

public class InstructionHandler : MonoBehaviour {
	
	void Start () {
	
		}
	
	void Update () {
	
		}
}
