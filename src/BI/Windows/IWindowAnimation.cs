using System;

namespace BI.Windows
{
    /// <summary>
    /// Plays a window's show or hide; done runs when it has finished.
    /// </summary>
    public interface IWindowAnimation
    {
        void Show(Action done);
        void Hide(Action done);
    }
}
