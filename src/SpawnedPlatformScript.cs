/*
 * Drives a placed platform: on enable it picks the sprite for the current world, turns its edge
 * collider off and caches the camera's SwipeGesture and the PlatformsManager. A ball touching it
 * destroys the platform's parent and gives one platform back. A ball entering its trigger while
 * moving left near the screen's left edge sends the platform back to the pool and throws the ball
 * back to the right.
 */
using UnityEngine;

public class SpawnedPlatformScript : MonoBehaviour
{
    public Sprite[] worldPlatforms;
    WorldManager worldManager;
    int worldNumber;

    public SpriteRenderer spriteRenderer;

    SwipeGesture swipeGesture;

    PlatformsManager platformManager;

    public EdgeCollider2D edgeCollider;
    Camera currentCamera;
    bool usedUp;

    void OnEnable()
    {
        worldManager = WorldManager.instance;
        worldNumber = worldManager.actualCurrentWorldNumber;
        // Sprites are indexed from world 1, so world 2 uses worldPlatforms[1].
        spriteRenderer.sprite = worldPlatforms[worldNumber - 1];
        currentCamera = StateManager.instance.currentState.stateCamera;
        swipeGesture = currentCamera.GetComponent<SwipeGesture>();
        edgeCollider = GetComponent<EdgeCollider2D>();
        edgeCollider.enabled = false;
        platformManager = PlatformsManager.instance;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // A contact consumes the platform, resets the water bounce chain and gives one platform
        // back, once: leaving that same contact does it no second time.
        if (coll.gameObject.CompareTag("Ball"))
        {
            usedUp = true;
            Destroy(transform.parent.gameObject);
            coll.gameObject.GetComponent<Ball>().consecutiveWaterBounces = 0;
            platformManager.increasePlatformsLeft(1);
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        // Reached only when no entering contact has already consumed the platform.
        if (coll.gameObject.CompareTag("Ball") && !usedUp)
        {
            Destroy(transform.parent.gameObject);
            coll.gameObject.GetComponent<Ball>().consecutiveWaterBounces = 0;
            platformManager.increasePlatformsLeft(1);
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Ball"))
        {
            swipeGesture.setPlatform();
            if (other.rigidbody2D.velocity.x < 0)
            {
                // The edge is a tenth of the screen width in pixels, converted to world x; a
                // 1080-pixel-wide screen gives 108.
                if (other.transform.position.x < StateManager.instance.currentState.stateCamera.ScreenToWorldPoint(new Vector2(Screen.width / 10,0)).x)
                {
                    PoolManager.Despawn(transform.parent.gameObject);
                    Vector2 tempVelocity = other.rigidbody2D.velocity;
                    tempVelocity.x = Mathf.Abs(tempVelocity.x);
                    tempVelocity.y = Mathf.Abs(tempVelocity.y);
                    other.rigidbody2D.velocity = tempVelocity;
                    // The integer Random.Range excludes its maximum, so strength runs from -4 to 3
                    // and the vertical push from -4000 to 3000, applied after the velocity has
                    // been turned right and up.
                    int strength = Random.Range(-4,4);
                    other.rigidbody2D.AddForce(new Vector2(1500, 1000 * strength));
                }
            }
        }
    }

    void OnDisable()
    {
        transform.parent.eulerAngles = new Vector3(0, 0, 0);
        edgeCollider.enabled = false;
    }
}
