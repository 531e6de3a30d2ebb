/*
 * Runs the timed forge sequence for a helmet upgrade. playForgeAnim shows a raycast-blocking
 * background, starts the blacksmith, bellow and smoke animators, and schedules a hammer sound.
 * Update counts real time while isPlaying and, after animationTime seconds, calls stopForgeAnim.
 * That method stops the three animators, raises the current upgrade button's helmet level, checks
 * shop achievements, plays the aura with a clang, and hides the background one second later. Each
 * animator is driven by a playAnim/stopAnim bool pair that is always set to opposite values.
 */
using UnityEngine;

public class ForgeAnimManager : MonoBehaviour 
{	
	public Animator bellowAnimator;
	public Animator blacksmithAnimator;
	public Animator smokeAnimator;

	public bool isPlaying;
	public float animationTime;
	private float timeElapsed;

	public GameObject preventRayCastBackground;

	public Animator auraAnimator;

	void Awake() {}
	void Update() {
		if (isPlaying) {
			// Unscaled time keeps the countdown running even when TimeManager has set
			// Time.timeScale to 0 or to slow motion.
			timeElapsed += Time.unscaledDeltaTime;
			// With animationTime 2, the sequence ends on the first frame at which 2 real seconds
			// have passed.
			if (timeElapsed >= animationTime) {
				isPlaying = false;
				// The counter is reset so that the next playForgeAnim call starts timing from
				// zero.
				timeElapsed = 0;
				stopForgeAnim();
			}
		}
	}

	void playBlacksmithAnim () {
		blacksmithAnimator.SetBool ("playAnim", true);
		blacksmithAnimator.SetBool ("stopAnim", false);
	}
	void stopBlacksmithAnim () {
		blacksmithAnimator.SetBool ("playAnim", false);
		blacksmithAnimator.SetBool ("stopAnim", true);
	}
	void playBellowAnim () {
		bellowAnimator.SetBool ("playAnim", true);
		bellowAnimator.SetBool ("stopAnim", false);
	}
	void stopBellowAnim () {
		bellowAnimator.SetBool ("playAnim", false);
		bellowAnimator.SetBool ("stopAnim", true);
	}
	void playSmokeAnim () {
		smokeAnimator.SetBool ("playAnim", true);
		smokeAnimator.SetBool ("stopAnim", false);
	}
	void stopSmokeAnim () {
		smokeAnimator.SetBool ("playAnim", false);
		smokeAnimator.SetBool ("stopAnim", true);
	}

	void playAuraAnim () {
		auraAnimator.SetBool ("playAnim", true);
		auraAnimator.SetBool ("stopAnim", false);
		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["clang"]);
		Invoke ("stopAuraAnim", 1f);
	}
	void stopAuraAnim () {
		auraAnimator.SetBool ("playAnim", false);
		auraAnimator.SetBool ("stopAnim", true);
	}

	public void playForgeAnim() {
		preventRayCastBackground.SetActive (true);
		isPlaying = true;
		playBlacksmithAnim ();
		playBellowAnim ();
		playSmokeAnim ();
		Invoke ("playSounds", 0.25f);
	}

	void playSounds() {
		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["hammer"]);
	}

	/// <summary>
	/// Each call applies the upgrade once, so calling it directly as well as through the timer
	/// upgrades the helmet twice.
	/// </summary>
	public void stopForgeAnim() {
		stopBellowAnim ();
		stopBlacksmithAnim ();
		stopSmokeAnim ();

		HelmetManager.instance.currentUpgradeButton.increaseHelmetLevel ();
		AchievementsManager.instance.manageShopAchievements ();
		playAuraAnim ();

		// The background stays up one more second, which blocks clicks while the aura plays.
		Invoke ("removePreventRayCastBackground", 1);
	}

	void removePreventRayCastBackground() {
		preventRayCastBackground.SetActive (false);
	}
}
