/*
 * Closes the message popup by deactivating it, with the menu click sound.
 */
using UnityEngine;

public class AppTurboMessagePopUpScript : MonoBehaviour {

	public GameObject messagePopup;

	public void hidePopup()
	{
		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
		messagePopup.SetActive(false);
	}
}
