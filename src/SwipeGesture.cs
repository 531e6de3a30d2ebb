/*
 * Lets the player draw platforms by dragging on this camera's UI surface. A press records its
 * screen point. Once the pointer moves more than 10 pixels, a platform is spawned under the
 * pointer, rotated along the drag, counted against PlatformsManager's stock and added to its list.
 * While the pointer is still held, the platform stays at that spawn point and turns toward the
 * pointer. Releasing the pointer or disabling this object calls setPlatform, which makes the
 * platform opaque and switches on its collider.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SwipeGesture : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    /// <summary>
    /// isSpawning marks that the current press has already produced a platform, and isPressed lasts
    /// from pointer down until setPlatform.
    /// </summary>
    private bool isSpawning;
    private bool isPressed;

	private Vector3 startPosition = Vector3.zero;
	private Vector3 endPosition = Vector3.zero;

    private Vector3 firstStartPosition;

    private PlatformsManager platformManager;
    private GameObject spawningPlatform;

    public GameObject platformToSpawn;

    private Camera attachedCamera;

    public void OnPointerDown(PointerEventData eventData){
        isPressed = true;

        // Both eventData.position and Input.mousePosition are in screen pixels, so they can be
        // subtracted.
        firstStartPosition = eventData.position;
    }
    
    public void OnPointerUp(PointerEventData eventData){
        setPlatform();
    }

	void Awake(){
        platformManager = PlatformsManager.instance;
        attachedCamera = gameObject.GetComponent<Camera>();
	}

	void Update(){
        // A zero time scale means the game is paused, so no drawing happens then.
        if (Time.timeScale > 0)
        {
            // Each press creates at most one platform, and only while platformsLeft is above zero.
            if (!isSpawning && isPressed && platformManager.platformsLeft > 0)
            {
                startPosition = Input.mousePosition;
                
                Vector2 swipe = startPosition - firstStartPosition;
                // The 10-pixel dead zone stops a simple tap from spawning a platform.
                if (swipe.magnitude > 10){

                    float distance = (startPosition - firstStartPosition).magnitude;
                    float sinus = (startPosition.y - firstStartPosition.y) / distance;
                    // Asin gives -90 to 90 degrees. A leftward drag is mirrored to 180 minus that
                    // value, so a drag straight left (sine 0) becomes 180 and a drag up-left at 45
                    // becomes 135.
                    float angle = Mathf.Asin (sinus) * Mathf.Rad2Deg;

                    if (startPosition.x < firstStartPosition.x)
                            angle = -angle + 180;
                    
	                spawningPlatform = (GameObject) Instantiate(platformToSpawn, new Vector3(-1000, -1000, -1000), Quaternion.Euler(0, 0, angle));
	                // Input.mousePosition has z 0, so the depth is forced to -1 on the next line.
	                spawningPlatform.transform.position = attachedCamera.ScreenToWorldPoint(startPosition);

	                spawningPlatform.transform.position = new Vector3(spawningPlatform.transform.position.x, spawningPlatform.transform.position.y, -1);

	                isSpawning = true;

	                platformManager.platformsLeft--;

                    platformManager.listSpawnedPlatforms.Add(spawningPlatform);
                }

			}

			else if (isSpawning && isPressed){
				if (spawningPlatform != null){
                    // startPosition stays at the spawn point while endPosition follows the
                    // pointer, so the platform pivots around where it appeared.
                    endPosition = Input.mousePosition;

                    // Converting again every frame keeps the platform under the same screen point
                    // while the camera moves.
                    spawningPlatform.transform.position = attachedCamera.ScreenToWorldPoint(startPosition);

                    spawningPlatform.transform.position = new Vector3(spawningPlatform.transform.position.x, spawningPlatform.transform.position.y, -1);
                
                    adjustPlatformAngle();
				}
			}
        }
	}

    void setStartPosition(Vector3 position){
        startPosition = position; 
    }

	void adjustPlatformAngle(){
        // A zero vector is taken to mean "not yet set", and two equal points give no direction to
        // rotate toward.
        if (spawningPlatform != null && startPosition != endPosition && startPosition != Vector3.zero && endPosition != Vector3.zero){
            
            Vector3 direction = endPosition - startPosition;
			if (direction.magnitude > 0){
				float distance = (endPosition - startPosition).magnitude;
                float sinus = (endPosition.y - startPosition.y) / distance;
                float angle = Mathf.Asin (sinus) * Mathf.Rad2Deg;

                if (endPosition.x < startPosition.x)
                    angle = -angle + 180;

				spawningPlatform.transform.rotation = Quaternion.Euler(0, 0, angle);
			}
		}
	}

    void OnDisable(){
        setPlatform();
    }

    public void setPlatform(){

        // The flags are cleared first, so the next press can start a new platform even if this one
        // never spawned.
        isSpawning = false;
        isPressed = false;

        // spawningPlatform is not cleared, so a later call such as OnDisable after a release
        // applies the same settings to the last platform again.
        if (spawningPlatform != null){
	        // The prefab needs children named platform, with a SpriteRenderer, and boxCollider,
	        // with a SpawnedPlatformScript.
	        Transform platformFill = spawningPlatform.transform.FindChild("platform");
	        SpawnedPlatformScript platformCollider = spawningPlatform.transform.FindChild("boxCollider").GetComponent<SpawnedPlatformScript>();
	        
            Color color = platformFill.GetComponent<SpriteRenderer>().color;
            color.a = 1;
	        platformFill.GetComponent<SpriteRenderer>().color = color;

	        // The edge collider is enabled only here, once the platform is placed.
	        platformCollider.edgeCollider.enabled = true;
        }
    }
}
