/*
 * Jitters this object's local position around the position recorded on enable for a given
 * real-time duration, then puts it back. The countdown uses unscaled time, so shakes also play
 * while the game is paused.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{

    private float shakeDuration = 0f;
    private float shakeAmount;
    private Vector3 originalPos;

    private float decreaseFactor = 1.0f;

    void Awake()
    {

    }

    void OnEnable()
    {
        originalPos = transform.localPosition;
    }

    void Update()
    {
        if(shakeDuration > 0){
            // A random point inside a sphere of radius shakeAmount, so the offset can also move
            // along z.
            transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            shakeDuration -= Time.unscaledDeltaTime * decreaseFactor;
        }else{
            shakeDuration = 0f;
            transform.localPosition = originalPos;
        }
    }

    public void shakeCamera(float magnitude, float duration)
    {
        // A new call replaces any shake in progress rather than adding to it.
        shakeDuration = duration;
        shakeAmount = magnitude;
    }

}
