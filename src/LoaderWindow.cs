/*
 * Loading window that hides itself hideAfter seconds after Start, and also when the app loses
 * focus if hideOnFocusLost is set.
 */
using BI.Windows;
using UnityEngine;

public class LoaderWindow : Window
{
    public float hideAfter = 3.0f;
    public bool hideOnFocusLost = true;

    protected override void Start()
    {
        Invoke("Hide", hideAfter);
        base.Start();
    }

    void OnApplicationFocus(bool focus)
    {
        if (hideOnFocusLost && !focus)
        {
            Hide();
        }
    }
}
