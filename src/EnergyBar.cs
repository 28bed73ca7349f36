using UnityEngine;

/// <summary>
/// Shows ValuePassed (0 to 100) as the width of the bar's fill.
/// </summary>
public class EnergyBar : MonoBehaviour 
{
	public static float ValuePassed;
	public GameObject fill;

	void Update () 
	{
		Vector3 scale=fill.transform.localScale;
		fill.transform.localScale=new Vector3(ValuePassed/100f,scale.y,scale.z);
	}
}
