/*
 * Drives the player's ball for one run. Awake resets the run state and pushes the ball down and to
 * the right. Each frame, Update reapplies helmet and world modifiers when they change and keeps
 * the velocity near a target horizontal speed. It also turns forward distance from the first
 * contact into score and high score, and ends the run once the ball leaves the view. The target
 * speed is derived from the velocity measured after launch, then scaled by the helmet speed bonus
 * and the world speed ratio.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ball : MonoBehaviour {

    public float   speedGainPerBounce;
    public float   initialForce;
    public float   maximumSpeedX;
    public float   minimumSpeedY;
    public float   maximumSpeedY;
    public float   requiredSpeedX;
    public float   baseRequiredSpeed;
    public float   bestDistanceTravelled;
    public bool    isFollowable;
    public float   dangerLevel;
    public bool    hasCollided;
    public bool    hasStarted;
    public bool    isInDanger;
    private bool    oldIsInDanger;
    private float   timeInDanger;
    /// <summary>
    /// Horizontal position at the first contact; all distance and score are measured from here.
    /// </summary>
    private float   xPosIni;

    public GameObject faceGood;
    public GameObject faceBad;
    public GameObject dangerBlur;
    
    private bool    isDead;
    private float critical_velocity_x;
    /// <summary>
    /// Only x is read: after the 1% boost, a horizontal speed still under 15 gets doubled.
    /// </summary>
    private Vector2 criticalVelocityMin;

    public PlatformsManager platformManager;

    public bool forceAngularVelocity;

    public Camera              currentCamera;

    public Vector3 warpReturnPosition;

    public int consecutiveWaterBounces;         // For achievements
    public bool isInsideWater;                  // For achievements

	private float baseScale;

	private int oldHelmetLevel;
	private int oldActualWorldNumber;

    // Use this for initialization
    void Awake () {
        ScoreManager.instance.isNewHighscore = false;

        currentCamera = StateManager.instance.currentState.stateCamera;
        bestDistanceTravelled    = 0;
        platformManager = PlatformsManager.instance;

        isFollowable             = false;
        rigidbody2D.isKinematic  = false;
        hasStarted               = false;
        hasCollided              = false;
        isDead                   = false;
        xPosIni = 0f;

        isInDanger = false;
        oldIsInDanger = isInDanger;
        dangerLevel = 0;

        GetComponent<trailScript>().activateTrail();
        criticalVelocityMin = new Vector2(15, 15);
		// baseScale must be captured before applyHelmetChanges rescales the transform, or the
		// helmet size bonus would compound on an already scaled value.
		baseScale = transform.localScale.x;

        applyInitialForce();
		applyHelmetChanges();
		// Snapshots that Update compares against to detect a helmet level or world change.
		oldHelmetLevel = HelmetManager.instance.currentHelmet.inGameLevel;
		oldActualWorldNumber = WorldManager.instance.actualCurrentWorldNumber;
    }

    // Update is called once per frame
    void Update () {
		if(oldHelmetLevel != HelmetManager.instance.currentHelmet.inGameLevel)
		{
			onHelmetLevelChanged();
		}

		if(oldActualWorldNumber != WorldManager.instance.actualCurrentWorldNumber)
		{
			onWorldChanged ();
		}

	// requiredSpeedX stays 0 until a nonzero x velocity is measured, so this derivation repeats
	// every frame until then. With base 10, a 20% helmet bonus and ratio 1, required is 12, the
	// clamp limit is 24 and maximumSpeedX is 15.6.
	if(requiredSpeedX == 0) {
		baseRequiredSpeed = rigidbody2D.velocity.x;
		requiredSpeedX = baseRequiredSpeed * (1f +HelmetManager.instance.currentHelmet.speedIncrease/100f) * WorldManager.instance.currentWorld.speedRatio;
		critical_velocity_x = 2f*requiredSpeedX;
		maximumSpeedX = requiredSpeedX*1.30f;
	}

    #region update status
        // Moving left stops camera following until a new best distance sets it again.
        if (rigidbody2D.velocity.x < 0 && isFollowable)
            isFollowable = false;
    
        // The ball must first enter the view, so a spawn position off screen does not end the run
        // at once.
        if (!hasStarted
            && isInsideScreen(currentCamera.WorldToScreenPoint(transform.position)))
            hasStarted = true;

        // Speed limits, scoring and danger only start after the first contact.
        if (hasCollided) {
            applySpeedConstraints();
            updateBestDistanceTravelled();

            dangerLevel = getDangerLevel();
            if (dangerLevel > 0)
                isInDanger = true;
            else
                isInDanger = false;

            if (oldIsInDanger != isInDanger) {
                oldIsInDanger = isInDanger;
            }
        }

        // isDead makes this fire once, since gameOver sets it.
        if (!isDead && hasStarted && !isInsideScreen (currentCamera.WorldToScreenPoint (transform.position))) {
            gameOver ();
        }

    #endregion update status
    }

	void onHelmetLevelChanged()
	{
		oldHelmetLevel = HelmetManager.instance.currentHelmet.inGameLevel;
		applyHelmetChanges ();
	}

	void applyHelmetChanges()
	{
		Helmet bonusHelmet = HelmetManager.instance.currentHelmet;
		rigidbody2D.gravityScale = bonusHelmet.gravityScale;
		transform.localScale = new Vector3 (baseScale*(1+bonusHelmet.sizeIncrease/100f),baseScale*(1+bonusHelmet.sizeIncrease/100f),1);
		// From Awake, baseRequiredSpeed is still 0, so this leaves requiredSpeedX at 0 for Update
		// to derive. Later calls rescale the target, but the clamp limit and maximumSpeedX keep
		// their first values.
		requiredSpeedX = baseRequiredSpeed * (1f +bonusHelmet.speedIncrease/100f) * WorldManager.instance.currentWorld.speedRatio;
	}

	void onWorldChanged()
	{
		oldActualWorldNumber = WorldManager.instance.actualCurrentWorldNumber;
		
		Helmet bonusHelmet = HelmetManager.instance.currentHelmet;
		requiredSpeedX = baseRequiredSpeed * (1f +bonusHelmet.speedIncrease/100f) * WorldManager.instance.currentWorld.speedRatio;
	}

    public void gameOver()
    {
        isDead = true;
        rigidbody2D.isKinematic = true;

        // Keeps a lifetime death count across runs.
        PlayerPrefs.SetInt("deathNumber", PlayerPrefs.GetInt("deathNumber") + 1);

        if (PlayerPrefs.GetFloat("HighScore") > 0)
        {

            // Submits the stored best score, not this run's distance.
            LeaderBoardsManager.instance.addScoreToLeaderboards((int)PlayerPrefs.GetFloat("HighScore"));
        }

        // The state check stops a second switch if the game already left the InGame state.
        if(StateManager.instance.currentState.stateName == "InGame")
            StateManager.instance.nextState("GameOver");
    }

    void OnCollisionEnter2D(Collision2D collision) {

		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["bounce"]);

		// Any non-water contact resets the water-bounce streak.
		if(collision.gameObject.CompareTag("Water"))
			consecutiveWaterBounces++;
		else
			consecutiveWaterBounces = 0;

		platformManager.increasePlatformsLeft(1);

        // Whichever of enter or exit comes first sets the distance origin.
        if (!hasCollided) {
            hasCollided = true;
            xPosIni = transform.position.x;			
		}


		AchievementsManager.instance.runBounceNumber ++;
    }

    void OnCollisionExit2D(Collision2D collision) {
        if (!hasCollided) {
            hasCollided = true;
            xPosIni = transform.position.x;
        }
    }


    void manageMoney()
    {
        // One coin per 1000 points plus 10; a score of 2500 gives 12.
        int moneyGiven = 10 + (int)ScoreManager.instance.getScore() / 1000;
        MoneyManager.instance.increaseRunMoney(moneyGiven);
    }


    void applyInitialForce() {
        float x_force, y_force;
        x_force = initialForce;
        y_force = -initialForce;
        // Scaling by mass makes the resulting velocity change the same whatever the body's mass.
        rigidbody2D.AddForce(new Vector2(x_force * rigidbody2D.mass, y_force * rigidbody2D.mass));
    }

    void applySpeedConstraints() {
        //Rotation Management
        if (forceAngularVelocity)
            rigidbody2D.angularVelocity = - rigidbody2D.velocity.x * 2 * Mathf.PI;
        
        
        //X velocity constraints
        if (Mathf.Abs(rigidbody2D.velocity.x) > requiredSpeedX * 1.05f)
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * .99f, rigidbody2D.velocity.y);
        else if (Mathf.Abs(rigidbody2D.velocity.x) < requiredSpeedX * .95f) {
         
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * 1.01f, rigidbody2D.velocity.y);

            // Small problem getting stuck with x velocity = 0
            if (Mathf.Abs(rigidbody2D.velocity.x) < criticalVelocityMin.x)
                rigidbody2D.velocity += new Vector2(rigidbody2D.velocity.x, 0);
        }
        
        
        //Y velocity constraints
        if (Mathf.Abs(rigidbody2D.velocity.y) < minimumSpeedY)
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, rigidbody2D.velocity.y * 1.01f);
        else if (Mathf.Abs(rigidbody2D.velocity.y) > maximumSpeedY)
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, rigidbody2D.velocity.y * .99f);
        
        
        //Maximum counterweight
        rigidbody2D.velocity = new Vector2(Mathf.Clamp(rigidbody2D.velocity.x, - critical_velocity_x, critical_velocity_x), rigidbody2D.velocity.y);
    }

    void updateBestDistanceTravelled() {
        if (rigidbody2D.velocity.x > 0) {
            // Only a new maximum updates the score, so backtracking never lowers it.
            if (transform.position.x - xPosIni > ScoreManager.instance.getScore()) {
                bestDistanceTravelled = transform.position.x - xPosIni;
                ScoreManager.instance.setScore(bestDistanceTravelled);
                isFollowable = true;
            }
        }
        
        if (bestDistanceTravelled > ScoreManager.instance.getHighScore())
            ScoreManager.instance.setHighScore(bestDistanceTravelled);
    }

public bool isInsideScreen(Vector2 screenPosition) {
        // Off screen means below the bottom edge or beyond a margin of a twentieth of the width
        // past the left edge. For a width of 1080, that is x below -54. The top and right edges
        // are not checked.
        if ( screenPosition.y < 0  || screenPosition.x < - Screen.width/20)
            return false;

        return true;
    }

    private float getDangerLevel() {
        float dangerLevel, dangerLevelMax = 0.95f;

        if (rigidbody2D.velocity.x < 0) {
            // Only when moving left. At the left edge the level is 0.95, at 23% of the width it is
            // 0.475, and past 46% it is negative, which counts as no danger.
            dangerLevel = dangerLevelMax * (1 - 0.5f * (currentCamera.WorldToScreenPoint(transform.position).x/ Screen.width) / 0.23f);
            if (dangerLevel > dangerLevelMax)
                dangerLevel = dangerLevelMax;
        
        }
        else
            dangerLevel = 0;

        return dangerLevel;
    }
}
