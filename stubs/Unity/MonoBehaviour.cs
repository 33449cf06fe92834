// Stand-in for UnityEngine.Behaviour, MonoBehaviour, Coroutine and the yield instructions; not the real UnityEngine: the frame loop in Engine drives them.
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool live;

        // Setting it on an active object calls OnEnable or OnDisable; coroutines and Invokes keep going.
        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value)
                    return;
                enabledFlag = value;
                if (!awoken || destroyed || owner is null || !owner.activeInHierarchy)
                    return;
                if (value && !live)
                {
                    live = true;
                    Engine.Message(this, "OnEnable");
                }
                else if (!value && live)
                {
                    live = false;
                    Engine.Message(this, "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled => enabledFlag && !destroyed && !(owner is null) && owner.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the body at once up to its first yield; refused (logged) when the object is inactive.
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, true);

        // Runs in scaled time, also on a disabled or inactive component; not once it is destroyed.
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction
    {
    }

    // Waits in scaled time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // Waits while keepWaiting is true (checked once a frame).
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }
}
