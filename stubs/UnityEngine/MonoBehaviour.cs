// Stand-in for the Unity engine (UnityEngine): the base of the game's scripts. Messages (Awake,
// Start, Update...) are found by reflection and called by the Host the way Unity calls them.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started;

        /// <summary>
        /// Starts false in this stub, unlike Unity, where useGUILayout starts true.
        /// </summary>
        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, gameObject, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object result = Host.Invoke(this, methodName, value, true);
            IEnumerator routine = result as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Host.StartCoroutine(this, gameObject, routine, methodName);
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public void StopCoroutine(string methodName) { Host.StopCoroutines(this, methodName); }

        public void StopAllCoroutines() { Host.StopCoroutines(this, null); }

        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { Host.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }

        public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
