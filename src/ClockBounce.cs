/*
 * Pushes its rigidbody once with initialForce the first time a Ball-tagged collider enters its
 * trigger.
 */
using UnityEngine;

public class ClockBounce : MonoBehaviour {

    public Vector2 initialForce;

    private bool hasBounced;

    void OnEnable(){
        // Cleared on each enable so that a re-enabled object can bounce again.
        hasBounced = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Ball") && !hasBounced){
            addForce(initialForce);
        }
    }
	
    void addForce(Vector2 force){
        rigidbody2D.AddForce(force);
        hasBounced = true;
    }

}
