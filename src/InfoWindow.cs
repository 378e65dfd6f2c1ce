/*
 * A tweened window whose only content is a description text set through Initialize.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoWindow : TweenWindow
{
    [SerializeField]
    private Text description;

    public void Initialize(string descriptionText)
    {
        description.text = descriptionText;
    }
}
