// The current run's counters and modes, shared by the menu and gameplay scripts.
public static class StaticClass
{
    public static int distanceCovered;
    public static int countDownDistanceCovered;
    public static int zombieDeathCount;
    public static string shootMode = PrefsManager.shootMode;
    public static bool isTouching;
    public static float musicVolume = PrefsManager.musicVolume;
    public static float soundVolume = PrefsManager.soundVolume;
}
