// Stand-in for StrangeIoC: the context, its context view and the shared state of all contexts.
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;

namespace strange.extensions.context.api
{
    // What Bind<A>() of the command and mediation binders returns: To<B>() pairs B with A.
    public class Binding
    {
        private readonly Action<Type> to;

        internal Binding(Action<Type> to) { this.to = to; }

        public Binding To<T>()
        {
            to(typeof(T));
            return this;
        }
    }
}

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        public MVCSContext context;

        // The context's commands stop when its scene goes.
        protected virtual void OnDestroy()
        {
            if (context != null) { context.removed = true; }
        }
    }

    // Creating a context binds everything at once: core binders, mapBindings, postBindings.
    public class MVCSContext
    {
        public InjectionBinder injectionBinder;
        public CommandBinder commandBinder;
        public MediationBinder mediationBinder;
        internal bool ready;
        internal bool removed;

        public MVCSContext(MonoBehaviour view)
        {
            if (view is ContextView contextView) { contextView.context = this; }
            if (StrangeRuntime.first == null) { StrangeRuntime.first = this; }
            injectionBinder = new InjectionBinder();
            commandBinder = new CommandBinder(this);
            mediationBinder = new MediationBinder();
            mapBindings();
            postBindings();
            // Ready even when an override of postBindings skipped the base.
            if (!ready) { Ready(); }
        }

        protected virtual void mapBindings() { }

        protected virtual void postBindings() { Ready(); }

        // Bindings are complete: views that woke before now get their mediators.
        private void Ready()
        {
            ready = true;
            StrangeRuntime.MediateWaiting();
        }

        // Adds the mediator bound to the view's exact type, injects it (the view fills properties
        // of its type or a base of it), then registers it.
        internal void Mediate(View view)
        {
            if (!mediationBinder.mediators.TryGetValue(view.GetType(), out Type type)) { return; }
            Mediator mediator = (Mediator)view.gameObject.AddComponent(type);
            injectionBinder.injector.Inject(mediator, new[] { view.GetType() }, new object[] { view });
            view.mediator = mediator;
            mediator.OnRegister();
        }
    }

    internal static class StrangeRuntime
    {
        // The first context created: it holds the cross-context bindings and serves views with no
        // ContextView above them.
        internal static MVCSContext first;
        internal static readonly List<View> waiting = new List<View>();
        internal static readonly HashSet<Command> retained = new HashSet<Command>();

        internal static void Reset()
        {
            first = null;
            waiting.Clear();
            retained.Clear();
        }

        internal static void Register(View view)
        {
            MVCSContext context = ContextOf(view);
            if (context != null && context.ready) { context.Mediate(view); }
            else
            {
                waiting.Add(view);
            }
        }

        internal static void MediateWaiting()
        {
            foreach (View view in waiting.ToArray())
            {
                MVCSContext context = ContextOf(view);
                if (context != null && context.ready)
                {
                    waiting.Remove(view);
                    context.Mediate(view);
                }
            }
        }

        // The context of the nearest ContextView above the view (null while it has none yet), else
        // the first context.
        private static MVCSContext ContextOf(View view)
        {
            ContextView contextView = view.GetComponentInParent<ContextView>();
            return contextView != null ? contextView.context : first;
        }
    }
}
