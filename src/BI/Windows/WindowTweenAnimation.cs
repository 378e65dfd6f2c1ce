/*
 * Plays a window's show and hide with DOTween: scale and canvas alpha tween together over the same
 * duration, and done fires when the scale tween completes.
 */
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
        const float DURATION = 0.2f;
        const float HIDDEN_SCALE = 0.8f;

        readonly Transform transform;
        readonly CanvasGroup canvasGroup;

        public WindowTweenAnimation(Transform transform, CanvasGroup canvasGroup)
        {
            this.transform = transform;
            this.canvasGroup = canvasGroup;
        }

        public void Show(Action done)
        {
            // Running tweens are killed first so a half-played hide does not fight this show, and
            // the start values are then set so every show begins from the hidden state.
            transform.DOKill();
            transform.localScale = Vector3.one * HIDDEN_SCALE;
            canvasGroup.DOKill();
            canvasGroup.alpha = 0f;
            canvasGroup.DOFade(1f, DURATION).SetEase(Ease.OutCubic);
            // OutBack overshoots past full scale before settling.
            transform.DOScale(1f, DURATION).SetEase(Ease.OutBack).OnComplete(() => { if (done != null) { done(); } });
        }

        public void Hide(Action done)
        {
            // Hide starts from the current scale and alpha, so hiding during a show turns back
            // from where it is.
            transform.DOKill();
            canvasGroup.DOKill();
            canvasGroup.DOFade(0f, DURATION).SetEase(Ease.InCubic);
            transform.DOScale(HIDDEN_SCALE, DURATION).SetEase(Ease.InBack).OnComplete(() => { if (done != null) { done(); } });
        }
    }
}
