/*
 * Plays a death animation for 1.5 seconds through an Animator bool flag.
 */
using UnityEngine;

public class DeathAnimManager : MonoBehaviour {

    public Animator deathAnimator;

    public void playDeathAnim(){
        // Negating the parent's local angles cancels a rotation about z only, so the animation is
        // shown unrotated.
        transform.localEulerAngles = -transform.parent.localEulerAngles;
        deathAnimator.SetBool("playAnim", true);
        // Invoke looks the method up by this name string and runs on scaled time.
        Invoke("stopDeathAnim", 1.5f);
    }

    private void stopDeathAnim(){
        deathAnimator.SetBool("playAnim", false);
    }


}
