/*
 * Leaves a run for the start menu: restores the in-game character, hides its instance, resets the
 * platforms and banks the run money without animation, then switches state.
 */
using UnityEngine;

public class MenuButtonScript : MonoBehaviour {

	public void toMenu()
	{
		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
		CharacterManager.instance.replaceCurrentCharacter( CharacterManager.instance.inGameCurrentBall );
		CharacterManager.instance.inGameCurrentBallInstance.SetActive(false);
		PlatformsManager.instance.reset();
		MoneyManager.instance.transferRunToBankMoneyTotalNoAnim();

		StateManager.instance.nextState("StartMenu");
	}
}
