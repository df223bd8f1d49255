/*
 * Plays the clip from clips whose name matches, looped, on the AudioSource beside it; Awake makes
 * the latest instance the shared Instance.
 */
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager Instance;

	public AudioClip[] clips;

	void Awake()
	{
		Instance = this;
	}

	public void PlayBgm(string name)
	{
		AudioSource source = GetComponent<AudioSource>();
		source.clip = Array.Find(clips, clip => clip.name == name);
		source.loop = true;
		source.Play();
	}
}
