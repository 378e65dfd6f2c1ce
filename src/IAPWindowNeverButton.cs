/*
 * Button view exposing the origin string of its serialized purchase window.
 */
using UnityEngine;

public class IAPWindowNeverButton : ButtonView
{
    [SerializeField]
    private IAPWindow iapWindow;

    public string origin { get { return iapWindow.origin; } }
}
