/*
 * Inspector settings for one named clip: volume and pitch in 0..1, looping, and a hidden
 * AudioSource.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
	public string soundName;
	public AudioClip soundClip;

	[Range(0f, 1f)]
	public float soundVolume;

	[Range(0f, 1f)]
	public float soundPitch;

	public bool soundLoop;

	[HideInInspector]
	public AudioSource soundSource;

}
