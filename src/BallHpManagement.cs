/*
 * Tracks the ball's hit points and damage reaction. Hit points are filled lazily on the first
 * Update from the helmet's bonus. After a hit, the ball is invulnerable and blinks for
 * phasingTime. Collisions and triggers share the same rules: one-shot hazards kill at once, and
 * normal hazards cost one point and downgrade the helmet unless the ball is invulnerable. Death
 * hides the sprites, freezes the body, records stats and switches to game over after a delay.
 */
using UnityEngine;

public class BallHpManagement : MonoBehaviour {

	public int			hp;
	public float 		phasingTime;

	private float 		phasingTimeElapsed;
	private bool 		isInvulnerable;
	private Camera 		currentCamera;
	public GameObject 	faceGood;
	public GameObject 	faceBad;

    public GameObject sprites;
    public DeathAnimManager deathAnimManager;

	// Use this for initialization
	void Awake () {
		hp = 0;
		phasingTimeElapsed = 0;
		isInvulnerable = false;
	 	currentCamera = StateManager.instance.currentState.stateCamera;
	}
	
	// Update is called once per frame
	void Update () {
		// Awake sets hp to 0, so the first frame fills it: a helmet with hpIncrease 2 gives 3.
		if (hp == 0)
			hp = 1 + HelmetManager.instance.currentHelmet.hpIncrease;

		// The bad face shows while the ball is invulnerable or moving left.
		if (isInvulnerable || rigidbody2D.velocity.x < 0) {
			faceGood.SetActive (false);
			faceBad.SetActive (true);
		} else {
			faceGood.SetActive (true);
			faceBad.SetActive (false);
		}


		if (isInvulnerable) {
			phasingTimeElapsed += Time.deltaTime;

			// When the invulnerability window ends, blinking stops and the next hit counts again.
			if (phasingTimeElapsed > phasingTime) {
				phasingTimeElapsed = 0;
				isInvulnerable = false;
				GetComponent<BlinkManager>().stopBlink ();
			}
		}
	}



	void OnCollisionEnter2D(Collision2D collision) {

		// One-shot hazards ignore invulnerability and remaining hit points.
		if (collision.gameObject.CompareTag("DangerOneShot")) {
            if (currentCamera.GetComponent<CameraShake>() != null)
				currentCamera.GetComponent<CameraShake>().shakeCamera(1.6f, 0.4f);

            playDeathAnimation();

		}
		else if (!isInvulnerable && collision.gameObject.CompareTag("Danger")) {

			// Set before the rest so overlapping hazard contacts in the same window do no further
			// damage.
			isInvulnerable = true;
            if (currentCamera.GetComponent<CameraShake>() != null)
				currentCamera.GetComponent<CameraShake> ().shakeCamera (1.6f, 0.4f);

			hp -= 1;

			//Achievements
			AchievementsManager.instance.noDamageTaken = false;

			//Down grade helmet 
			HelmetManager.instance.currentHelmet.downGrade ();


			if (hp <= 0) {
                playDeathAnimation();
			} else {
				GetComponent<BlinkManager>().startBlink ();
			}

		}
	}
		
	void OnTriggerEnter2D(Collider2D other) {
		// Same handling as in OnCollisionEnter2D, for trigger colliders.
		if (other.CompareTag("DangerOneShot")) {
			if (currentCamera.GetComponent<CameraShake>() != null)
				currentCamera.GetComponent<CameraShake>().shakeCamera(1.6f, 0.4f);

            playDeathAnimation();

		}
		else if (!isInvulnerable && other.CompareTag("Danger")) {

			isInvulnerable = true;
			if (currentCamera.GetComponent<CameraShake>() != null)
				currentCamera.GetComponent<CameraShake>().shakeCamera(1.6f, 0.4f);

			hp -= 1;

			//Achievements
			AchievementsManager.instance.noDamageTaken = false;

			//Down grade helmet
			HelmetManager.instance.currentHelmet.downGrade ();

			if (hp <= 0) {
                playDeathAnimation();
			} else {
				GetComponent<BlinkManager>().startBlink ();
			}

		}
	}

	public void gameOver()
	{
		if(StateManager.instance.currentState.stateName == "InGame")
			StateManager.instance.nextState("GameOver");
	}

    private void playDeathAnimation()
    {
        deathAnimManager.playDeathAnim();
        sprites.SetActive(false);

        rigidbody2D.isKinematic = true;
        PlayerPrefs.SetInt("deathNumber", PlayerPrefs.GetInt("deathNumber") + 1);

        if (PlayerPrefs.GetFloat("HighScore") > 0)
        {

            LeaderBoardsManager.instance.addScoreToLeaderboards((int)PlayerPrefs.GetFloat("HighScore"));
        }

        // The delay leaves 1.5 seconds for the death animation before the state switch.
        Invoke("gameOver", 1.5f);
    }
}
