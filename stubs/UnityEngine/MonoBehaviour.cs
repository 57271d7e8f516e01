// Stand-in for Unity's MonoBehaviour: coroutines (by IEnumerator or by name) and Invoke, run by EngineLoop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield now; EngineLoop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCo(this, routine, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = EngineLoop.Find(GetType(), methodName, 1);
            if (m == null || (value == null && EngineLoop.Find(GetType(), methodName, 0) != null)) m = EngineLoop.Find(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = EngineLoop.Call(this, m, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
            return EngineLoop.StartCo(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCo(this, c => c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) EngineLoop.StopCo(this, c => c == routine); }
        /// <summary>Stops the coroutines started by that method name.</summary>
        public void StopCoroutine(string methodName) { EngineLoop.StopCo(this, c => c.method == methodName); }
        public void StopAllCoroutines() { EngineLoop.StopCo(this, c => true); }

        /// <summary>Calls the method (no arguments) after time seconds of game time.</summary>
        public void Invoke(string methodName, float time) { EngineLoop.invokes.Add((this, methodName, Time.timeD + time)); }
        public void CancelInvoke() { EngineLoop.invokes.RemoveAll(i => ReferenceEquals(i.b, this)); }
        public void CancelInvoke(string methodName) { EngineLoop.invokes.RemoveAll(i => ReferenceEquals(i.b, this) && i.m == methodName); }
        public bool IsInvoking(string methodName) { return EngineLoop.invokes.Exists(i => ReferenceEquals(i.b, this) && i.m == methodName); }
    }
}
