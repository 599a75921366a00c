// Stand-in for Unity's Behaviour and MonoBehaviour (scripts): enabled, Invoke and coroutines,
// with Coroutine and WaitForSeconds. UnityHost runs them each frame.
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        // Calls the named method (private too) after the given seconds of scaled time
        public void Invoke(string methodName, float time)
        {
            UnityHost.AddInvoke(this, methodName, Time.time + time);
        }

        // Runs the routine to its first yield now; UnityHost resumes it on later frames
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this, routine = routine };
            UnityHost.Step(co);
            if (!co.done)
            {
                UnityHost.coroutines.Add(co);
            }
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
                UnityHost.coroutines.Remove(routine);
            }
        }
    }

    // A running coroutine, as StartCoroutine returns it
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal bool waitsTime;
        internal int resumeFrame;
        internal float resumeTime;

        internal Coroutine()
        {
        }
    }

    // Yielded from a coroutine: resume once this much scaled time has passed
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
