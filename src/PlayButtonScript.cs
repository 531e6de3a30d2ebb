/*
 * Starts a game from the start screen: releasing the button hides it, sets off the cannon and
 * raises a background that blocks further raycasts. Three seconds later it switches to InGame and
 * resets the camera and platforms.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayButtonScript : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {
	
	public CanonScript canonScript;
	public GameObject preventRayCastBackground;
	
	public SpriteRenderer targetSprite;
	private Color tintedColor = new Color(200f/255f,200f/255f,200f/255f,1f);
	private Color regularColor = new Color(1f,1f,1f,1f);

	public void OnPointerUp(PointerEventData eventData)
	{
		targetSprite.color = regularColor;
		onButtonClicked();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
		targetSprite.color = tintedColor;
	}

	public void onButtonClicked()
	{
		gameObject.SetActive(false);
		canonScript.detonate();
		preventRayCastBackground.SetActive(true);
		Invoke("playGame", 3f);
	}
	
	public void playGame()
	{
		StateManager.instance.nextState("InGame");
		// This runs after nextState, so currentState is already InGame and its camera is the one
		// that gets reset.
		StateManager.instance.currentState.stateCamera.GetComponent<CameraScript>().reset();
		PlatformsManager.instance.reset();
	}
}
