/*
 * Shoves its rigidbody hard to the left when enabled, then adds a small sideways push every time
 * its vertical velocity changes sign.
 */
using UnityEngine;

public class ClockCut : MonoBehaviour {

    private float oldSpeed;

    void OnEnable(){
        rigidbody2D.AddForce(new Vector2(-10000, 0));
    }

    void Update(){
        // Mathf.Sign returns 1 for zero, so with oldSpeed starting at 0 the first frame with
        // downward velocity counts as a change.
        if (Mathf.Sign(oldSpeed) != Mathf.Sign(rigidbody2D.velocity.y)){
            // The push follows the current horizontal direction and scales with mass, so its
            // effect on velocity does not depend on mass.
            rigidbody2D.AddForce (new Vector2(Mathf.Sign(rigidbody2D.velocity.x) * 100 * rigidbody2D.mass, 0));
            oldSpeed = rigidbody2D.velocity.y;
        }
    }
}
