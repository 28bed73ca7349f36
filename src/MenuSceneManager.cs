/*
 * Keeps one of the menu, settings and store pages active and exposes itself through the static
 * mInstance so that page handlers can switch pages. A switch first disables camera movement
 * through the menu page's handler, then deactivates all three pages, then activates the chosen
 * one. Only a switch to the menu page restores touch camera control.
 */
using UnityEngine;

public class MenuSceneManager : MonoBehaviour {


	
	public GameObject mg_MenuPage;
	public GameObject mg_SettingsPage;
	public GameObject mg_StorePage;
	
	
	/// <summary>
	/// Set in Awake, so callers must run after this object's Awake.
	/// </summary>
	public static MenuSceneManager mInstance;
	
	public eSELECTEDPAGE mSelectedPAGE;
	// Use this for initialization
	void Awake()
	{
		mInstance = this;
	}
	void Start () {
		mg_MenuPage.SetActive(true);
		mg_SettingsPage.SetActive(false);
		mg_StorePage.SetActive(false);
	}
	
	
	public void EnablePage(eSELECTEDPAGE selectedPage)
	{
		mSelectedPAGE = selectedPage;
		disableCameraMovement();
		mg_SettingsPage.SetActive(false);
		mg_MenuPage.SetActive(false);
		mg_StorePage.SetActive(false);
		switch (mSelectedPAGE) {
		case eSELECTEDPAGE.Menu:
			mg_MenuPage.SetActive(true);
			enableCameraMovement();
			break;
		case eSELECTEDPAGE.Settings:
			mg_SettingsPage.SetActive(true);
			break;
		case eSELECTEDPAGE.Store:
			mg_StorePage.SetActive(true);
			break;
		default:
			break;
		}
	}
	void disableCameraMovement()
	{
		mg_MenuPage.GetComponent<MenuPageHandler>().disableCameraMovement();
	}
	void enableCameraMovement()
	{
		mg_MenuPage.GetComponent<MenuPageHandler>().removeLookAtAndAddCameraMovement();
	}
}
