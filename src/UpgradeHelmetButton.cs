/*
 * Acts as the press target for one shop helmet. A press tints the sprite and plays the menu sound.
 * Releasing restores the colour. A helmet at level 4 or above then becomes current; otherwise the
 * helmet loses its new flag and the upgrade popup opens, with this button registered on both the
 * manager and the popup. increaseHelmetLevel upgrades the helmet, refreshes the stars, the shop
 * helmet, the shop button and its own sprite, and makes the helmet current.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UpgradeHelmetButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Helmet helmet;

    public StarsHelmet stars;

    public ShopHelmet shopHelmet;

    public HelmetButtonShop buttonShop;

    public upgradeHelmetPopup upgradeHelmetPopup;

    public PowerHelmetPicto powerPicto;

    public Sprite upgradeSprite;

    public Sprite lockedSprite;

    public Sprite maxSprite;

    public Sprite unknownSprite;

    private SpriteRenderer targetSprite;

    /// <summary>
    /// The pressed tint sets each colour channel to 200/255, about 78% brightness, at full opacity.
    /// </summary>
    private Color tintedColor = new Color(200f/255f, 200f/255f, 200f/255f, 1f);

    private Color regularColor = new Color(1f, 1f, 1f, 1f);

    public void OnPointerDown(PointerEventData eventData)
    {
        this.targetSprite.color = this.tintedColor;
        SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        this.targetSprite.color = this.regularColor;
        if (this.helmet.level >= 4)
        {
            setCurrentHelmet();
        }
        else
        {
            this.helmet.isNewHelmet = false;
            displayPopup();
        }
    }

    public void displayPopup()
    {
        HelmetManager.instance.helmetToBuy = this.helmet;
        HelmetManager.instance.currentUpgradeButton = this;
        this.upgradeHelmetPopup.gameObject.SetActive(true);
        this.upgradeHelmetPopup.currentUpgradeButton = this;
    }

    void OnEnable()
    {
        this.setSpriteFromLevel();
    }

    public void increaseHelmetLevel()
    {
        this.helmet.upgrade();
        stars.setSpriteFromLevel();
        shopHelmet.setSpriteFromLevel();
        buttonShop.setSpriteFromLevel();
        setCurrentHelmet();
        setSpriteFromLevel();
    }

    void setCurrentHelmet()
    {
        HelmetManager.instance.currentHelmet = this.helmet;
    }

    /// <summary>
    /// The button face depends on the level. At 4 it shows the max sprite and leaves the collider
    /// as it was. At -1 it shows the unknown sprite and disables the collider, so the button cannot
    /// be pressed. At 0 it shows the locked sprite, and at any other level it shows the upgrade
    /// sprite.
    /// </summary>
    void setSpriteFromLevel()
    {
        switch (this.helmet.level)
        {
            case 4:
                GetComponent<SpriteRenderer>().sprite = this.maxSprite;
                break;
            case -1:
                GetComponent<SpriteRenderer>().sprite = this.unknownSprite;
                GetComponent<BoxCollider2D>().enabled = false;
                break;
            case 0:
                GetComponent<SpriteRenderer>().sprite = this.lockedSprite;
                GetComponent<BoxCollider2D>().enabled = true;
                break;
            default:
                GetComponent<SpriteRenderer>().sprite = this.upgradeSprite;
                GetComponent<BoxCollider2D>().enabled = true;
                break;
        }
    }

    void Awake()
    {
        this.targetSprite = GetComponent<SpriteRenderer>();
    }
}
