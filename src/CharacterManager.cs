/*
 * Keeps one spawned copy of the player's ball prefab in the scene: Awake spawns the default prefab
 * at initialPos, and replaceCurrentCharacter swaps it for another prefab. Other scripts reach it
 * through the static instance property, which finds the scene object on first use.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour
{	
	static private CharacterManager characterManagerInstance;
	public GameObject inGameCurrentBall;
	public GameObject inGameBallDefault;
	public GameObject inGameCurrentBallInstance;

	public Vector3 initialPos;

	//the singleton CharacterManager is instantiate on first use
	static public CharacterManager instance {
		get {
			// Searches the scene only while the cached reference is null; with no CharacterManager
			// in the scene it returns null.
			if(characterManagerInstance == null)
				characterManagerInstance = FindObjectOfType<CharacterManager> ();
			return characterManagerInstance;
		}
	}

	private CharacterManager() {}
	
	void Awake() {
		inGameCurrentBall = inGameBallDefault;
		inGameCurrentBallInstance = (GameObject) Instantiate(inGameCurrentBall, initialPos, Quaternion.identity);
	}

	/// <summary>
	/// Destroys the old clone before spawning the new one at the same initialPos, so one ball
	/// exists at a time; inGameCurrentBall records the prefab, not the clone.
	/// </summary>
	public void replaceCurrentCharacter(GameObject newCharacter){
		//remove old character
		Destroy(inGameCurrentBallInstance);
		//instantiate new
		inGameCurrentBallInstance = (GameObject) Instantiate(newCharacter, initialPos, Quaternion.identity);
		//update current character state
		inGameCurrentBall = newCharacter;
	}
}
