using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour 
{

	static public Dictionary<string, AudioClip> soundEffects;
	static public AudioSource audioSource;
	
	void Start () 
	{
		//create a dictionary and populate it with audio components from within
		soundEffects = new Dictionary<string, AudioClip>(); 
		audioSource = GetComponent<AudioSource> ();
		AudioSource[] source = gameObject.GetComponentsInChildren<AudioSource>();
		foreach (AudioSource clip in source){ 
			// Keyed by GameObject name, this object included. With a duplicate name, the clip
			// found last wins.
			soundEffects[clip.gameObject.name] = clip.clip; 
			//make this object persisted
			DontDestroyOnLoad(clip);
		}
	}
}
