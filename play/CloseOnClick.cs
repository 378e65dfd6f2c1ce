using BI.Windows;
using UnityEngine;
using UnityEngine.EventSystems;

// Scene wiring: what a button's OnClick event calls in the scene file (close its window). The
// Button stand-in has no OnClick event, so the host adds this to the window buttons that close.
public class CloseOnClick : MonoBehaviour, IPointerClickHandler
{
    public Window window;

    public void OnPointerClick(PointerEventData eventData)
    {
        window.Close();
    }
}
