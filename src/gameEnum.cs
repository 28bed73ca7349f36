/*
 * Holds shared public static strings, such as score, coin and truck-unlock names, which other code
 * reads through the class name without needing an instance. The fields aren't readonly, so any
 * code can reassign them.
 */
using UnityEngine;

public class gameEnum : MonoBehaviour
{
	public static string Score="Score";
	public static string LevelsUnlocked="levels_4";
	public static string Truck2UnLocked="truck2_1";
	public static string Truck3UnLocked="truck3_1";
	public static string Truck4UnLocked="truck4_1";
	public static string Truck5UnLocked="truck5_1";
	public static string Truck6UnLocked="truck6_1";
	public static string Truck7UnLocked="truck7_1";
	public static string NoAds = "NoAds";
	public static string gplusclicked = "gplus";
	/// <summary>
	/// The value here is the text "false", not a boolean.
	/// </summary>
	public static string kkfbclicked = "false";
	public static string Distance = "Distance";
	public static string Coins = "Coins";
	public static string Keys = "Keys";
	public static string missionsUnlocked = "missionsUnlocked";

	// Use this for initialization
	void Start ()
	{

	}
}
