using BI.Strange;
using UnityEngine.EventSystems;

/// <summary>
/// Clicks reach the mediator itself (it sits on the view's GameObject), so subclasses may override
/// OnRegister without calling base.
/// </summary>
public abstract class ButtonMediator<T> : BIMediator<T>, IPointerClickHandler where T : ButtonView
{
    public void OnPointerClick(PointerEventData eventData)
    {
        var button = view.button;
        if (button == null || button.interactable)
        {
            OnClick();
        }
    }

    protected virtual void OnClick()
    {
    }
}
