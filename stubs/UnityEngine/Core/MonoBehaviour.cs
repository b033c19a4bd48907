// Stand-in for the Unity engine: MonoBehaviour (messages found by reflection), coroutines and yield instructions.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines and delayed Invoke calls are queued with Engine, which runs them; Coroutine and
    /// the wait types hold only the state Engine reads.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableSent;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + go.nm + "' is inactive!");
                return null;
            }
            return Engine.Run(this, routine);
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.Stop(routine); }
        public void StopAllCoroutines() { Engine.StopAll(this); }
        public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float until;
        internal bool done;
        internal int frame = -1, endFrame = -1;
        internal Coroutine child, waiter;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
