/*
 * Holds the game's language state: the chosen language is saved in PlayerPrefs under
 * SAVED_LANGUAGE and falls back to the device language, and fonts and font material packs are
 * loaded from Resources by per-language paths and cached. SetLanguage stores a new choice, clears
 * the language-bound caches so the next read reloads them, and raises LanguageChanged so labels
 * and flag buttons redraw. Text lookups read rows from the Google2u tables.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class LanguageWizard
{
    public static SystemLanguage[] supportedLanguages = { SystemLanguage.English, SystemLanguage.Spanish, SystemLanguage.Japanese, SystemLanguage.Korean, SystemLanguage.French, SystemLanguage.German, SystemLanguage.Italian, SystemLanguage.Russian, SystemLanguage.Portuguese, SystemLanguage.Thai };
    public static SystemLanguage[] nonSpaces = { SystemLanguage.Chinese, SystemLanguage.Japanese, SystemLanguage.ChineseSimplified, SystemLanguage.ChineseTraditional, SystemLanguage.Faroese };

    public delegate void LanguageEvent();
    public static event LanguageEvent LanguageChanged;

    /// <summary>
    /// The pack and font caches load once per language; SetLanguage resets them.
    /// </summary>
    public static FontMaterialPack _MaterialPack;
    /// <summary>
    /// Loaded on first read after a language change; since Resources.Load gives null for a missing
    /// path, the load is tried again on every read until it succeeds.
    /// </summary>
    public static FontMaterialPack MaterialPack
    {
        get
        {
            if (_MaterialPack == null)
            {
                _MaterialPack = Resources.Load<FontMaterialPack>(GetResourcesFontPackPath());
            }

            return _MaterialPack;
        }
    }

    public static TMP_FontAsset _MainFont;
    /// <summary>
    /// Unlike the other two caches this one is never cleared, as its path does not depend on the
    /// language.
    /// </summary>
    public static TMP_FontAsset MainFont
    {
        get
        {
            if (_MainFont == null)
            {
                _MainFont = Resources.Load<TMP_FontAsset>("TmProFonts/MainFont/Relay-Bold SDF");
            }

            return _MainFont;
        }
    }

    public static TMP_FontAsset _CurrentFont;
    public static TMP_FontAsset CurrentFont
    {
        get
        {
            if (_CurrentFont == null)
            {
                _CurrentFont = Resources.Load<TMP_FontAsset>(GetResourcesFontPath());
            }

            return _CurrentFont;
        }
    }

    public static string GetResourcesFontPackPath()
    {
        // Every Chinese variant and Faroese share the Chinese folder; any language without a case,
        // English included, uses the plain MaterialPack path.
        switch (currentLanguage)
        {
            case SystemLanguage.Japanese:
                return "TmProFonts/Japan/MaterialPack";
            case SystemLanguage.Thai:
                return "TmProFonts/Thai/MaterialPack";
            case SystemLanguage.Korean:
                return "TmProFonts/Korean/MaterialPack";
            case SystemLanguage.Chinese:
                return "TmProFonts/Chinesse/MaterialPack";
            case SystemLanguage.ChineseSimplified:
                return "TmProFonts/Chinesse/MaterialPack";
            case SystemLanguage.ChineseTraditional:
                return "TmProFonts/Chinesse/MaterialPack";
            case SystemLanguage.Faroese:
                return "TmProFonts/Chinesse/MaterialPack";
            case SystemLanguage.Russian:
                return "TmProFonts/Russian/MaterialPack";
        }
        return "MaterialPack";
    }

    public static string GetResourcesFontPath()
    {
        switch (currentLanguage)
        {
            case SystemLanguage.Japanese:
                return "TmProFonts/Japan/Boku2-Bold SDF";
            case SystemLanguage.Thai:
                return "TmProFonts/Thai/TH-Kodchasal-Regular SDF";
            case SystemLanguage.Korean:
                return "TmProFonts/Korean/Typo_DodamM SDF";
            case SystemLanguage.Chinese:
                return "TmProFonts/Chinesse/DroidSansFallback SDF";
            case SystemLanguage.ChineseSimplified:
                return "TmProFonts/Chinesse/DroidSansFallback SDF";
            case SystemLanguage.ChineseTraditional:
                return "TmProFonts/Chinesse/DroidSansFallback SDF";
            case SystemLanguage.Faroese:
                return "TmProFonts/Chinesse/DroidSansFallback SDF";
            case SystemLanguage.Russian:
                return "TmProFonts/Russian/Bitter-Bold SDF";
        }
        return "TmProFonts/MainFont/Relay-Bold SDF";
    }
    
    /// <summary>
    /// The getter reads PlayerPrefs on every call; the setter only writes it, so SetLanguage is
    /// what also resets caches and notifies listeners.
    /// </summary>
    public static SystemLanguage currentLanguage
    {
        get
        {
            if (PlayerPrefs.HasKey("SAVED_LANGUAGE"))
            {
                return (SystemLanguage)PlayerPrefs.GetInt("SAVED_LANGUAGE");
            }
            else
            {
                return Application.systemLanguage;
            }
        }

        set
        {
            PlayerPrefs.SetInt("SAVED_LANGUAGE", (int)value);
        }
    }

    public static string GetGameText(Google2u.Game.rowIds id)
    {
        // Returns the row's _EN field whatever the current language is.
        return Google2u.Game.Instance.GetRow(id)._EN;
    }

    public static string GetGameText(string id)
    {
        return Google2u.Game.Instance.GetRow(id)._EN;
    }

    public static string GetItemDescription(int id, int room = 0)
    {
        switch(room)
        {
            case 0:
                if(id < Google2u.Treasures.Instance.Rows.Count)
                {
                    // GetLanguageID returns 0 for every language, so this reads column 1; an id
                    // past the row count gives a message naming the id, and any room other than 0
                    // gets fixed text.
                    return Google2u.Treasures.Instance.Rows[id].GetStringDataByIndex(GetCurrentLanguageID() + 1);
                }
                else
                {
                    return "Missing id description: " + id;
                }
        }

        return "Cute cats am I right?";

    }

    public static string GetShareHash()
    {
        // Appends #Android on Android and #iOS on any other platform.
        return " #Chichens @ExampleStudio www.example-studio.example/game/chichens/install " + (Application.platform == RuntimePlatform.Android ? "#Android" : "#iOS");
    }

    public static void SetLanguage(SystemLanguage language)
    {
        // The preference is written before the caches clear, so reloads caused by LanguageChanged
        // listeners use the new language's paths.
        currentLanguage = language;
        _MaterialPack = null;
        _CurrentFont = null;

        Debug.LogWarning("REMEMBER TO ADD FONTS FOR OTHER LANGUAGES!!!");

        if (LanguageChanged != null)
        {
            LanguageChanged();
        }
    }

    public static int GetLanguageID(SystemLanguage language)
    {
        switch (language)
        {
            default:
                return 0;
        }
    }

    public static int GetCurrentLanguageID()
    {
        return GetLanguageID(currentLanguage);
    }

    public static bool IsSystemLanguageSupported()
    {
        // Checks the device language, not the saved choice, against supportedLanguages.
        for (int i = 0; i < supportedLanguages.Length; ++i)
        {
            if (Application.systemLanguage == supportedLanguages[i])
            {
                return true;
            }
        }

        return false;
    }
}
