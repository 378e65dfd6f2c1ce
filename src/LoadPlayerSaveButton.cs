/*
 * Button view whose Close hides its serialized window with Hide(false).
 */
using BI.Windows;
using UnityEngine;

public class LoadPlayerSaveButton : ButtonView
{
    [SerializeField]
    private Window loadPlayerSaveWindow;

    public void Close()
    {
        loadPlayerSaveWindow.Hide(false);
    }
}
