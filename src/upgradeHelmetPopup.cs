/*
 * Runs the upgrade confirmation popup for the button that opened it. The button activates this
 * object and then sets currentUpgradeButton. On the next Update, the popup fills once from that
 * helmet: it previews the sprite, stars, hit points and power picto of the next level, sets the
 * price and picks a confirm face by affordability. Disabling the popup clears the loaded flag, so
 * the next opening fills it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class upgradeHelmetPopup : MonoBehaviour
{
    public GameObject popup;

    public UpgradeHelmetButton currentUpgradeButton;

    public ForgeAnimManager forgeAnimManager;

    public Image confirmButton;

    public Image powerPicto;

    public Image helmetTeasing;

    public DisplayHelmetHp helmetHp;

    public Sprite confirmSprite;

    public Sprite tooExpensiveSprite;

    private bool isButtonLoaded;

    private Helmet currentHelmet;

    public DisplayPrice displayPrice;

    public StarsHelmet stars;

    void Awake()
    {
        this.isButtonLoaded = false;
        this.popup.SetActive(false);
    }

    public void hideUpgradeHelmetPopup()
    {
        this.currentUpgradeButton = null;
        gameObject.SetActive(false);
        SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
    }

    public void confirmPayment()
    {
        SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
        // If the price is too high, nothing happens beyond the sound, and the popup stays open.
        if (this.currentUpgradeButton.helmet.price <= MoneyManager.instance.bankMoney)
        {
            MoneyManager.instance.setPrice(this.currentUpgradeButton.helmet.price);
            MoneyManager.instance.shopDisplayBankCount.playOpenAnim();
            // The payment coroutine starts 0.75 seconds after the bank count's open animation
            // begins.
            Invoker.InvokeDelayed(MoneyManager.instance.startPayPriceCoroutine, 0.75f);
            forgeAnimManager.playForgeAnim();
            this.hideUpgradeHelmetPopup();
        }
    }

    public void Update()
    {
        if (!this.isButtonLoaded && this.currentUpgradeButton != null)
        {
            this.isButtonLoaded = true;
            this.currentHelmet = this.currentUpgradeButton.helmet;
            this.helmetTeasing.sprite = this.currentHelmet.getSpriteFromLevel(this.currentHelmet.level + 1);
            this.displayPrice.setPrice(this.currentHelmet.price);
            stars.setPopupSpriteFromLevel(currentHelmet.level + 1);
            if (this.currentUpgradeButton.helmet.price > MoneyManager.instance.bankMoney)
            {
                this.confirmButton.sprite = this.tooExpensiveSprite;
            }
            else
            {
                this.confirmButton.enabled = true;
                if (this.currentHelmet.level == 0)
                {
                    this.confirmButton.sprite = this.currentUpgradeButton.lockedSprite;
                }
                else
                {
                    this.confirmButton.sprite = this.currentUpgradeButton.upgradeSprite;
                }
            }
            this.helmetHp.setSpriteFromLevel(this.currentUpgradeButton.helmet.level + 1);
            this.powerPicto.sprite = this.currentUpgradeButton.powerPicto.getSpriteFromLevel(this.currentUpgradeButton.helmet.level + 1);
            Color color = this.powerPicto.color;
            // When the next level has no power picto, the image is made fully transparent.
            if (this.powerPicto.sprite == null)
            {
                color.a = 0f;
            } else
            {
                color.a = 1f;
            }
            this.powerPicto.color = color;
        }
        else
        {
            // Once the popup has loaded, and also while no button is assigned, every frame keeps
            // the inner popup active.
            this.popup.SetActive(true);
        }
    }

    void OnDisable()
    {
        this.popup.SetActive(false);
        this.isButtonLoaded = false;
    }

}
