using UnityEngine;

/// <summary>
/// Holds the worlds of a run in order and moves on to the next one once the score passes the
/// distance at which the current world ends.
/// </summary>
public class WorldManager : MonoBehaviour
{
	static private WorldManager worldManagerInstance;

	public World[] worlds;
	public World currentWorld;
	// 1 in the first world; platform looks and world achievements index by it.
	public int actualCurrentWorldNumber;

	//the singleton WorldManager is instantiate on first use
	static public WorldManager instance {
		get {
			if(worldManagerInstance == null)
				worldManagerInstance = FindObjectOfType<WorldManager> ();
			return worldManagerInstance;
		}
	}

	private WorldManager() {}

	void Awake() {
		// The first world is current even before the first run, since the ball reads its speedRatio.
		currentWorld = worlds[0];
		actualCurrentWorldNumber = 1;
	}

	void Update() {
		// The last world has no end.
		if(actualCurrentWorldNumber < worlds.Length && ScoreManager.instance.getScore() > currentWorld.endDistance) {
			nextWorld(worlds[actualCurrentWorldNumber].worldName);
		}
	}

	/// <summary>
	/// Goes back to before the first world of a run; nextWorld then counts the first world as 1.
	/// </summary>
	public void reset() {
		currentWorld = worlds[0];
		actualCurrentWorldNumber = 0;
	}

	public void nextWorld(string worldName) {
		foreach(World world in worlds) {
			if(world.worldName == worldName)
				currentWorld = world;
		}
		actualCurrentWorldNumber++;
	}
}
