/*
 * Bonus that adds run money. For regular coins the amount is raised by the current helmet's
 * percentage.
 */
using UnityEngine;

public class MoneyBonus : Bonus
{

    public int moneyBonus;
    public bool isDiams;

    void Awake()
    {

    }

    public override void applyBonusEffect(GameObject ball){
        int bonus = moneyBonus;
        if (!isDiams){
            // For example, moneyBonus 10 and goldIncrease 25 give 12.5, and the cast truncates
            // that to 12.
            bonus = (int) (moneyBonus * (1 + HelmetManager.instance.currentHelmet.goldIncrease/100.0f));
        }

        MoneyManager.instance.increaseRunMoney(bonus);
        SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["coin"]);
    }
}
