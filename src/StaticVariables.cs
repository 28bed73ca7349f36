/*
 * Holds a single public static flag, isBrake, which starts false.
 */
using UnityEngine;

public static class StaticVariables  {

	public static bool isBrake = false;
}
