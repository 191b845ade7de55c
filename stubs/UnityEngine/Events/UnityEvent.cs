// Stand-in for UnityEngine.Events.UnityEventBase, UnityEvent and UnityEvent<T0> (Unity engine): runtime listeners that really get invoked.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        // Runtime listeners live outside the event object, so a copy made by Instantiate starts without them, as in the engine.
        private static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> sListeners = new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

        private List<Delegate> Listeners
        {
            get { return sListeners.GetValue(this, aEvent => new List<Delegate>()); }
        }

        protected void AddCall(Delegate aListener)
        {
            Listeners.Add(aListener);
        }

        /// <summary>
        /// Removes only the first equal delegate in this stub, unlike Unity, which drops every
        /// runtime listener with the same target and method.
        /// </summary>
        protected void RemoveCall(Delegate aListener)
        {
            Listeners.Remove(aListener);
        }

        protected Delegate[] GetCalls()
        {
            return Listeners.ToArray();
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction aCall)
        {
            AddCall(aCall);
        }

        public void RemoveListener(UnityAction aCall)
        {
            RemoveCall(aCall);
        }

        public void Invoke()
        {
            foreach (Delegate call in GetCalls())
            {
                ((UnityAction)call)();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> aCall)
        {
            AddCall(aCall);
        }

        public void RemoveListener(UnityAction<T0> aCall)
        {
            RemoveCall(aCall);
        }

        public void Invoke(T0 aArg0)
        {
            foreach (Delegate call in GetCalls())
            {
                ((UnityAction<T0>)call)(aArg0);
            }
        }
    }
}
