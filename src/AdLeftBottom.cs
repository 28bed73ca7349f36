using UnityEngine;

/// <summary>
/// Marks the ad-free button, which GameConfigs2015 finds by this type to show or hide it.
/// </summary>
public class AdLeftBottom : MonoBehaviour 
{
}
