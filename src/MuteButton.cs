/*
 * Toggles all audio from a mesh button: each release flips the music and sound sources between
 * silent and their playing volumes and swaps the button material to match. Awake starts the button
 * on the unmuted material.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MuteButton : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {

	public musicManager music;
	public SoundManager sound;

	public Sprite[] sprites;
	public MeshRenderer meshRenderer;
	public Material mutedMaterial;
	public Material unmutedMaterial;
	private Color tintedColor = new Color(200f/255f,200f/255f,200f/255f,1f);
	private Color regularColor = new Color(1f,1f,1f,1f);

	private void Awake()
	{
		meshRenderer.material = unmutedMaterial;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
		meshRenderer.material.color = tintedColor;
	}

	
	public void OnPointerUp(PointerEventData eventData)
	{
		meshRenderer.material.color = regularColor;
		mute();
	}

	private void mute()
	{
		// Music volume alone decides the current state; unmuting restores music to 0.1 and effects
		// to 1.
		if(music.audio.volume == 0f) {
			music.audio.volume = 0.1f;
			sound.audio.volume = 1f;
			meshRenderer.material = unmutedMaterial;
		} else {
			music.audio.volume = 0f;
			sound.audio.volume = 0f;
			meshRenderer.material = mutedMaterial;
		}
	}
}
