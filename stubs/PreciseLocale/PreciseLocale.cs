// Stand-in for the Precise Locale plugin: the language id from LANG (e.g. "en_US.UTF-8" gives
// "en_US"), unless languageOverride is set.
using System;

public static class PreciseLocale
{
    public static string languageOverride;

    public static string GetLanguageID()
    {
        if (!string.IsNullOrEmpty(languageOverride))
        {
            return languageOverride;
        }
        string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
        int cut = lang.IndexOfAny(new[] { '.', '@' });
        if (cut >= 0)
        {
            lang = lang.Substring(0, cut);
        }
        // An unset or POSIX locale names no language.
        return lang == "" || lang == "C" || lang == "POSIX" ? "en_US" : lang;
    }

    internal static void Reset()
    {
        languageOverride = null;
    }
}
