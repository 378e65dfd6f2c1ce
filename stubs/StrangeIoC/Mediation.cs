// Stand-in for StrangeIoC: views, mediators and the mediation binder.
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace strange.extensions.mediation.api
{
    public class MediationBinder
    {
        // Exact view type -> mediator type.
        internal readonly Dictionary<Type, Type> mediators = new Dictionary<Type, Type>();

        public Binding Bind<T>() { return new Binding(mediator => mediators[typeof(T)] = mediator); }
    }
}

namespace strange.extensions.mediation.impl
{
    // Registers with its context in Awake, or in Start when an override of Awake skipped the base.
    public class View : MonoBehaviour
    {
        private bool registered;
        internal Mediator mediator;

        protected virtual void Awake() { Register(); }

        protected virtual void Start()
        {
            if (!registered) { Register(); }
        }

        protected virtual void OnDestroy()
        {
            StrangeRuntime.waiting.Remove(this);
            // Not "!= null": the mediator component may be destroyed already with the same object.
            if (mediator is Mediator m)
            {
                mediator = null;
                m.OnRemove();
            }
        }

        private void Register()
        {
            registered = true;
            StrangeRuntime.Register(this);
        }
    }

    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister() { }

        public virtual void OnRemove() { }
    }
}
