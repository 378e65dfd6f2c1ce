using System;
using System.Reflection;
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
            context = (T)Activator.CreateInstance(typeof(T), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions, null, new object[] { this }, null);
        }
    }
}
