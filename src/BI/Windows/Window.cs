using strange.extensions.mediation.impl;

namespace BI.Windows
{
    /// <summary>
    /// Show activates the window and plays its animation; Hide(animated) plays the hide animation
    /// (or none when false) and then deactivates it; Close hides it and destroys it. A window is
    /// in WindowManager from Show until Hide or Close.
    /// </summary>
    public class Window : View
    {
        protected virtual IWindowAnimation GetAnimation()
        {
            return null;
        }

        public void Show()
        {
            gameObject.SetActive(true);
            WindowManager.Add(this);
            var animation = GetAnimation();
            if (animation != null)
            {
                animation.Show(null);
            }
        }

        public void Hide()
        {
            Hide(true);
        }

        public void Hide(bool animated)
        {
            HideWindow(animated, false);
        }

        public void Close()
        {
            HideWindow(true, true);
        }

        protected override void OnDestroy()
        {
            WindowManager.Remove(this);
            base.OnDestroy();
        }

        void HideWindow(bool animated, bool destroy)
        {
            WindowManager.Remove(this);
            var animation = animated && gameObject.activeInHierarchy ? GetAnimation() : null;
            if (animation == null)
            {
                FinishHide(destroy);
            }
            else
            {
                animation.Hide(() => FinishHide(destroy));
            }
        }

        void FinishHide(bool destroy)
        {
            if (this == null)
            {
                return;
            }
            if (destroy)
            {
                Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
