/*
 * Runs the cannon launch: detonate turns the collider into a trigger and calls fire one second
 * later. fire pushes the cannon with half of canonForce, shakes the camera if it has a
 * CameraShake, spawns the animation prefabs, launches the ball with the full force and frees the
 * villagers. resetAnims destroys the spawned copies.
 */
using UnityEngine;

public class CanonScript : MonoBehaviour {

	public Vector2 canonForce;

	private Camera currentCamera;
	public GameObject ball;
	public GameObject villagers;
	public GameObject[] animations;
	private GameObject[] animationsInstance;
	public GameObject animFolder;

	void Awake()
	{
		currentCamera = StateManager.instance.currentState.stateCamera;
		animationsInstance = new GameObject[animations.Length];
	}

	public void detonate()
	{
		GetComponent<EdgeCollider2D>().isTrigger = true;
		Invoke("fire", 1f);
	}

	public void fire()
	{
		rigidbody2D.AddForce(canonForce*1f/2f);
		if(currentCamera.GetComponent<CameraShake>() != null) {
			currentCamera.GetComponent<CameraShake>().shakeCamera(0.4f, 0.2f);
		}
		playAnim();
		launchBall();
		moveVillagers();
		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["cannon"]);
	}
	
	private void launchBall()
	{
		ball.rigidbody2D.AddForce(canonForce);
	}
	
	private void moveVillagers()
	{
		for(int i = 0, n = villagers.GetComponentsInChildren<Rigidbody2D>().Length; i < n; i++) {
			Rigidbody2D rigid = villagers.GetComponentsInChildren<Rigidbody2D>()[i];
			rigid.isKinematic = false;
			// The vertical push is the force's x times the body's mass, so with x = 10 a villager
			// of mass 2 gets 20.
			rigid.AddForce(new Vector2(0, canonForce.x*rigid.mass));
		}
	}
	
	private void playAnim()
	{
		int idx = 0;
		foreach(GameObject go in animations) {
			animationsInstance[idx] = (GameObject)Instantiate(go);
			animationsInstance[idx].transform.parent = animFolder.transform;
			idx++;
		}
	}
	
	public void resetAnims()
	{
		foreach(GameObject go in animationsInstance) {
			Destroy(go);
		}
	}
}
