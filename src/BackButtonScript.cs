/*
 * On pointer down, plays the menu sound and returns to whichever state was active before the
 * current one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BackButtonScript : MonoBehaviour,IPointerDownHandler {
	
	public void OnPointerDown(PointerEventData eventData)
	{
		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
		toPreviousState();
	}

	public void toPreviousState()
	{
		StateManager.instance.nextState(StateManager.instance.previousState.stateName);
	}
}
