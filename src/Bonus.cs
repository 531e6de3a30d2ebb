/*
 * Base for pickups that the ball collects by touching them; subclasses override applyBonusEffect.
 */
using UnityEngine;

public class Bonus : MonoBehaviour
{

    void Awake()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
	{
		// Accepts only colliders whose root object is tagged Ball, and ignores the ball's
		// colliders tagged DetectionTrigger.
		if(other.transform.root.gameObject.CompareTag ("Ball") && !other.CompareTag("DetectionTrigger")){
            applyBonusEffect(other.transform.root.gameObject);
            // Deactivating after the effect means a bonus is applied only once until something
            // re-enables it.
            gameObject.SetActive(false);
		}
	}

    public virtual void applyBonusEffect(GameObject ball){
    }
}
