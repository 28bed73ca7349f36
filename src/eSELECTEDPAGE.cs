/// <summary>
/// Names which of the menu scene's three pages is selected.
/// </summary>
public enum eSELECTEDPAGE
{
	Menu,
	Settings,
	Store
}
