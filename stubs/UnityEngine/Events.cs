// Stand-in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent with runtime and persistent listeners).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    /// <summary>
    /// Only three of Unity's modes exist here; Unity also has Object, Float, String and Bool modes
    /// for persistent listeners.
    /// </summary>
    public enum PersistentListenerMode { EventDefined, Void, Int }

    /// <summary>A listener stored with the object (as the editor stores one): target, method name, fixed argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object m_Target;
        public string m_MethodName;
        public PersistentListenerMode m_Mode;
        public int m_IntArgument;

        internal void invoke(object[] event_args, Type[] event_types)
        {
            if (m_Target == null) return;
            object[] args = m_Mode == PersistentListenerMode.Void ? new object[0]
                : m_Mode == PersistentListenerMode.EventDefined ? event_args
                : new object[] { m_IntArgument };
            Type[] types = m_Mode == PersistentListenerMode.EventDefined ? event_types
                : m_Mode == PersistentListenerMode.Void ? Type.EmptyTypes : new[] { typeof(int) };
            MethodInfo m = null;
            for (Type t = m_Target.GetType(); m == null && t != null; t = t.BaseType)
                m = t.GetMethod(m_MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
            if (m == null) throw new MissingMethodException(m_Target.GetType().Name, m_MethodName);
            try { m.Invoke(m_Target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        internal readonly List<Delegate> listeners = new List<Delegate>();

        /// <summary>Removes runtime listeners only; persistent ones stay, as in the engine.</summary>
        public void RemoveAllListeners() => listeners.Clear();

        protected void add_persistent(Delegate call, PersistentListenerMode mode, object arg)
        {
            if (!(call.Target is Object target) || call.Method.IsStatic)
                throw new ArgumentException("A persistent listener must be a method of a UnityEngine.Object (not a lambda or a static method).");
            var pc = new PersistentCall { m_Target = target, m_MethodName = call.Method.Name, m_Mode = mode };
            if (arg is int i) pc.m_IntArgument = i;
            m_PersistentCalls.Add(pc);
        }
        /// <summary>
        /// Unity lets only editor code add persistent listeners, through
        /// UnityEventTools.AddPersistentListener; here they can be added at runtime as members of
        /// the event itself.
        /// </summary>
        public void AddPersistentListener(UnityAction call) => add_persistent(call, PersistentListenerMode.Void, null);
        public void AddPersistentListener(UnityAction<int> call, int argument) => add_persistent(call, PersistentListenerMode.Int, argument);

        /// <summary>Persistent calls first, then runtime listeners.</summary>
        protected void invoke_persistent(object[] args, params Type[] types) { foreach (PersistentCall pc in m_PersistentCalls.ToArray()) pc.invoke(args, types); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            invoke_persistent(new object[0]);
            foreach (Delegate d in listeners.ToArray()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        /// <summary>A persistent listener that receives the event's own argument.</summary>
        public void AddPersistentListener(UnityAction<T0> call) => add_persistent(call, PersistentListenerMode.EventDefined, null);
        public void Invoke(T0 arg0)
        {
            invoke_persistent(new object[] { arg0 }, typeof(T0));
            foreach (Delegate d in listeners.ToArray()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
