using UnityEngine;

/// <summary>
/// Shows car buttons, dims locked ones and opens the selected level with an unlocked car through the
/// loading scene.
/// </summary>
public class CarSelectionManager : MonoBehaviour 
{
	private int mi_EnabledCarsCount=1;
	public GameObject[] CarDatas;

	public Camera _UICamera;

	void Start () 
	{
		// Car 1 is always open, even before any count is saved.
		mi_EnabledCarsCount=Mathf.Max(1,PlayerPrefs.GetInt(GlobalVariables.g_sEnabledCarCount));
		// Buttons are 1-based: CarDatas[i-1] is car i, and locked ones are drawn at 35% alpha.
		for(int i=1;i<=CarDatas.Length;i++)
		{
			if(i>mi_EnabledCarsCount)
			{
				GameObject go=CarDatas[i-1];
				Color c=go.GetComponent<SpriteRenderer>().color;
				go.GetComponent<SpriteRenderer>().color=new Color(c.r,c.g,c.b,0.35f);
			}
		}
	}

	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Collider2D col=Physics2D.OverlapPoint (_UICamera.ScreenToWorldPoint(Input.mousePosition));
			if(col && col.gameObject.GetComponent<ButtonTouchAnimation>())
				col.gameObject.GetComponent<ButtonTouchAnimation>().OnButtonAnimation();
		}

		if(Input.GetMouseButtonUp(0))
		{
			Collider2D collider=Physics2D.OverlapPoint (_UICamera.ScreenToWorldPoint(Input.mousePosition));
			if(!collider)
				return;

			if(collider.name==GlobalVariables.LvlSelButton)
				ClickEventHandler.Instance.clickEventForButtons(collider.name);
			else
				OnCarButtonClick(collider.name);
		}
	}

	void OnCarButtonClick(string BtnName)
	{
		// Every collider but the back button must be named by its car number.
		int i=int.Parse(BtnName);
		if(i>mi_EnabledCarsCount)
			return;
		SoundManager.Instance.OnButtonClickPlaySound();
		GlobalVariables.g_iSelectedCar=i;
		GlobalVariables.g_sSelectedSceneName="Level"+GlobalVariables.g_iSelectedLEvel;
		Application.LoadLevel("LoadingScene");
	}
}
