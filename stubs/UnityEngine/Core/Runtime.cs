// Part of the Unity engine stand-in: the live objects, their lifecycle messages, Destroy and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        public static readonly List<GameObject> GameObjects = new List<GameObject>();
        public static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        public static int BuildingAssets;

        class PendingDestroy { public Object Target; public double Time; }
        static readonly List<PendingDestroy> s_PendingDestroys = new List<PendingDestroy>();

        class InvokeEntry { public MonoBehaviour Owner; public string Method; public double Due; public float Rate; public bool Repeat; public bool Cancelled; }
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

        // ---- calls ----

        public static void ReportException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.Error.WriteLine("[exception] " + e);
            // Unity logs an exception thrown from a script message and goes on. This stub writes
            // it to standard error, and when StandIn.ThrowExceptions is set it rethrows it with
            // its original stack trace.
            if (StandIn.ThrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
        }

        public static object Call(object target, MethodInfo m, object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (Exception e) { ReportException(e); return null; }
        }

        public static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = Messages.Find(mb.GetType(), message, 0);
            if (m == null) return;
            int n = m.GetParameters().Length;
            object r = Call(mb, m, n == 0 ? null : new object[n]);
            IEnumerator routine = r as IEnumerator;
            if (routine != null && message == "Start") mb.StartCoroutine(routine);
        }

        // ---- activation ----

        public static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
            }
            if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
            if (mb.m_Enabled && !mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_OnEnableCalled) return;
            mb.m_OnEnableCalled = false;
            Send(mb, "OnDisable");
        }

        public static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.gameObject == null) return;
            if (mb.m_Enabled)
            {
                if (mb.gameObject.activeInHierarchy) AwakeAndEnable(mb);
            }
            else Disable(mb);
        }

        // Called after activeSelf or the parent changed; `was` is activeInHierarchy before the change.
        public static void ActiveStateChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now) return;
            if (now) Activate(go);
            else Deactivate(go);
        }

        public static void Activate(GameObject go)
        {
            if (go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                if (!go.activeInHierarchy) return;
                AwakeAndEnable(mb);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.m_Parent == go.transform && child.gameObject.m_ActiveSelf) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                Disable(mb);
                Coroutines.StopAll(mb);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
        }

        // ---- destroy ----

        public static void ScheduleDestroy(Object obj, float delay)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            double due = delay > 0f ? Time.s_Time + delay : double.NegativeInfinity;
            s_PendingDestroys.Add(new PendingDestroy { Target = obj, Time = due });
        }

        public static void ProcessDestroys()
        {
            if (s_PendingDestroys.Count == 0) return;
            // In order; a Destroy called from OnDestroy is appended and handled in this same pass.
            for (int i = 0; i < s_PendingDestroys.Count; )
            {
                PendingDestroy p = s_PendingDestroys[i];
                if (p.Time > Time.s_Time + 1e-6) { i++; continue; }
                s_PendingDestroys.RemoveAt(i);
                DestroyNow(p.Target);
            }
            s_PendingDestroys.RemoveAll(p => p.Target.m_Destroyed);
            Compact();
        }

        public static void Compact()
        {
            GameObjects.RemoveAll(g => g.m_Destroyed);
            Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        public static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null) { DestroyGameObject(go); return; }
            Component c = obj as Component;
            if (c != null)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) EndBehaviour(mb);
                if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
                return;
            }
            obj.m_Destroyed = true;
        }

        static void EndBehaviour(MonoBehaviour mb)
        {
            Disable(mb);
            if (mb.m_Awoken) Send(mb, "OnDestroy");
            Coroutines.StopAll(mb);
            CancelInvoke(mb, null);
        }

        static void DestroyGameObject(GameObject root)
        {
            if (root.activeInHierarchy) Deactivate(root);
            List<GameObject> all = new List<GameObject>();
            CollectTree(root, all);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.m_Destroyed) EndBehaviour(mb);
                }
            }
            Transform t = root.transform;
            if (t.m_Parent != null) { t.m_Parent.m_Children.Remove(t); t.m_Parent = null; }
            foreach (GameObject go in all)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
        }

        static void CollectTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.m_Children) CollectTree(child.gameObject, list);
        }

        // Destroys every object at once (test reset): no pending work survives.
        public static void DestroyAll()
        {
            foreach (GameObject go in GameObjects.ToArray())
            {
                if (go.m_Destroyed || go.transform.m_Parent != null) continue;
                try { DestroyNow(go); } catch (Exception e) { Console.Error.WriteLine("[exception] " + e); }
            }
            foreach (GameObject go in GameObjects) go.m_Destroyed = true;
            GameObjects.Clear();
            Behaviours.Clear();
            s_PendingDestroys.Clear();
            s_Invokes.Clear();
            Coroutines.Clear();
        }

        // ---- per-frame messages ----

        public static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in Behaviours.ToArray())
                {
                    if (mb.m_Started || mb.m_Destroyed || !mb.m_Awoken || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    any = true;
                    Send(mb, "Start");
                }
                if (!any) break;
            }
        }

        public static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Started || !mb.isActiveAndEnabled) continue;
                Send(mb, message);
            }
        }

        public static void BroadcastApplication(string message, bool value)
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Awoken || !mb.gameObject.activeInHierarchy) continue;
                MethodInfo m = Messages.Find(mb.GetType(), message, 1);
                if (m == null) continue;
                Call(mb, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
            }
        }

        // ---- Invoke ----

        public static void AddInvoke(MonoBehaviour owner, string method, float time, float rate, bool repeat)
        {
            // The message names Unity's 0.00001 limit, but this check rejects only rates of 0 or
            // less, so a rate such as 0.000005 is accepted here.
            if (repeat && rate <= 0f) { Debug.LogError("Invoke repeat rate has to be larger than 0.00001F"); return; }
            s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.s_Time + Math.Max(0f, time), Rate = rate, Repeat = repeat });
        }

        public static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method)) e.Cancelled = true;
        }

        public static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (!e.Cancelled && ReferenceEquals(e.Owner, owner) && e.Method == method) return true;
            return false;
        }

        public static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.Cancelled) continue;
                if (e.Owner.m_Destroyed) { e.Cancelled = true; continue; }
                if (e.Due > Time.s_Time + 1e-6) continue;
                if (e.Repeat) e.Due += e.Rate;
                else e.Cancelled = true;
                MethodInfo m = Messages.Find(e.Owner.GetType(), e.Method, 0);
                if (m == null || m.GetParameters().Length != 0)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    continue;
                }
                Call(e.Owner, m, null);
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }
    }
}
