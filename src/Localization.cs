/*
 * Picks the display language once, on first read, by mapping the platform's system language onto
 * the game's LANGUAGE values, and caches the result in a static field.
 */
using UnityEngine;

public class Localization
{
    public static LANGUAGE language
    {
        get
        {
            // UNKNOWN marks the language as not yet detected; it is replaced before the switch, so
            // detection and the log line run only once.
            if (Localization._language == LANGUAGE.UNKNOWN)
            {
                // Any system language without a case below falls back to English.
                Localization._language = LANGUAGE.ENGLISH;
                switch (Application.systemLanguage)
                {
                    // Belarusian and Ukrainian both share the Russian texts.
                    case SystemLanguage.Belarusian:
                        Localization._language = LANGUAGE.RUSSIAN;
                        break;
                    // System Chinese maps to CHINESE_2, not to a plain Chinese value.
                    case SystemLanguage.Chinese:
                        Localization._language = LANGUAGE.CHINESE_2;
                        break;
                    case SystemLanguage.French:
                        Localization._language = LANGUAGE.FRENCH;
                        break;
                    case SystemLanguage.German:
                        Localization._language = LANGUAGE.GERMAN;
                        break;
                    case SystemLanguage.Italian:
                        Localization._language = LANGUAGE.ITALIAN;
                        break;
                    case SystemLanguage.Japanese:
                        Localization._language = LANGUAGE.JAPANESE;
                        break;
                    case SystemLanguage.Korean:
                        Localization._language = LANGUAGE.KOREAN;
                        break;
                    case SystemLanguage.Russian:
                        Localization._language = LANGUAGE.RUSSIAN;
                        break;
                    case SystemLanguage.Spanish:
                        Localization._language = LANGUAGE.SPANISH;
                        break;
                    case SystemLanguage.Ukrainian:
                        Localization._language = LANGUAGE.RUSSIAN;
                        break;
                }
                Debug.Log(Application.systemLanguage + " > " + Localization._language);
            }
            return Localization._language;
        }
    }

    private static LANGUAGE _language = LANGUAGE.UNKNOWN;
}
