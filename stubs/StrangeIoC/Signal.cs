// Stand-in for StrangeIoC: signals with 0, 1 or 2 payload values.
using System;

namespace strange.extensions.signal.impl
{
    // Lets the command binder hear a signal with its payload values and their declared types.
    internal interface IPayloadSignal
    {
        Type[] PayloadTypes { get; }
        void AddCommandListener(Action<object[]> run);
    }

    public class Signal : IPayloadSignal
    {
        private Action listeners;

        public void AddListener(Action listener)
        {
            listeners -= listener;
            listeners += listener;
        }

        public void RemoveListener(Action listener) { listeners -= listener; }

        public void Dispatch() { listeners?.Invoke(); }

        Type[] IPayloadSignal.PayloadTypes => Type.EmptyTypes;

        void IPayloadSignal.AddCommandListener(Action<object[]> run) { listeners += () => run(new object[0]); }
    }

    public class Signal<T> : IPayloadSignal
    {
        private Action<T> listeners;

        public void AddListener(Action<T> listener)
        {
            listeners -= listener;
            listeners += listener;
        }

        public void RemoveListener(Action<T> listener) { listeners -= listener; }

        public void Dispatch(T value) { listeners?.Invoke(value); }

        Type[] IPayloadSignal.PayloadTypes => new[] { typeof(T) };

        void IPayloadSignal.AddCommandListener(Action<object[]> run)
        {
            listeners += v => run(new object[] { v });
        }
    }

    /// <summary>
    /// Unlike StrangeIoC's two-value signal, this one has no AddListener or RemoveListener, so only
    /// commands bound to it hear a dispatch.
    /// </summary>
    public class Signal<T, U> : IPayloadSignal
    {
        private Action<T, U> listeners;

        public void Dispatch(T first, U second) { listeners?.Invoke(first, second); }

        Type[] IPayloadSignal.PayloadTypes => new[] { typeof(T), typeof(U) };

        void IPayloadSignal.AddCommandListener(Action<object[]> run)
        {
            listeners += (a, b) => run(new object[] { a, b });
        }
    }
}
