using UnityEngine;

/// <summary>
/// Gives a pressed button a short press: it starts a little smaller and scales back.
/// </summary>
public class ButtonTouchAnimation : MonoBehaviour 
{
	public void OnButtonAnimation()
	{
		// A button still animating keeps that animation, so its scale is not taken mid-way.
		if(GetComponent<iTween>())
			return;
		iTween.ScaleFrom(gameObject,iTween.Hash("x",transform.localScale.x*0.85f,"y",transform.localScale.y*0.85f,"time",0.2f,"easetype",iTween.EaseType.easeOutBack));
	}
}
