using System;
using strange.extensions.context.impl;

namespace BI.Strange
{
    /// <summary>
    /// Scene root that creates its context T, passing itself, when it wakes.
    /// </summary>
    public class BIContextView<T> : ContextView where T : BIContext
    {
        protected virtual void Awake()
        {
            // In an array, or the view binds to the bool overload as an implicit bool.
            context = (T)Activator.CreateInstance(typeof(T), new object[] { this });
        }
    }
}
