// Part of the Unity engine stand-in: coroutines, stepped by the engine loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, Custom, Child, EndOfFrame }

        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal bool m_Done;
        internal Wait m_Wait;
        internal double m_Until;
        internal IEnumerator m_Custom;
        internal Coroutine m_Child;
        internal int m_YieldFrame;
        internal int m_YieldPhase;
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_All = new List<Coroutine>();
        static int s_Phase;

        public static void Clear() { s_All.Clear(); }

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.m_Destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine };
            s_All.Add(c);
            Advance(c);
            return c;
        }

        public static void Stop(MonoBehaviour owner, Coroutine c)
        {
            if (c != null && ReferenceEquals(c.m_Owner, owner)) c.m_Done = true;
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine x in s_All)
                if (ReferenceEquals(x.m_Owner, owner)) x.m_Done = true;
        }

        static bool KeepWaiting(IEnumerator custom)
        {
            try { return custom.MoveNext(); }
            catch (Exception e) { Runtime.ReportException(e); return false; }
        }

        // Runs the routine to its next yield and records what it waits for.
        static void Advance(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Owner.m_Destroyed) { c.m_Done = true; return; }
                bool more;
                try { more = c.m_Routine.MoveNext(); }
                catch (Exception e) { Runtime.ReportException(e); more = false; }
                if (c.m_Done) return;
                if (!more) { Finish(c); return; }
                object y = c.m_Routine.Current;
                c.m_YieldFrame = Time.frameCount;
                c.m_YieldPhase = s_Phase;
                c.m_Custom = null; c.m_Child = null;
                if (y == null) { c.m_Wait = Coroutine.Wait.NextFrame; return; }
                WaitForSeconds w = y as WaitForSeconds;
                if (w != null) { c.m_Wait = Coroutine.Wait.Seconds; c.m_Until = Time.s_Time + w.m_Seconds; return; }
                if (y is WaitForEndOfFrame) { c.m_Wait = Coroutine.Wait.EndOfFrame; return; }
                Coroutine child = y as Coroutine;
                if (child == null && y is IEnumerator && !(y is CustomYieldInstruction))
                {
                    child = new Coroutine { m_Owner = c.m_Owner, m_Routine = (IEnumerator)y };
                    s_All.Add(child);
                    Advance(child);
                }
                if (child != null)
                {
                    if (child.m_Done) continue;
                    c.m_Wait = Coroutine.Wait.Child;
                    c.m_Child = child;
                    child.m_Waiters.Add(c);
                    return;
                }
                IEnumerator custom = y as IEnumerator;
                if (custom != null)
                {
                    if (!KeepWaiting(custom)) continue;
                    c.m_Wait = Coroutine.Wait.Custom;
                    c.m_Custom = custom;
                    return;
                }
                // Any other yielded value resumes next frame; in Unity, WaitForFixedUpdate resumes
                // after FixedUpdate instead.
                c.m_Wait = Coroutine.Wait.NextFrame;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            foreach (Coroutine w in c.m_Waiters.ToArray())
                if (!w.m_Done && w.m_Wait == Coroutine.Wait.Child && ReferenceEquals(w.m_Child, c)) Advance(w);
            c.m_Waiters.Clear();
        }

        // After Update: yield null, WaitForSeconds and custom instructions resume (never in the frame they yielded).
        public static void RunUpdate()
        {
            s_Phase++;
            foreach (Coroutine c in s_All.ToArray())
            {
                if (c.m_Done || c.m_YieldFrame >= Time.frameCount) continue;
                if (c.m_Owner.m_Destroyed) { c.m_Done = true; continue; }
                switch (c.m_Wait)
                {
                    case Coroutine.Wait.NextFrame:
                        Advance(c);
                        break;
                    case Coroutine.Wait.Seconds:
                        if (Time.s_Time >= c.m_Until - 1e-6) Advance(c);
                        break;
                    case Coroutine.Wait.Custom:
                        if (!KeepWaiting(c.m_Custom)) Advance(c);
                        break;
                }
            }
            s_All.RemoveAll(c => c.m_Done);
        }

        // After LateUpdate: WaitForEndOfFrame yielded before this point resumes.
        public static void RunEndOfFrame()
        {
            s_Phase++;
            int phase = s_Phase;
            foreach (Coroutine c in s_All.ToArray())
            {
                if (c.m_Done || c.m_Wait != Coroutine.Wait.EndOfFrame || c.m_YieldPhase >= phase) continue;
                if (c.m_Owner.m_Destroyed) { c.m_Done = true; continue; }
                Advance(c);
            }
            s_All.RemoveAll(c => c.m_Done);
        }
    }
}
