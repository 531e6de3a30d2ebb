/*
 * Shows the current helmet's sprite at that helmet's level when the object is enabled. If the
 * renderer still has no sprite, Update retries every frame until one appears, and disabling the
 * object resets this retry.
 */
using UnityEngine;
public class StartScreenHelmet : MonoBehaviour
{
    private bool spriteSet;

    void Update()
    {
        if (!this.spriteSet && GetComponent<SpriteRenderer>().sprite == null)
        {
            this.setSprite();
            return;
        }
        this.spriteSet = true;
    }

    void OnDisable()
    {
        this.spriteSet = false;
    }

    void OnEnable()
    {
        this.setSprite();
    }

    private void setSprite()
    {
        Helmet currentHelmet = HelmetManager.instance.currentHelmet;
        if (currentHelmet != null)
        {
            GetComponent<SpriteRenderer>().sprite = currentHelmet.getSpriteFromLevel(currentHelmet.level);
        }
    }
}
