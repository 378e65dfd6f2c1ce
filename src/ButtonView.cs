using strange.extensions.mediation.impl;
using UnityEngine.UI;

/// <summary>
/// A view on a GameObject that may carry a Button (null when it has none).
/// </summary>
public class ButtonView : View
{
    public Button button
    {
        get
        {
            return GetComponent<Button>();
        }
    }
}
