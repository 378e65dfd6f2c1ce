// Stand-in for StrangeIoC: the injection binder, its bindings and the injector.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.context.impl;

namespace strange.extensions.injector.api
{
    public class InjectionBinder
    {
        public readonly Injector injector;
        private readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();
        // Filled only in the first context's binder: the bindings every context sees.
        internal readonly Dictionary<Type, InjectionBinding> cross = new Dictionary<Type, InjectionBinding>();

        public InjectionBinder() { injector = new Injector(this); }

        // Binding a type again returns its binding, so the calls on it amend it.
        public InjectionBinding Bind<T>() { return Bind(typeof(T)); }

        internal InjectionBinding Bind(Type type)
        {
            if (!bindings.TryGetValue(type, out InjectionBinding binding))
            {
                bindings[type] = binding = new InjectionBinding(this, type);
            }
            return binding;
        }

        public T GetInstance<T>() { return (T)GetInstance(typeof(T)); }

        internal object GetInstance(Type type)
        {
            InjectionBinding binding = Find(type);
            if (binding == null) { throw new InvalidOperationException("StrangeIoC: nothing is bound to " + type.FullName); }
            return binding.Resolve();
        }

        // A binding of this context, else a cross-context one.
        internal InjectionBinding Find(Type type)
        {
            if (bindings.TryGetValue(type, out InjectionBinding binding)) { return binding; }
            MVCSContext first = StrangeRuntime.first;
            if (first != null && first.injectionBinder.cross.TryGetValue(type, out binding)) { return binding; }
            return null;
        }
    }

    public class InjectionBinding
    {
        private readonly InjectionBinder binder;
        private readonly Type type;
        private object value;
        private bool hasValue;
        private bool singleton;

        internal InjectionBinding(InjectionBinder binder, Type type)
        {
            this.binder = binder;
            this.type = type;
        }

        public InjectionBinding ToSingleton()
        {
            singleton = true;
            return this;
        }

        public InjectionBinding ToValue(object o)
        {
            value = o;
            hasValue = true;
            return this;
        }

        // Hands the binding to the first context, so every context can resolve it.
        public InjectionBinding CrossContext()
        {
            (StrangeRuntime.first?.injectionBinder ?? binder).cross[type] = this;
            return this;
        }

        // A singleton is made on first use, kept before it is injected (so cycles resolve), and
        // injected once, by the context that bound it.
        internal object Resolve()
        {
            if (hasValue) { return value; }
            object o = Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions, null, null, null);
            if (singleton)
            {
                value = o;
                hasValue = true;
            }
            binder.injector.Inject(o);
            return o;
        }
    }

    public class Injector
    {
        private readonly InjectionBinder binder;

        internal Injector(InjectionBinder binder) { this.binder = binder; }

        public void Inject(object target) { Inject(target, null, null); }

        // Fills [Inject] properties, taking a given value whose type fits the property before the
        // bindings (a command's payload, a mediator's view), then calls [PostConstruct] methods.
        internal void Inject(object target, Type[] types, object[] values)
        {
            if (target == null) { throw new ArgumentNullException(nameof(target), "StrangeIoC: nothing to inject"); }
            foreach (PropertyInfo p in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (!p.IsDefined(typeof(Inject), true)) { continue; }
                int i = types == null ? -1 : Array.FindIndex(types, t => p.PropertyType.IsAssignableFrom(t));
                p.SetValue(target, i >= 0 ? values[i] : binder.GetInstance(p.PropertyType));
            }
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (m.IsDefined(typeof(PostConstruct), true))
                {
                    m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
            }
        }
    }
}
