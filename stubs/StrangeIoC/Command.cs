// Stand-in for StrangeIoC: commands and the binder that runs them when their signal is dispatched.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.impl
{
    public class Command
    {
        private bool released;

        public virtual void Execute() { }

        // Keeps the command alive until Release; a Retain after Release (work already done) is ignored.
        public void Retain()
        {
            if (!released) { StrangeRuntime.retained.Add(this); }
        }

        public void Release()
        {
            released = true;
            StrangeRuntime.retained.Remove(this);
        }
    }

    public class CommandBinder
    {
        private readonly MVCSContext context;
        private readonly Dictionary<Type, List<Type>> commands = new Dictionary<Type, List<Type>>();

        internal CommandBinder(MVCSContext context) { this.context = context; }

        public Binding Bind<T>() { return new Binding(command => Add(typeof(T), command)); }

        // The first command bound to a signal makes the signal an injectable singleton (unless it
        // is bound already) and listens to it. A pair bound twice runs once.
        internal void Add(Type signalType, Type commandType)
        {
            if (!commands.TryGetValue(signalType, out List<Type> list))
            {
                commands[signalType] = list = new List<Type>();
                if (context.injectionBinder.Find(signalType) == null) { context.injectionBinder.Bind(signalType).ToSingleton(); }
                IPayloadSignal signal = (IPayloadSignal)context.injectionBinder.GetInstance(signalType);
                Type[] types = signal.PayloadTypes;
                signal.AddCommandListener(values => Run(list, types, values));
            }
            if (!list.Contains(commandType)) { list.Add(commandType); }
        }

        // Each dispatch makes new commands, injects them (payload values by type) and executes them.
        private void Run(List<Type> list, Type[] types, object[] values)
        {
            if (context.removed) { return; }
            foreach (Type type in list.ToArray())
            {
                Command command = (Command)Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions, null, null, null);
                context.injectionBinder.injector.Inject(command, types, values);
                command.Execute();
            }
        }
    }
}
