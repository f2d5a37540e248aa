/*
 * Exposes each saved PlayerPrefs key as a static property. Each getter returns the first-start
 * default when the key is missing, and each setter writes straight back. Booleans are stored as
 * the ints 1 and 0. Nothing here writes to disk; Program saves PlayerPrefs once, when the command
 * loop ends.
 */
using UnityEngine;

// Saved settings, loadout and scores, with the defaults of a first start.
public static class PrefsManager
{
    public static bool hasPlayedTutorial
    {
        // Any stored value other than 1 reads as false, not only 0.
        get { return PlayerPrefs.GetInt("hasPlayedTutorial", 0) == 1; }
        set { PlayerPrefs.SetInt("hasPlayedTutorial", value ? 1 : 0); }
    }

    // "Tap" or "Tilt".
    public static string shootMode
    {
        get { return PlayerPrefs.GetString("shootMode", "Tap"); }
        set { PlayerPrefs.SetString("shootMode", value); }
    }

    // true = Portuguese.
    public static bool languageMode
    {
        get { return PlayerPrefs.GetInt("languageMode", 0) == 1; }
        set { PlayerPrefs.SetInt("languageMode", value ? 1 : 0); }
    }

    public static int achievementCompletedTimes
    {
        get { return PlayerPrefs.GetInt("achievementCompletedTimes", 0); }
        set { PlayerPrefs.SetInt("achievementCompletedTimes", value); }
    }

    public static float musicVolume
    {
        // Both volumes default to 1, full volume, on a first start.
        get { return PlayerPrefs.GetFloat("musicVolume", 1f); }
        set { PlayerPrefs.SetFloat("musicVolume", value); }
    }

    public static float soundVolume
    {
        get { return PlayerPrefs.GetFloat("soundVolume", 1f); }
        set { PlayerPrefs.SetFloat("soundVolume", value); }
    }

    public static int zTagsAmount
    {
        // A first start has no ZTags, so InventoryGun.UpgradeGun shows its alert until some are
        // bought.
        get { return PlayerPrefs.GetInt("zTagsAmount", 0); }
        set { PlayerPrefs.SetInt("zTagsAmount", value); }
    }

    // PlayModeGunSelection indexes, each followed by '/'; the default is the first rifle (0) and
    // the first hand gun (2) of the menu.
    public static string selectedGunsIndex
    {
        get { return PlayerPrefs.GetString("selectedGunsIndex", "0/2/"); }
        set { PlayerPrefs.SetString("selectedGunsIndex", value); }
    }

    public static int distanceCoveredScore
    {
        // Only raised, never lowered. FPSExtender.TakeHit writes it when a finished run beats the
        // stored best, and the same holds for zombiesKilledScore.
        get { return PlayerPrefs.GetInt("distanceCoveredScore", 0); }
        set { PlayerPrefs.SetInt("distanceCoveredScore", value); }
    }

    public static int zombiesKilledScore
    {
        get { return PlayerPrefs.GetInt("zombiesKilledScore", 0); }
        set { PlayerPrefs.SetInt("zombiesKilledScore", value); }
    }
}
