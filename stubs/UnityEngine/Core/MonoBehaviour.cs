// Part of the Unity engine stand-in: MonoBehaviour with Invoke and coroutines (messages are sent by the engine loop).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_OnEnableCalled;
        internal bool m_Started;

        public void Invoke(string methodName, float time) { Runtime.AddInvoke(this, methodName, time, 0f, false); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.AddInvoke(this, methodName, time, repeatRate, true); }
        public void CancelInvoke() { Runtime.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Runtime.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return Runtime.IsInvoking(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, routine); }
        public void StopAllCoroutines() { Coroutines.StopAll(this); }
    }
}
