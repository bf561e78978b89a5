using UnityEngine;

/// <summary>
/// Stores pet stats as floats in PlayerPrefs, one key per enum name with a fixed prefix. When a
/// value is set, its listener in a per-stat delegate array is told. The reset helpers instead work
/// through the love, hunger and clean timers.
/// </summary>
public static class AxolotlStats {

    static bool Initialized = false;

    static string dataName = "AXOLOTLSTAT_";

    public delegate void StatDelegate(float value);


    public static float[] statLoss = { 0.1f, 0.1f, 0.1f, 0.1f };

    public static StatDelegate[] _StatEvents;
    public static StatDelegate[] StatEvents
    {
        get
        {
            if (_StatEvents == null)
            {
                // There is one delegate slot per eAxolotlStat name, so a stat's integer value
                // indexes its listener.
                _StatEvents = new StatDelegate[System.Enum.GetNames(typeof(eAxolotlStat)).Length];
            }
            return _StatEvents;
        }
    }

    public static float GetStat(eAxolotlStat stat)
    {
        // A stat that was never set reads as 0.
        return PlayerPrefs.GetFloat(dataName + stat.ToString(), 0);
    }

    public static void SetStat(eAxolotlStat stat, float value)
    {

        // Values are kept within 0 to 100 before saving and before listeners see them, so 130 is
        // stored as 100.
        value = Mathf.Clamp(value, 0, 100);

        PlayerPrefs.SetFloat(dataName + stat.ToString(), value);

        if (StatEvents[(int)stat] != null)
        {
            StatEvents[(int)stat](value);
        }

        if (CheckFullStats())
        {
        }
    }

    public static void ResetAllStats()
    {
        LoveTimer.instance.EmptyTime();
        HungerTimer.instance.EmptyTime();
        CleanTimer.instance.EmptyTime();
    }

    public static void SetStatsAt(int value)
    {
        LoveTimer.instance.SetValuePerPercentage(50);
        HungerTimer.instance.SetValuePerPercentage(50);
        CleanTimer.instance.SetValuePerPercentage(50);
    }

    public static bool CheckFullStats()
    {
        // Stats count as full only after the first tutorial's key exists, and then only when
        // clean, love and food all reach 100.
        if(PlayerPrefs.HasKey(TutorialManager.firstTutorialKey))
        {
            if (GetStat(eAxolotlStat.CLEAN) >= 100 && GetStat(eAxolotlStat.LOVE) >= 100 && GetStat(eAxolotlStat.FOOD) >= 100)
            {
                return true;
            }
        }
        return false;
    }
}
