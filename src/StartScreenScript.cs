/*
 * Restores the start screen after a cannon launch: OnEnable records the local positions of
 * objectsToReset, and reset puts them back, makes the villagers kinematic again, shows the play
 * button, restores the cannon collider and destroys the cannon's spawned animations.
 */
using UnityEngine;

public class StartScreenScript : MonoBehaviour {

	private GameObject ballInstance;

	public GameObject playButton;
	public GameObject canonTop;
	public GameObject[] objectsToReset;
	public Rigidbody2D[] villagerFixes;

	private Vector3[] posIni;

	void OnEnable()
	{
		posIni = new Vector3[objectsToReset.Length];
		for(int i = 0; i < objectsToReset.Length; i++) {
			posIni[i] = objectsToReset[i].transform.localPosition;
		}
	}
	
	void OnDisable()
	{

	}

	public void reset()
	{
		for(int i = 0; i < objectsToReset.Length; i++) {
			objectsToReset[i].transform.localPosition = posIni[i];
		}
		for(int i = 0; i < villagerFixes.Length; i++) {
			villagerFixes[i].rigidbody2D.isKinematic = true;
		}
		playButton.SetActive(true);
		canonTop.GetComponent<EdgeCollider2D>().isTrigger = false;
		canonTop.GetComponent<CanonScript>().resetAnims();
	}

}
