// Stand-in for Unity's coroutine types: YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>A running coroutine: what it waits for and who waits for it.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal object wait;
        internal int frame, phase;
        internal double until;
        internal bool done;
        internal Coroutine waiter;
        internal Coroutine() { }
    }

    /// <summary>Resumes once that much game time (scaled) has passed, at least one frame later.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Resumes after LateUpdate of the frame.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

}
