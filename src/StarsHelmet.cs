/*
 * Shows a star-rating sprite for a helmet level. It can draw on a SpriteRenderer, using the linked
 * helmet's current level, or on a UI Image, using a level the caller passes in. Both paths map
 * levels -1 through 4 either to no sprite or to one of the five assigned sprites. Any other value
 * falls back to the level-0 sprite. The renderer path refreshes itself each time the object is
 * enabled, while the Image path runs only when it is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsHelmet : MonoBehaviour
{
    public Helmet helmet;

    public Sprite level0Sprite;

    public Sprite level1Sprite;

    public Sprite level2Sprite;

    public Sprite level3Sprite;

    public Sprite level4Sprite;

    void Awake()
    {
    }

    void OnEnable()
    {
        this.setSpriteFromLevel();
    }

    public void setSpriteFromLevel()
    {
        // With no SpriteRenderer on this object, the method changes nothing.
        if (GetComponent<SpriteRenderer>() != null)
        {
            switch (this.helmet.level)
            {
                // A level of -1 clears the sprite, so no stars are drawn.
                case -1:
                    GetComponent<SpriteRenderer>().sprite = null;
                    break;
                case 0:
                    GetComponent<SpriteRenderer>().sprite = this.level0Sprite;
                    break;
                case 1:
                    GetComponent<SpriteRenderer>().sprite = this.level1Sprite;
                    break;
                case 2:
                    GetComponent<SpriteRenderer>().sprite = this.level2Sprite;
                    break;
                case 3:
                    GetComponent<SpriteRenderer>().sprite = this.level3Sprite;
                    break;
                case 4:
                    GetComponent<SpriteRenderer>().sprite = this.level4Sprite;
                    break;
                default:
                    GetComponent<SpriteRenderer>().sprite = this.level0Sprite;
                    break;
            }
        }
    }

    public void setPopupSpriteFromLevel(int level)
    {
        // The popup path needs an Image instead. It mirrors the mapping above, so a level of 5,
        // for example, reaches the default case and shows the level-0 sprite.
        if (GetComponent<Image>() != null)
        {
            switch (level)
            {
                case -1:
                    GetComponent<Image>().sprite = null;
                    break;
                case 0:
                    GetComponent<Image>().sprite = this.level0Sprite;
                    break;
                case 1:
                    GetComponent<Image>().sprite = this.level1Sprite;
                    break;
                case 2:
                    GetComponent<Image>().sprite = this.level2Sprite;
                    break;
                case 3:
                    GetComponent<Image>().sprite = this.level3Sprite;
                    break;
                case 4:
                    GetComponent<Image>().sprite = this.level4Sprite;
                    break;
                default:
                    GetComponent<Image>().sprite = this.level0Sprite;
                    break;
            }
        }
    }


}
