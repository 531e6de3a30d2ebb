/*
 * Restarts a run: restores the character, banks the run money without animation and enters InGame,
 * then resets that state's camera and the platforms.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ReplayButtonScript : MonoBehaviour {
	
	public void Replay()
	{
		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
		CharacterManager.instance.replaceCurrentCharacter( CharacterManager.instance.inGameCurrentBall );
		MoneyManager.instance.transferRunToBankMoneyTotalNoAnim();
		StateManager.instance.nextState("InGame");
		StateManager.instance.currentState.stateCamera.GetComponent<CameraScript>().reset();
		PlatformsManager.instance.reset();
	}
}
