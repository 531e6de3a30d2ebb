/*
 * Keeps the trigger pointed along its parent's velocity and remembers the Void-tagged collider it
 * is currently inside.
 */
using UnityEngine;

public class collisionDetection : MonoBehaviour{

    public Collider2D imminentCollider;

    void Awake(){
    }

    void Update(){
        transform.localEulerAngles = - transform.parent.eulerAngles;
        // Vector2.Angle is unsigned (0 to 180), so falling straight down gives 0, moving sideways
        // in either direction gives 90, and left and right turns are not told apart.
        transform.localEulerAngles += new Vector3(0, 0, Vector2.Angle(transform.parent.rigidbody2D.velocity.normalized, - Vector2.up));
    }

    void OnTriggerEnter2D(Collider2D other){
        if (other.CompareTag("Void")){
            imminentCollider = other;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Void"))
        {
            // Only one collider is held, so leaving any Void clears it even if another overlapping
            // Void is still inside.
            imminentCollider = null;
        }
    }
}
