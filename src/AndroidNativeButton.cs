using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The back key goes to exactly one enabled instance: the one with the highest GetPriority() >= 0
/// (the most recently enabled on a tie). The first Update of the frame decides for all.
/// </summary>
public abstract class AndroidNativeButton : MonoBehaviour
{
    static readonly List<AndroidNativeButton> enabledButtons = new List<AndroidNativeButton>();
    static int handledFrame = -1;

    protected int priority;

    public virtual int GetPriority()
    {
        return priority;
    }

    protected abstract void OnBack();

    void OnEnable()
    {
        enabledButtons.Add(this);
    }

    void OnDisable()
    {
        enabledButtons.Remove(this);
    }

    void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            handledFrame = -1;
            return;
        }
        if (handledFrame == Time.frameCount)
        {
            return;
        }
        handledFrame = Time.frameCount;

        AndroidNativeButton target = null;
        int best = 0;
        foreach (var button in enabledButtons)
        {
            int p = button.GetPriority();
            if (p >= best)
            {
                target = button;
                best = p;
            }
        }
        if (target != null)
        {
            target.OnBack();
        }
    }
}
