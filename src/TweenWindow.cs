/*
 * A window whose animation is a tween over its transform and its required CanvasGroup, created
 * fresh on each request.
 */
using UnityEngine;
using BI.Windows;

[RequireComponent(typeof(CanvasGroup))]
public class TweenWindow : Window
{

    protected override IWindowAnimation GetAnimation()
    {
        return new WindowTweenAnimation(transform, GetComponent<CanvasGroup>());
    }
}
