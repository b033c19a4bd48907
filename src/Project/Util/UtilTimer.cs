/*
 * Stopwatch component. Create builds a new GameObject carrying it, and StartTimer launches a
 * coroutine that zeroes time and adds Time.deltaTime each frame. GetTime returns the elapsed
 * seconds, and StopTimer halts counting but keeps the last value. RestartTimer stops and then
 * starts, resetting the count to zero.
 */
using System.Collections;
using UnityEngine;

namespace Project.Util
{
    public class UtilTimer : MonoBehaviour
    {
        private float time;
        private bool isTimerRunning;

        public static UtilTimer Create()
        {
            UtilTimer utilTimer = new GameObject().AddComponent<UtilTimer>();
            utilTimer.name = typeof(UtilTimer).Name;
            return utilTimer;
        }

        public float GetTime()
        {
            return time;
        }

        public void RestartTimer()
        {
            StopTimer();
            StartTimer();
        }

        public void StartTimer()
        {
            // Prevents a second coroutine from starting, which would add deltaTime twice per
            // frame.
            if (isTimerRunning)
            {
                return;
            }

            isTimerRunning = true;
            StartCoroutine(TimerRoutine());
        }

        public void StopTimer()
        {
            isTimerRunning = false;
            // StopAllCoroutines stops every coroutine on this component, and TimerRoutine is the
            // only one this class starts.
            StopAllCoroutines();
        }

        private IEnumerator TimerRoutine()
        {
            time = 0f;

            while (true)
            {
                // Yields before adding, so the frame in which the timer starts adds nothing.
                yield return null;

                time += Time.deltaTime;
            }
        }
    }
}
