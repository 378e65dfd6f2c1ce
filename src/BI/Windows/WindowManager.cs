using System.Collections.Generic;
using System.Linq;

namespace BI.Windows
{
    /// <summary>
    /// The windows now shown, in the order they were shown; the last one is on top.
    /// </summary>
    public static class WindowManager
    {
        static readonly List<Window> windows = new List<Window>();

        internal static void Add(Window window)
        {
            windows.Remove(window);
            windows.Add(window);
        }

        internal static void Remove(Window window)
        {
            windows.Remove(window);
        }

        public static Window GetTopWindow()
        {
            return windows.Count > 0 ? windows[windows.Count - 1] : null;
        }

        public static void HideAll<T>() where T : Window
        {
            foreach (T window in windows.OfType<T>().ToList())
            {
                window.Hide();
            }
        }
    }
}
