/*
 * Shop button for one helmet. Pressing it tints the sprite and plays the menu sound. Releasing it
 * restores the colour, then opens the upgrade popup for a helmet at level 0, or selects the helmet
 * through HelmetManager at level 1 or above. A locked helmet (level -1) does nothing on release.
 * The button face shows unknownButton while the helmet is locked and regularButton otherwise,
 * refreshed each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HelmetButtonShop : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{


    // REFS APP
    public Helmet helmet;
    public UpgradeHelmetButton upgradeButton;
    public Sprite regularButton;
    public Sprite unknownButton;

    SpriteRenderer targetSprite;
    Color tintedColor = new Color(200f/255f, 200f/255f, 200f/255f, 1);
    Color regularColor = new Color(1f, 1f, 1f, 1f);




    public void OnPointerDown(PointerEventData eventData)
    {

        targetSprite.color = tintedColor;

        //Play a menu sound
        SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        targetSprite.color = regularColor; // moodify color

        if (helmet.level == 0)
        {
            // Opening the popup counts as having seen the helmet, so its "new" flag is cleared
            // here.
            helmet.isNewHelmet = false;
            upgradeButton.displayPopup();
        }

        if (helmet.level >= 1)
        {
            setCurrentHelmet();
        }
    }

    void setCurrentHelmet()
    {
        HelmetManager.instance.changeHelmet(helmet); // call the manager..
    }


    public void setSpriteFromLevel()
    {
        if (helmet.level == -1)
        {
            GetComponent<SpriteRenderer>().sprite = unknownButton;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = regularButton;
        }
    }




    void OnEnable()
    {
        setSpriteFromLevel();
    }

    void Awake()
    {
        // Cached once because both pointer handlers recolour it.
        targetSprite = GetComponent<SpriteRenderer>();

    }



}
