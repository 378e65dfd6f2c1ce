/*
 * An asset created from the editor menu that lists languages. Each entry pairs a language and
 * region name with its text asset and the font to render it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VELREVEL.Localization
{
    [CreateAssetMenu(fileName = "LocalizationParameters", 
        menuName = "TeldaLix/LocalizationParameters")]
    public class LocalizationParameters : ScriptableObject
    {
        public List<LocalizationData> localizations;
    }

    [System.Serializable]
    public class LocalizationData
    {
        public string language;
        public string languageRegion;
        public TextAsset textData;
        public Font font;
    }
}
