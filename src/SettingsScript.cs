using UnityEngine;

public class SettingsScript : MonoBehaviour {

	public void displaySettings()
	{
		// Works only from a state that lists "Settings", such as game over.
		StateManager.instance.nextState("Settings");
	}

	public void hideSettings()
	{
		StateManager.instance.nextState("InGame");
		// As replay does, the new run starts with the camera and platforms reset; the camera reset
		// must follow nextState so it reaches the in-game camera.
		StateManager.instance.currentState.stateCamera.GetComponent<CameraScript>().reset();
		PlatformsManager.instance.reset();
	}
}
