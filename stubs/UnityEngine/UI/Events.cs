// Stand-in for UnityEngine.Events (Unity's UnityAction delegates and UnityEvent): listeners are kept in order and invoked on Invoke,
// after the persistent calls (a method of an object, by name, as a scene or prefab wires them; Instantiate points them at the copy).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        [Serializable]
        class PersistentCall
        {
            public Object target;
            public string method;
            public object[] args;
        }

        protected readonly List<Delegate> m_Calls = new List<Delegate>();
        readonly List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        protected void Add(Delegate call) { if (call != null) m_Calls.Add(call); }
        protected void Remove(Delegate call) { m_Calls.RemoveAll(d => d.Equals(call)); }
        public void RemoveAllListeners() { m_Calls.Clear(); }
        internal void AddPersistentListener(Object target, string method, params object[] args) { m_PersistentCalls.Add(new PersistentCall { target = target, method = method, args = args }); }

        // a persistent call takes no argument, its own, or the event's
        protected void InvokePersistent(params object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                var m = call.target.GetType().GetMethod(call.method);
                m.Invoke(call.target, m.GetParameters().Length == 0 ? null : call.args.Length > 0 ? call.args : args);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { InvokePersistent(); foreach (UnityAction call in m_Calls.ToArray()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void Invoke(T0 arg0) { InvokePersistent(arg0); foreach (UnityAction<T0> call in m_Calls.ToArray()) call(arg0); }
    }
}
