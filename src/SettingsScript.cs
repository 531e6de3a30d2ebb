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
	}
}
