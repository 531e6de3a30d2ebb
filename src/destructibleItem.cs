/*
 * Breakable item that loses hit points each time a Ball-tagged object stops touching it, and shows
 * the sprite for its remaining hp. When hp runs out, it adds one to the saved totemNumber count
 * and deactivates. It then resets its hp and sprite and pays run money boosted by the helmet's
 * goldIncrease percent. Finally it shakes the current state's camera if that camera has a
 * CameraShake.
 */
using System.Collections.Generic;
using UnityEngine;

public class destructibleItem : MonoBehaviour
{
    public int hp;
    int hpIni;
    public int moneyIncrease;
    SpriteRenderer spriteRenderer;
    public List<Sprite> sprites = new List<Sprite>();

    void Start()
    {
        hpIni = hp;
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ball"))
        {
            if (HelmetManager.instance.currentHelmet.helmetNumber == 3 && HelmetManager.instance.currentHelmet.inGameLevel > 0)
            {
                // Helmet 3 (heavy in HelmetManager's table) above in-game level 0 drops hp
                // straight to zero, so one hit destroys the item.
                hp -= hp;
            }
            else
            {
                hp--;
            }
            if (hp > 0)
            {
                spriteRenderer.sprite = sprites[(hp - 1)];
            }
            else
            {
                PlayerPrefs.SetInt("totemNumber", PlayerPrefs.GetInt("totemNumber") + 1);
                gameObject.SetActive(false);
                hp = hpIni;
                spriteRenderer.sprite = sprites[(hpIni - 1)];
                // Integer maths: moneyIncrease 10 with goldIncrease 25 gives 10 + 250 / 100 = 12.
                int moneyGain = moneyIncrease + (moneyIncrease * HelmetManager.instance.currentHelmet.goldIncrease / 100);
                MoneyManager.instance.increaseRunMoney(moneyGain);

                Camera currentCamera = StateManager.instance.currentState.stateCamera;

                if (currentCamera.GetComponent<CameraShake>() != null)
                {
                    currentCamera.GetComponent<CameraShake>().shakeCamera(.7f, .2f);
                }
            }
        }
    }

    void OnEnable()
    {
        // On the first enable, OnEnable runs before Start, so hpIni is still 0 and spriteRenderer
        // is unassigned; this guard skips that call.
        if (hpIni != 0)
        {
            hp = hpIni;
            spriteRenderer.sprite = sprites[(sprites.Count - 1)];
        }
    }
}
