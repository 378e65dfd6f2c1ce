using System;
using DG.Tweening;
using UnityEngine;

namespace BI.Windows
{
    /// <summary>
    /// Scales the window up from 0.8 while fading it in, and the reverse to hide.
    /// </summary>
    public class WindowTweenAnimation : IWindowAnimation
    {
        const float Duration = 0.2f;
        const float HiddenScale = 0.8f;

        readonly Transform transform;
        readonly CanvasGroup canvasGroup;

        public WindowTweenAnimation(Transform transform, CanvasGroup canvasGroup)
        {
            this.transform = transform;
            this.canvasGroup = canvasGroup;
        }

        public void Show(Action done)
        {
            transform.DOKill();
            transform.localScale = Vector3.one * HiddenScale;
            canvasGroup.DOKill();
            canvasGroup.alpha = 0f;
            canvasGroup.DOFade(1f, Duration).SetEase(Ease.OutCubic);
            transform.DOScale(1f, Duration).SetEase(Ease.OutBack).OnComplete(() => done?.Invoke());
        }

        public void Hide(Action done)
        {
            transform.DOKill();
            canvasGroup.DOKill();
            canvasGroup.DOFade(0f, Duration).SetEase(Ease.InCubic);
            transform.DOScale(HiddenScale, Duration).SetEase(Ease.InBack).OnComplete(() => done?.Invoke());
        }
    }
}
