// Part of the Unity engine stand-in: UnityEvent, with runtime listeners and the persistent calls read from data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // A call set up in data: a method by name on the target (a GameObject: the first of its components that has it).
    internal sealed class PersistentCall
    {
        public Object Target;
        public string Method;
        public object Argument;
        public bool HasArgument;
    }

    public abstract class UnityEventBase
    {
        internal readonly List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        internal void AddPersistentCall(Object target, string method, object argument, bool hasArgument)
        {
            m_PersistentCalls.Add(new PersistentCall { Target = target, Method = method, Argument = argument, HasArgument = hasArgument });
        }

        // A copy for Instantiate: same type, persistent calls with remapped targets, no runtime listeners.
        internal UnityEventBase CloneRemapped(Func<Object, Object> remap)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (PersistentCall c in m_PersistentCalls)
            {
                Object argObj = c.Argument as Object;
                copy.m_PersistentCalls.Add(new PersistentCall
                {
                    Target = remap(c.Target),
                    Method = c.Method,
                    Argument = (object)argObj != null ? remap(argObj) : c.Argument,
                    HasArgument = c.HasArgument
                });
            }
            return copy;
        }

        // The object and method a persistent call reaches, or null.
        internal static object ResolveReceiver(Object target, string method, int preferredParams, out MethodInfo found)
        {
            found = null;
            // A GameObject target is searched only through its components, so a persistent call to
            // a GameObject method such as SetActive is reported as missing here, unlike Unity,
            // where a persistent call on a GameObject calls that GameObject's own method.
            GameObject go = target as GameObject;
            if ((object)go != null)
            {
                foreach (Component c in go.m_Components)
                {
                    found = Messages.Find(c.GetType(), method, preferredParams);
                    if (found != null) return c;
                }
                return null;
            }
            found = Messages.Find(target.GetType(), method, preferredParams);
            return found != null ? target : null;
        }

        internal static object ConvertArgument(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            GameObject go = value as GameObject;
            if ((object)go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        internal void InvokePersistent(object[] eventArgs)
        {
            foreach (PersistentCall c in m_PersistentCalls.ToArray())
            {
                if (c.Target == null) continue;
                int preferred = c.HasArgument || eventArgs.Length > 0 ? 1 : 0;
                MethodInfo m;
                object receiver = ResolveReceiver(c.Target, c.Method, preferred, out m);
                if (receiver == null)
                {
                    Debug.LogError("UnityEvent: no method " + c.Method + " on " + c.Target.name);
                    continue;
                }
                ParameterInfo[] ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    object value = c.HasArgument ? c.Argument : (eventArgs.Length > 0 ? eventArgs[0] : null);
                    args = new object[] { ConvertArgument(value, ps[0].ParameterType) };
                }
                try { m.Invoke(receiver, args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_Calls.Add(call); }

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction a in m_Calls.ToArray()) a();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> a in m_Calls.ToArray()) a(arg0);
        }
    }
}
