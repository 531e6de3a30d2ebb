/*
 * Both buttons play the menu sound; pause enters the Pause state and resume returns to the state
 * that preceded it.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {
	
	public void resumeGame()
	{
		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
		StateManager.instance.nextState(StateManager.instance.previousState.stateName);
	}
	
	public void pauseGame()
	{
		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
		StateManager.instance.nextState("Pause");
	}
}
