/*
 * Holds game-wide static state and constants shared across scenes: touch and collision flags, the
 * selected car and level, button name strings, car prices, and the PlayerPrefs key names under
 * which settings and progress are saved.
 */
using UnityEngine;

public static class GlobalVariables
{
	public static bool g_bIsOnCollision;
	public static bool g_bIsGamePlayButtonTouchEnabled  = true;

	public static bool g_bCarSelectionPageRotation;
	/// <summary>
	/// Button identifiers are const strings, so they are fixed at compile time, unlike the static
	/// strings below.
	/// </summary>
	public const string WhatsAppButton = "WhatsAppButton";
	public const string GPlusButton = "GPlusButton";
	public const string FBShareButton = "FBShareButton";
	public const string MessangerButton = "FBMessangerButton";
	public const string TwitterButton = "TwitterButton";
	public const string MoreGamesButton = "MoreGamesButton";
	public const string RetryButton = "RetryButton";
	public const string LvlSelButton = "LevelSelectionButton";

	public const string ResumeButton = "ResumeButton";
	public const string NextLevel = "NextLevel";
	public const string HomeButton = "HomeButton";

	public static int g_iSelectedCar = 1;
	public static int g_iCostForCar1 = 0;

	public static int  g_iSelectedLEvel = 1;
	
	public static string g_sSelectedSceneName = string.Empty;
	public static string g_sSoundCheck = "CheckIsSoundEnabled";
	/// <summary>
	/// GameConfigs2015.onPromoCode writes these two key names, setting them to the totals below to
	/// unlock every car and level.
	/// </summary>
	public static string g_sEnabledCarCount = "CarEnabledInGame";
	public static string g_SLevelsEnabled = "TotalLevelsEnabledInGame";
	public static int    g_iTotalLevelInGame  =15 ;
	public static int    g_iTotalCarsInGame  = 5;
	/// <summary>
	/// Car prices rise by 100 per car, from 0 for car 1 to 400 for car 5, which matches
	/// g_iTotalCarsInGame.
	/// </summary>
	public static int    g_iCostForCar2  = 100;
	public static int    g_iCostForCar3  = 200;
	public static int    g_iCostForCar4  = 300;
	public static int    g_iCostForCar5  = 400;

	public static string g_sLevelBestScore = "LevelBestScore";
	public static string g_sStarAchievedInLevel = "TotalStarsAchievedInLevel";



}
