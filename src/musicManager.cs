/*
 * Plays one clip from availableClips through the attached AudioSource, starting with the first
 * clip on Awake and stepping forward on request; the static instance is looked up in the scene on
 * first use.
 */
using UnityEngine;

public class musicManager : MonoBehaviour
{

	private static musicManager musicManagerInstance;
	private musicManager() { }

	public static musicManager instance
	{
		get
		{
			if (musicManagerInstance == null)
			{
				musicManagerInstance = FindObjectOfType<musicManager>();
			}
			return musicManagerInstance;
		}
	}

	public AudioClip[] availableClips;
	private AudioSource currentAudioSource;
	public int currentTrackNumber;

	private UnityEngine.UI.Text buttonText;



	void Awake()
	{
		currentAudioSource = GetComponent<AudioSource>();
		playTrack(0);
	}



	public void playTrack(int trackNumber)
	{
		currentAudioSource.Stop();
		currentAudioSource.clip = availableClips[trackNumber];
		currentAudioSource.Play();
		currentTrackNumber = trackNumber;
	}



	public void nextSong()
	{
		// The modulo wraps around, so with 3 clips track 2 advances to 0.
		var newTrackNumber = (currentTrackNumber + 1) % availableClips.Length;
		playTrack(newTrackNumber);
	}



	public void setPitch(float pitch)
	{
		audio.pitch = pitch;
	}
}
