/*
 * Clicking this button ends the app by killing its own operating-system process immediately.
 */
using UnityEngine;
using System.Diagnostics;

public class ApplicationQuitButton : ButtonView
{
}

public class ApplicationQuitButtonMediator : ButtonMediator<ApplicationQuitButton>
{
    protected override void OnClick()
    {
        Process.GetCurrentProcess().Kill();
    }
}
