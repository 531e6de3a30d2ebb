/*
 * Attaches a trail renderer instance under container and hides the trail whenever no platforms are
 * left to draw.
 */
using UnityEngine;

public class trailScript : MonoBehaviour{

    PlatformsManager platformManager;

    public GameObject trailRenderer;
    private GameObject trailRendererInstance;

    public Transform container;

    void Awake(){
        platformManager = PlatformsManager.instance;
        activateTrail();
    }

    void Update(){
        if (trailRendererInstance == null)
            return;
        if (platformManager.platformsLeft == 0){
            // A time of 0 makes the trail vanish at once, and 0.5 restores a half-second tail.
            trailRendererInstance.GetComponent<TrailRenderer>().time = 0;
        }else{
            trailRendererInstance.GetComponent<TrailRenderer>().time = 0.5f;
        }
    }

    public void activateTrail()
    {
        // The old instance is destroyed first, so repeated calls leave only one trail attached.
        Destroy(trailRendererInstance);
        trailRendererInstance = (GameObject) Instantiate(trailRenderer);
        trailRendererInstance.transform.parent = container;
        // Zero local position puts the trail exactly on the container.
        trailRendererInstance.transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// After this, Update leaves the trail alone until activateTrail runs again.
    /// </summary>
    public void desactivateTrail()
    {
        Destroy(trailRendererInstance);
    }

}
