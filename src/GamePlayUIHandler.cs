/*
 * Swaps the accelerator and brake GUITextures between released and pressed images when other
 * scripts call in through Instance. The controls are found by name in Start, so these calls must
 * come after it.
 */
using UnityEngine;

public class GamePlayUIHandler : MonoBehaviour 
{
	private GameObject Accelerator;
	private GameObject Brake;
	private GameObject GearBox;
	private GameObject FrontGear;
	private GameObject ReverseGear;

	public Texture[] mt_AccelTexture;
	public Texture[] mt_BrakeTexture;

	public static GamePlayUIHandler Instance;

	void Start () 
	{
		Instance=this;
		Accelerator=GameObject.Find("Accelerator");
		Brake=GameObject.Find("Brake");
		GearBox=GameObject.Find("GearBox");
	}

	/// <summary>
	/// Index 0 is the released texture and 1 the pressed one, so each texture array needs at least
	/// two entries.
	/// </summary>
	public void OnBrakeClick(bool isClick)
	{
		int texIndex=0;
		if(isClick)
		{
			texIndex=1;
		}
		Brake.guiTexture.texture=mt_BrakeTexture[texIndex];
	}
	
	public void OnAccelClick(bool isClick)
	{
		int texIndex=0;
		if(isClick)
		{
			texIndex=1;
		}
		Accelerator.guiTexture.texture=mt_AccelTexture[texIndex];
	}
}
