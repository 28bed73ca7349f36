using UnityEngine;

/// <summary>
/// Plays the engine sound on the car's AudioSource until the level ends.
/// </summary>
public class CarAudioHandler : MonoBehaviour 
{
	public static CarAudioHandler Instance;

	void Awake()
	{
		Instance=this;
	}

	void Start () 
	{
		audio.loop=true;
		audio.Play();
	}

	public void DisableAudioSource()
	{
		audio.Stop();
	}
}
