/*
 * On Start, replaces the sibling Text component's content with LocalizationService's string for
 * the serialized key. It swaps the font only when the service supplies one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VELREVEL.Localization
{
    [RequireComponent(typeof(Text))]
    public class TextLocalization : MonoBehaviour
    {
        private Text text;
        [SerializeField] private string key;

        // Start is called before the first frame update
        void Start()
        {
            text = GetComponent<Text>();
            text.text = LocalizationService.GetLocalization(key);
            if (LocalizationService.font != null)
            {
                text.font = LocalizationService.font;
            }
        }
    }
}
