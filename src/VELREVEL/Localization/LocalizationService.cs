/*
 * Loads one key/value text table when the component wakes and serves formatted strings from it by
 * key. The table is chosen for the device language, or for the override language when one is set.
 * Awake picks a LocalizationData entry from the serialized parameters, parses its comma-separated
 * text into a dictionary and keeps its font. Lookups format the stored text with the caller's
 * arguments; for Arabic they also reshape it with ArabicFixer and reverse its lines. A missing key
 * returns the key itself.
 */
using System;
using System.Collections.Generic;
using ArabicSupport;
using UnityEngine;

namespace VELREVEL.Localization
{
    public class LocalizationService : ProtectedSingleton<LocalizationService>
    {
        #region Private Members        

        private Dictionary<string, string> localizationData;        
        private Font mFont;

        #endregion

        #region Serialized Fields

        [SerializeField] private LocalizationParameters parameters;
        [SerializeField] private string overrideLanguage = string.Empty;

        #endregion
                
        #region Public Functions

        /// <summary>
        /// Stored values are string.Format patterns, so {0} in the text takes args[0]; a value with
        /// unmatched braces makes Format throw.
        /// </summary>
        public static string GetLocalization(string key, bool arabicUnchanged = false, params object[] args)
        {
            if (instance.localizationData.ContainsKey(key))
            {
                string localizedText = string.Format(instance.localizationData[key], args);

                // arabicUnchanged lets callers get the plain formatted text when the language is
                // "ar".
                if (GetApplicationLanguage() == "ar" && !arabicUnchanged)
                {
                    localizedText = GetArabicLocalization(localizedText);
                }
                return localizedText;
            }

            Debug.LogWarning($"Missing key in localization: {key}. Language: {instance.currentLanguage}");
            return key;
        }

        /// <summary>
        /// Splits at underscores: "en_US" gives ("en", "US") and "fr" gives ("fr", ""); anything
        /// after a second underscore is ignored.
        /// </summary>
        private static Tuple<string, string> InterpretLanguageString(string language)
        {
            string[] split = language.Split(new string[] { "_" }, StringSplitOptions.None);

            return new Tuple<string, string>(split[0], (split.Length > 1) ? split[1] : string.Empty );
        }

        private static string GetArabicLocalization(string text)
        {
            string finalText = string.Empty;

            text = ArabicFixer.Fix(text);

            // Splits on the two characters backslash and n as stored in the text, not on real
            // newlines, then writes the pieces in reverse order, each followed by a newline; a
            // literal "a\nb" becomes "b", newline, "a", newline.
            string[] split = text.Split(new string[] { "\\n" }, StringSplitOptions.None);

            for (int i = split.Length - 1; i >= 0; i--)
            {
                finalText += split[i] + Environment.NewLine;
            }

            return finalText;
        }

        public static string GetApplicationLanguage()
        {
            return InterpretLanguageString(instance.currentLanguage).first;
        }

        #endregion

        #region Properties

        public static Font font { get { return instance.mFont; } }

        #endregion

        #region Private Functions

        void Awake()
        {
            localizationData = new Dictionary<string, string>();
            LocalizationData data = GetLocalizationData();

            if (data != null)
            {
                Parse(data.textData);
                mFont = data.font;
            }
            else
            {
                // Reached when neither the language nor an en_US entry exists.
                throw new Exception("No default localization specified!");
            }
        }

        /// <summary>
        /// Languages are compared case-insensitively. If only one entry has the language, it wins
        /// whatever its region; if several do, the one whose region matches wins, and if none
        /// matches the search continues. If nothing is returned, the last en_US entry seen is used,
        /// or null when there is none.
        /// </summary>
        LocalizationData GetLocalizationData()
        {
            var language = InterpretLanguageString(currentLanguage);
            string appLanguage = language.first;
            string appLanguageRegion = language.second;

            LocalizationData defaultLocalization = null;

            for (int i = 0; i < parameters.localizations.Count; i++)
            {
                LocalizationData data = parameters.localizations[i];

                if (data.language.ToLower() == appLanguage.ToLower())
                {
                    List<LocalizationData> checkedLanguages = new List<LocalizationData>();

                    foreach (LocalizationData item in parameters.localizations)
                    {
                        if (item.language.ToLower() == appLanguage.ToLower())
                        {
                            checkedLanguages.Add(item);
                        }
                    }

                    if (checkedLanguages.Count == 1)
                    {
                        return checkedLanguages[0];
                    }
                    else if (checkedLanguages.Count > 1)
                    {
                        foreach (LocalizationData item in checkedLanguages)
                        {
                            if (item.languageRegion.ToLower() == appLanguageRegion.ToLower())
                            {
                                return item;
                            }
                        }
                    }
                }

                if (data.language.ToLower() == "en".ToLower() &&
                    data.languageRegion.ToLower() == "US".ToLower())
                {
                    defaultLocalization = data;
                }
            }
            return defaultLocalization;
        }

        void Parse(TextAsset localization)
        {
            // Rows are split on Environment.NewLine only, then each at its first comma; after all
            // double quotes are removed, the row "greeting","Hi, {0}" gives key greeting and value
            // Hi, {0}. Rows without a comma are skipped.
            string[] splittedData = localization.text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

            for (int i = 0; i < splittedData.Length; i++)
            {                
                string[] splittedLine = splittedData[i].Split(new string[] { "," }, 2, StringSplitOptions.None);
                if (splittedLine.Length < 2)
                {
                    continue;
                }

                for (int j = 0; j < splittedLine.Length; j++)
                {
                    // Removes every double quote, including any inside the value.
                    splittedLine[j] = splittedLine[j].Replace("\"", string.Empty);
                }                

                instance.AddLocalization(splittedLine[0], splittedLine[1]);
            }
        }

        void AddLocalization(string key, string value)
        {
            // For a duplicate key, the later row's value replaces the earlier one.
            if (localizationData.ContainsKey(key))
            {
                Debug.LogError("Localization already exists. Replacing.");
            }

            localizationData[key] = value;
        }
        
        /// <summary>
        /// An empty override falls back to the device language ID.
        /// </summary>
        string currentLanguage { get { return (overrideLanguage == string.Empty) ? PreciseLocale.GetLanguageID() : overrideLanguage; } }

        #endregion
    }
}
