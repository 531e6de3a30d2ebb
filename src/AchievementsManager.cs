/*
 * Tracks the game's achievements, reports them to the games service through Unity's Social API and
 * remembers in PlayerPrefs which ones are already unlocked. Awake loads one saved flag per
 * achievement and maps each PlayerPrefs key to its service id; both tables use the same keys, so
 * the success callback can write a flag back from an id. Update spreads the distance, world and
 * totem checks over a 180-frame cycle, and manageGameOverAchievements runs the death, bounce, gold
 * and shop checks once per call. Each check skips an achievement whose cached flag is 1; otherwise
 * it reports progress 100 and sets the flag only if the report has already succeeded. Checks run
 * only while ServicesManager reports the player as authenticated.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsManager : MonoBehaviour
{
    /// <summary>
    /// Cached scene instance, filled lazily by the instance property.
    /// </summary>
    static AchievementsManager achievementsManagerInstance;
    /// <summary>
    /// Maps each PlayerPrefs flag key to the service id reported for it; filled in Awake, and every
    /// check indexes it by key.
    /// </summary>
    Dictionary<string, string> achievementsDictionary;

    // distance-based achievements
    int distance500Unlocked;
    /// <summary>
    /// Like distance500Unlocked, each ...Unlocked field mirrors the PlayerPrefs flag of the same
    /// key: 0 while not yet confirmed by the service, 1 once a report has succeeded.
    /// </summary>
    int distance1000Unlocked;
    int distance2000Unlocked;
    int distance5000Unlocked;
    int distance10000Unlocked;
    int distance12500Unlocked;
    int distance15000Unlocked;

    // world-based achievements
    int clearW1Unlocked;
    int clearW2Unlocked;
    int clearW3Unlocked;
    int clearW4Unlocked;

    // totem-based achievements
    int totem1Unlocked;
    int totem10Unlocked;
    int totem50Unlocked;

    // money-based achievements
    int gold10KUnlocked;
    int gold100KUnlocked;
    int gold1MUnlocked;

    // mechanics-based achievements
    public int runBounceNumber;
    int bounce100Unlocked;
    int bounce1000Unlocked;
    int bounce10000Unlocked;
    int bounce1mUnlocked;

    int death1Unlocked;
    int death10Unlocked;
    int death100Unlocked;
    int death1000Unlocked;

    public bool noDamageTaken;
    int noDamageUnlocked;

    int speedRunUnlocked;
    /// <summary>
    /// Speed-run limit: reaching world 5 with runTimeInSeconds below 150 unlocks speedRun.
    /// </summary>
    float referenceTimeInSeconds = 150;
    /// <summary>
    /// Grows in Update only while runHasStarted is true; the world-5 check sets it to the limit and
    /// clears runHasStarted.
    /// </summary>
    public float runTimeInSeconds;
    public bool runHasStarted;

    // shop-based achievements
    int baseHelmetMaxed;
    int goldHelmetMaxed;
    int heavyHelmetMaxed;
    int speedHelmetMaxed;
    int antigravHelmetMaxed;
    int oneHelmetMaxedUnlocked;
    int allHelmetsMaxedUnlocked;

    /// <summary>
    /// Per-helmet flags for reaching world 4 with that helmet; they are read again from PlayerPrefs
    /// on every world-4 check.
    /// </summary>
    int baseHelmetW3Cleared;
    int goldHelmetW3Cleared;
    int heavyHelmetW3Cleared;
    int speedHelmetW3Cleared;
    int antigravHelmetW3Cleared;
    int clearW3AllHelmetsUnlocked;

    /// <summary>
    /// Per-helmet flags for reaching world 5 with that helmet, handled the same way as the world-4
    /// ones.
    /// </summary>
    int baseHelmetW4Cleared;
    int goldHelmetW4Cleared;
    int heavyHelmetW4Cleared;
    int speedHelmetW4Cleared;
    int antigravHelmetW4Cleared;
    int clearW4AllHelmetsUnlocked;

    // The ids the games service has answered success for.
    HashSet<string> reportedIds = new HashSet<string>();

    /// <summary>
    /// frameNumber cycles from 0 to 179; with frameSkip at 180, Update runs each of its three
    /// checks once per cycle, on offsets 0, 60 and 120.
    /// </summary>
    int frameNumber;
    int frameSkip = 180;

    AchievementsManager()
    {}

    /// <summary>
    /// Searches the scene with FindObjectOfType only while the cache is null, which in Unity also
    /// holds after the cached object is destroyed; the result stays null if no AchievementsManager
    /// exists.
    /// </summary>
    public static AchievementsManager instance
    {
        get
        {
            if (achievementsManagerInstance == null)
            {
                achievementsManagerInstance = FindObjectOfType < AchievementsManager > ();
            }
            return achievementsManagerInstance;
        }
    }

    void resetAchievements()
    {
    }

    /// <summary>
    /// Opens the Google Play Games achievements screen when authenticated; otherwise it activates
    /// ServicesManager's logPopup object instead.
    /// </summary>
    public void displayAchievements()
    {
        if (ServicesManager.instance.isAuthenticated)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
            ServicesManager.instance.logPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Social.ReportProgress answers through a callback, often after the method has returned. A
    /// success saves the achievement's flag when it comes, and counts at once on a later check,
    /// without a new report; until it comes, the report is tried again on a later check.
    /// </summary>
    bool incrementAchievementWithString(string id, float progress)
    {
        // An id already confirmed returns true at once with no new report, so a caller whose
        // earlier call returned false still gets to save its own flag.
        if (reportedIds.Contains(id))
            return true;
        // The callback may run during this call or later; on success it records the id and sets to
        // 1 every PlayerPrefs key that maps to it, so the flag is saved even after the caller has
        // returned.
        Social.ReportProgress(id, progress, (bool s) => {
            if (s)
            {
                reportedIds.Add(id);
                foreach (KeyValuePair<string, string> achievement in achievementsDictionary)
                    if (achievement.Value == id)
                        PlayerPrefs.SetInt(achievement.Key, 1);
            }
        }
        );
        // True only if the callback has already run with success; for example, a callback that
        // fires later makes this call return false and the next call for the same id return true
        // from the early check.
        return reportedIds.Contains(id);
    }

    /// <summary>
    /// Loads every saved flag before any check runs; a missing key reads as 0, so a fresh install
    /// starts with every achievement pending.
    /// </summary>
    void Awake()
    {
        // retrieve the PlayerPrefs to know which achievements were achieved but not sent
        // distance-related achievements
        distance500Unlocked = PlayerPrefs.GetInt("distance500", 0);
        distance1000Unlocked = PlayerPrefs.GetInt("distance1000", 0);
        distance2000Unlocked = PlayerPrefs.GetInt("distance2000", 0);
        distance5000Unlocked = PlayerPrefs.GetInt("distance5000", 0);
        distance10000Unlocked = PlayerPrefs.GetInt("distance10000", 0);
        distance12500Unlocked = PlayerPrefs.GetInt("distance12500", 0);
        distance15000Unlocked = PlayerPrefs.GetInt("distance15000", 0);
        // world-related achievements
        clearW1Unlocked = PlayerPrefs.GetInt("clearW1", 0);
        clearW2Unlocked = PlayerPrefs.GetInt("clearW2", 0);
        clearW3Unlocked = PlayerPrefs.GetInt("clearW3", 0);
        clearW4Unlocked = PlayerPrefs.GetInt("clearW4", 0);
        // totem-based achievements
        totem1Unlocked = PlayerPrefs.GetInt("totem1", 0);
        totem10Unlocked = PlayerPrefs.GetInt("totem10", 0);
        totem50Unlocked = PlayerPrefs.GetInt("totem50", 0);
        // money-based achievements
        gold10KUnlocked = PlayerPrefs.GetInt("gold10K", 0);
        gold100KUnlocked = PlayerPrefs.GetInt("gold100K", 0);
        gold1MUnlocked = PlayerPrefs.GetInt("gold1M", 0);
        // bounce-based achievements
        bounce100Unlocked = PlayerPrefs.GetInt("bounce100", 0);
        bounce1000Unlocked = PlayerPrefs.GetInt("bounce1000", 0);
        bounce10000Unlocked = PlayerPrefs.GetInt("bounce10000", 0);
        bounce1mUnlocked = PlayerPrefs.GetInt("bounce1m", 0);
        // death-based achievements
        death1Unlocked = PlayerPrefs.GetInt("death1", 0);
        death10Unlocked = PlayerPrefs.GetInt("death10", 0);
        death100Unlocked = PlayerPrefs.GetInt("death100", 0);
        death1000Unlocked = PlayerPrefs.GetInt("death1000", 0);
        // no-damage achievement
        noDamageUnlocked = PlayerPrefs.GetInt("noDamage", 0);
        // speedrun achievement
        speedRunUnlocked = PlayerPrefs.GetInt("speedRun", 0);
        // UI-related achievements
        baseHelmetMaxed = PlayerPrefs.GetInt("BaseHelmetMaxed", 0);
        goldHelmetMaxed = PlayerPrefs.GetInt("GoldHelmetMaxed", 0);
        heavyHelmetMaxed = PlayerPrefs.GetInt("HeavyHelmetMaxed", 0);
        speedHelmetMaxed = PlayerPrefs.GetInt("SpeedHelmetMaxed", 0);
        antigravHelmetMaxed = PlayerPrefs.GetInt("AntigravHelmetMaxed", 0);
        oneHelmetMaxedUnlocked = PlayerPrefs.GetInt("oneHelmetMaxed", 0);
        allHelmetsMaxedUnlocked = PlayerPrefs.GetInt("allHelmetsMaxed", 0);

        baseHelmetW3Cleared = PlayerPrefs.GetInt("BaseHelmetW3Cleared", 0);
        goldHelmetW3Cleared = PlayerPrefs.GetInt("GoldHelmetW3Cleared", 0);
        heavyHelmetW3Cleared = PlayerPrefs.GetInt("HeavyHelmetW3Cleared", 0);
        speedHelmetW3Cleared = PlayerPrefs.GetInt("SpeedHelmetW3Cleared", 0);
        antigravHelmetW3Cleared = PlayerPrefs.GetInt("AntigravHelmetW3Cleared", 0);
        clearW3AllHelmetsUnlocked = PlayerPrefs.GetInt("clearW3AllHelmets", 0);

        baseHelmetW4Cleared = PlayerPrefs.GetInt("BaseHelmetW4Cleared", 0);
        goldHelmetW4Cleared = PlayerPrefs.GetInt("GoldHelmetW4Cleared", 0);
        heavyHelmetW4Cleared = PlayerPrefs.GetInt("HeavyHelmetW4Cleared", 0);
        speedHelmetW4Cleared = PlayerPrefs.GetInt("SpeedHelmetW4Cleared", 0);
        antigravHelmetW4Cleared = PlayerPrefs.GetInt("AntigravHelmetW4Cleared", 0);
        clearW4AllHelmetsUnlocked = PlayerPrefs.GetInt("clearW4AllHelmets", 0);

        // Keys here must be the same strings as the PlayerPrefs keys above, since the success
        // callback saves flags by looking an id up here; a new achievement needs the same key in
        // both places.
        achievementsDictionary = new Dictionary<string, string>();
        achievementsDictionary["distance500"] = "ACHIEVEMENT_ID_DISTANCE_500";
        achievementsDictionary["distance1000"] = "ACHIEVEMENT_ID_DISTANCE_1000";
        achievementsDictionary["distance2000"] = "ACHIEVEMENT_ID_DISTANCE_2000";
        achievementsDictionary["distance5000"] = "ACHIEVEMENT_ID_DISTANCE_5000";
        achievementsDictionary["distance10000"] = "ACHIEVEMENT_ID_DISTANCE_10000";
        achievementsDictionary["distance12500"] = "ACHIEVEMENT_ID_DISTANCE_12500";
        achievementsDictionary["distance15000"] = "ACHIEVEMENT_ID_DISTANCE_15000";

        achievementsDictionary["clearW1"] = "ACHIEVEMENT_ID_CLEAR_W1";
        achievementsDictionary["clearW2"] = "ACHIEVEMENT_ID_CLEAR_W2";
        achievementsDictionary["clearW3"] = "ACHIEVEMENT_ID_CLEAR_W3";
        achievementsDictionary["clearW4"] = "ACHIEVEMENT_ID_CLEAR_W4";

        achievementsDictionary["totem1"] = "ACHIEVEMENT_ID_TOTEM_1";
        achievementsDictionary["totem10"] = "ACHIEVEMENT_ID_TOTEM_10";
        achievementsDictionary["totem50"] = "ACHIEVEMENT_ID_TOTEM_50";

        achievementsDictionary["gold10K"] = "ACHIEVEMENT_ID_GOLD_10K";
        achievementsDictionary["gold100K"] = "ACHIEVEMENT_ID_GOLD_100K";
        achievementsDictionary["gold1M"] = "ACHIEVEMENT_ID_GOLD_1M";

        achievementsDictionary["bounce100"] = "ACHIEVEMENT_ID_BOUNCE_100";
        achievementsDictionary["bounce1000"] = "ACHIEVEMENT_ID_BOUNCE_1000";
        achievementsDictionary["bounce10000"] = "ACHIEVEMENT_ID_BOUNCE_10000";
        achievementsDictionary["bounce1m"] = "ACHIEVEMENT_ID_BOUNCE_1M";

        achievementsDictionary["death1"] = "ACHIEVEMENT_ID_DEATH_1";
        achievementsDictionary["death10"] = "ACHIEVEMENT_ID_DEATH_10";
        achievementsDictionary["death100"] = "ACHIEVEMENT_ID_DEATH_100";
        achievementsDictionary["death1000"] = "ACHIEVEMENT_ID_DEATH_1000";

        achievementsDictionary["noDamage"] = "ACHIEVEMENT_ID_NO_DAMAGE";
        achievementsDictionary["speedRun"] = "ACHIEVEMENT_ID_SPEED_RUN";

        achievementsDictionary["oneHelmetMaxed"] = "ACHIEVEMENT_ID_ONE_HELMET_MAXED";
        achievementsDictionary["allHelmetsMaxed"] = "ACHIEVEMENT_ID_ALL_HELMETS_MAXED";
        achievementsDictionary["clearW3AllHelmets"] = "ACHIEVEMENT_ID_CLEAR_W3_ALL_HELMETS";
        achievementsDictionary["clearW4AllHelmets"] = "ACHIEVEMENT_ID_CLEAR_W4_ALL_HELMETS";
    }

    void manageDistanceAchievements()
    {
        // When the current score is 0 the high score is used instead, so the check can pass
        // without a run in progress.
        int currentScore = (int)ScoreManager.instance.getScore();
        if (currentScore == 0)
        {
            currentScore = (int)ScoreManager.instance.getHighScore();
        }
        // An else-if chain with strict greater-than tests, so only the highest band reached is
        // tried per call: 12000 tries only distance10000, and exactly 500 tries nothing. A lower
        // band is tried only on checks where the score sits inside it, such as while a run's score
        // climbs past it.
        if (currentScore > 15000)
        {
            if (distance15000Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["distance15000"], 100))
                {
                    PlayerPrefs.SetInt("distance15000", 1);
                    distance15000Unlocked = 1;
                }
            }
        }
        else if (currentScore > 12500)
        {
            if (distance12500Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["distance12500"], 100))
                {
                    PlayerPrefs.SetInt("distance12500", 1);
                    distance12500Unlocked = 1;
                }
            }
        }
        else if (currentScore > 10000)
        {
            if (distance10000Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["distance10000"], 100))
                {
                    PlayerPrefs.SetInt("distance10000", 1);
                    distance10000Unlocked = 1;
                }
            }
        }
        else if (currentScore > 5000)
        {
            if (distance5000Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["distance5000"], 100))
                {
                    PlayerPrefs.SetInt("distance5000", 1);
                    distance5000Unlocked = 1;
                }
            }
        }
        else if (currentScore > 2000)
        {
            if (distance2000Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["distance2000"], 100))
                {
                    PlayerPrefs.SetInt("distance2000", 1);
                    distance2000Unlocked = 1;
                }
            }
        }
        else if (currentScore > 1000)
        {
            if (distance1000Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["distance1000"], 100))
                {
                    PlayerPrefs.SetInt("distance1000", 1);
                    distance1000Unlocked = 1;
                }
            }
        }
        else if (currentScore > 500)
        {
            if (distance500Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["distance500"], 100))
                {
                    PlayerPrefs.SetInt("distance500", 1);
                    distance500Unlocked = 1;
                }
            }
        }
    }

    void manageWorldAchievements()
    {
        // Reaching world N counts as clearing world N-1, so world 1 unlocks nothing and world 5
        // completes world 4.
        int worldNumber = WorldManager.instance.actualCurrentWorldNumber;
        switch (worldNumber)
        {
            case 1:
                break;
            case 2:
                if (clearW1Unlocked == 0)
                {
                    if (incrementAchievementWithString(achievementsDictionary["clearW1"], 100))
                    {
                        PlayerPrefs.SetInt("clearW1", 1);
                        clearW1Unlocked = 1;
                    }
                }
                break;
            case 3:
                if (clearW2Unlocked == 0)
                {
                    if (incrementAchievementWithString(achievementsDictionary["clearW2"], 100))
                    {
                        PlayerPrefs.SetInt("clearW2", 1);
                        clearW2Unlocked = 1;
                    }
                }
                break;
            case 4:
                if (clearW3Unlocked == 0)
                {
                    if (incrementAchievementWithString(achievementsDictionary["clearW3"], 100))
                    {
                        PlayerPrefs.SetInt("clearW3", 1);
                        clearW3Unlocked = 1;
                    }
                }
                // While the world-3 all-helmets achievement is pending, every check made in world
                // 4 marks the current helmet as having got there, then reads all five flags again.
                if (clearW3AllHelmetsUnlocked == 0)
                {
                    // The key is the helmet's name plus a fixed suffix, so it matches one of the
                    // five keys read below only for the names Base, Gold, Heavy, Speed and
                    // Antigrav.
                    PlayerPrefs.SetInt(HelmetManager.instance.currentHelmet.helmetName + "HelmetW3Cleared", 1);

                    baseHelmetW3Cleared = PlayerPrefs.GetInt("BaseHelmetW3Cleared", 0);
                    goldHelmetW3Cleared = PlayerPrefs.GetInt("GoldHelmetW3Cleared", 0);
                    heavyHelmetW3Cleared = PlayerPrefs.GetInt("HeavyHelmetW3Cleared", 0);
                    speedHelmetW3Cleared = PlayerPrefs.GetInt("SpeedHelmetW3Cleared", 0);
                    antigravHelmetW3Cleared = PlayerPrefs.GetInt("AntigravHelmetW3Cleared", 0);
                    // All five flags must be 1; with four helmets marked, the achievement stays
                    // pending until the fifth helmet reaches world 4.
                    if (baseHelmetW3Cleared == 1 && goldHelmetW3Cleared == 1 && heavyHelmetW3Cleared == 1 && speedHelmetW3Cleared == 1 && antigravHelmetW3Cleared == 1)
                    {
                        if (incrementAchievementWithString(achievementsDictionary["clearW3AllHelmets"], 100))
                        {
                            PlayerPrefs.SetInt("clearW3AllHelmets", 1);
                            clearW3AllHelmetsUnlocked = 1;
                        }
                    }
                }
                break;
            case 5:
                if (clearW4Unlocked == 0)
                {
                    if (incrementAchievementWithString(achievementsDictionary["clearW4"], 100))
                    {
                        PlayerPrefs.SetInt("clearW4", 1);
                        clearW4Unlocked = 1;
                    }
                }
                // No-damage counts only if noDamageTaken is still true when a check runs in world
                // 5.
                if (noDamageUnlocked == 0)
                {
                    if (noDamageTaken)
                    {
                        if (incrementAchievementWithString(achievementsDictionary["noDamage"], 100))
                        {
                            PlayerPrefs.SetInt("noDamage", 1);
                            noDamageUnlocked = 1;
                        }
                    }
                }
                // Same per-helmet tracking as in world 4, here for reaching world 5.
                if (clearW4AllHelmetsUnlocked == 0)
                {
                    PlayerPrefs.SetInt(HelmetManager.instance.currentHelmet.helmetName + "HelmetW4Cleared", 1);

                    baseHelmetW4Cleared = PlayerPrefs.GetInt("BaseHelmetW4Cleared", 0);
                    goldHelmetW4Cleared = PlayerPrefs.GetInt("GoldHelmetW4Cleared", 0);
                    heavyHelmetW4Cleared = PlayerPrefs.GetInt("HeavyHelmetW4Cleared", 0);
                    speedHelmetW4Cleared = PlayerPrefs.GetInt("SpeedHelmetW4Cleared", 0);
                    antigravHelmetW4Cleared = PlayerPrefs.GetInt("AntigravHelmetW4Cleared", 0);
                    if (baseHelmetW4Cleared == 1 && goldHelmetW4Cleared == 1 && heavyHelmetW4Cleared == 1 && speedHelmetW4Cleared == 1 && antigravHelmetW4Cleared == 1)
                    {
                        if (incrementAchievementWithString(achievementsDictionary["clearW4AllHelmets"], 100))
                        {
                            PlayerPrefs.SetInt("clearW4AllHelmets", 1);
                            clearW4AllHelmetsUnlocked = 1;
                        }
                    }
                }
                // The timer holds this run's time only while the run goes on; game over and the
                // menus set it to 0.
                if (speedRunUnlocked == 0 && runHasStarted)
                {
                    // With the 150-second limit, a run checked in world 5 at 149.9 seconds unlocks
                    // the achievement, and one at 150 does not.
                    if (runTimeInSeconds < referenceTimeInSeconds)
                    {
                        if (incrementAchievementWithString(achievementsDictionary["speedRun"], 100))
                        {
                            PlayerPrefs.SetInt("speedRun", 1);
                            speedRunUnlocked = 1;
                        }
                    }
                    // The timer is set past the limit and stopped, so later checks in this run,
                    // after a pause too, do not unlock it.
                    runTimeInSeconds = referenceTimeInSeconds;
                    runHasStarted = false;
                }
                break;
            default:
                break;
        }
    }

    void manageTotemAchievements()
    {
        // Saved totem count, not written by this class; a missing key reads as 0. Thresholds are
        // tested independently from the highest down.
        int totemNumber = PlayerPrefs.GetInt("totemNumber");
        if (totemNumber >= 50)
        {
            if (totem50Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["totem50"], 100))
                {
                    PlayerPrefs.SetInt("totem50", 1);
                    totem50Unlocked = 1;
                }
            }
        }
        if (totemNumber >= 10)
        {
            if (totem10Unlocked == 0)
            {
                if (PlayerPrefs.GetInt("totemNumber") >= 10)
                {
                    if (incrementAchievementWithString(achievementsDictionary["totem10"], 100))
                    {
                        PlayerPrefs.SetInt("totem10", 1);
                        totem10Unlocked = 1;
                    }
                }
            }
        }
        if (totemNumber >= 1)
        {
            if (totem1Unlocked == 0)
            {
                if (PlayerPrefs.GetInt("totemNumber") >= 1)
                {
                    if (incrementAchievementWithString(achievementsDictionary["totem1"], 100))
                    {
                        PlayerPrefs.SetInt("totem1", 1);
                        totem1Unlocked = 1;
                    }
                }
            }
        }
    }

    void manageGoldAchievements()
    {
       // Saved money total, not written by this class; a missing key reads as 0, and 150000
       // unlocks both gold100K and gold10K in one call.
       int totalMoneyPickedUp = PlayerPrefs.GetInt("totalMoney");
       if (totalMoneyPickedUp >= 1000000)
       {
            if (gold1MUnlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["gold1M"], 100))
                {
                    PlayerPrefs.SetInt("gold1M", 1);
                    gold1MUnlocked = 1;
                }
            }
        }
       if (totalMoneyPickedUp >= 100000)
       {
            if (gold100KUnlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["gold100K"], 100))
                {
                    PlayerPrefs.SetInt("gold100K", 1);
                    gold100KUnlocked = 1;
                }
            }
        }
        if (totalMoneyPickedUp >= 10000)
        {
            if (gold10KUnlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["gold10K"], 100))
                {
                    PlayerPrefs.SetInt("gold10K", 1);
                    gold10KUnlocked = 1;
                }
            }
        }
    }

    void manageBounceAchievements()
    {
       // The run's bounces are folded into the saved total and zeroed before any report, so they
       // are added once even if every report fails; later calls retry from the total alone.
       PlayerPrefs.SetInt("bounceNumber", PlayerPrefs.GetInt("bounceNumber") + runBounceNumber);
       runBounceNumber = 0;
       int totalBounceNumber = PlayerPrefs.GetInt("bounceNumber");
       // The saved total only rises, so each threshold reached is tried on its own.
       if (totalBounceNumber >= 1000000)
       {
            if (bounce1mUnlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["bounce1m"], 100))
                {
                    PlayerPrefs.SetInt("bounce1m", 1);
                    bounce1mUnlocked = 1;
                }
            }
        }
        if (totalBounceNumber >= 10000)
        {
            if (bounce10000Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["bounce10000"], 100))
                {
                    PlayerPrefs.SetInt("bounce10000", 1);
                    bounce10000Unlocked = 1;
                }
            }
        }
        if (totalBounceNumber >= 1000)
        {
            if (bounce1000Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["bounce1000"], 100))
                {
                    PlayerPrefs.SetInt("bounce1000", 1);
                    bounce1000Unlocked = 1;
                }
            }
        }
        if (totalBounceNumber >= 100)
        {
            if (bounce100Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["bounce100"], 100))
                {
                    PlayerPrefs.SetInt("bounce100", 1);
                    bounce100Unlocked = 1;
                }
            }
        }
    }

    void manageDeathAchievements()
    {
        // Saved death count, not written by this class; a missing key reads as 0.
        int deathNumber = PlayerPrefs.GetInt("deathNumber");
        // As with the totem, gold and bounce totals, each threshold is tested on its own, so 150
        // deaths can unlock death100, death10 and death1 in one call.
        if (deathNumber >= 1000)
        {
            if (death1000Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["death1000"], 100))
                {
                    PlayerPrefs.SetInt("death1000", 1);
                    death1000Unlocked = 1;
                }
            }
        }
        if (deathNumber >= 100)
        {
            if (death100Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["death100"], 100))
                {
                    PlayerPrefs.SetInt("death100", 1);
                    death100Unlocked = 1;
                }
            }
        }
        if (deathNumber >= 10)
        {
            if (death10Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["death10"], 100))
                {
                    PlayerPrefs.SetInt("death10", 1);
                    death10Unlocked = 1;
                }
            }
        }
        if (deathNumber >= 1)
        {
            if (death1Unlocked == 0)
            {
                if (incrementAchievementWithString(achievementsDictionary["death1"], 100))
                {
                    PlayerPrefs.SetInt("death1", 1);
                    death1Unlocked = 1;
                }
            }
        }
    }

    /// <summary>
    /// Public, so it can be called from outside as well as at game over; the first achievement
    /// needs any one helmet maxed, the second needs all five.
    /// </summary>
    public void manageShopAchievements()
    {
        if (oneHelmetMaxedUnlocked == 0)
        {
            if (baseHelmetMaxed == 1 || goldHelmetMaxed == 1 || heavyHelmetMaxed == 1 || speedHelmetMaxed == 1 || antigravHelmetMaxed == 1)
            {
                if (incrementAchievementWithString(achievementsDictionary["oneHelmetMaxed"], 100))
                {
                    PlayerPrefs.SetInt("oneHelmetMaxed", 1);
                    oneHelmetMaxedUnlocked = 1;
                }
            }
        }
        if (allHelmetsMaxedUnlocked == 0)
        {
            if (baseHelmetMaxed == 1 && goldHelmetMaxed == 1 && heavyHelmetMaxed == 1 && speedHelmetMaxed == 1 && antigravHelmetMaxed == 1)
            {
                if (incrementAchievementWithString(achievementsDictionary["allHelmetsMaxed"], 100))
                {
                    PlayerPrefs.SetInt("allHelmetsMaxed", 1);
                    allHelmetsMaxedUnlocked = 1;
                }
            }
        }
    }

    void Update()
    {
        if (runHasStarted)
        {
            // Unscaled time keeps counting while Time.timeScale is 0, so paused time counts toward
            // the speed run.
            runTimeInSeconds += Time.unscaledDeltaTime;
        }

        // frameOffset takes the value before the increment, so cycle frames 0, 60 and 120 pick the
        // three checks; at 60 frames per second each runs about every 3 seconds, one second apart.
        int frameOffset = frameNumber % frameSkip;
        frameNumber = (frameNumber + 1) % frameSkip; // loops between 0 and (frameSkip - 1)
        // The counter advances even when not authenticated, so the checks keep the same schedule
        // once sign-in succeeds.
        if (ServicesManager.instance.isAuthenticated)
        {
            switch (frameOffset)
            {
                case 0:
                    manageDistanceAchievements();
                    break;
                case 60:
                    manageWorldAchievements();
                    break;
                case 120:
                    manageTotemAchievements();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Runs the total-based checks in a fixed order: deaths, bounces, gold, shop. When not
    /// authenticated nothing runs, and the run's bounces stay in runBounceNumber.
    /// </summary>
    public void manageGameOverAchievements()
    {
        if (ServicesManager.instance.isAuthenticated)
        {
            manageDeathAchievements();
            manageBounceAchievements();
            manageGoldAchievements();
            manageShopAchievements();
        }
    }
}
