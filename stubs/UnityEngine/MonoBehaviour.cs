// Stand-in for the Unity engine (UnityEngine.MonoBehaviour, ScriptableObject, Coroutine and the
// yield instructions): scripts whose lifecycle methods EngineLoop finds by name, coroutines and
// Invoke by method name.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            object result = EngineLoop.CallByName(this, methodName, value, out bool found);
            if (!found) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return result is IEnumerator e ? EngineLoop.StartCoroutine(this, e, methodName) : null;
        }
        public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, c => c.MethodName == methodName); }
        public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { EngineLoop.ScheduleInvoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineLoop.CallLifecycle(so, "Awake");
            EngineLoop.CallLifecycle(so, "OnEnable");
            return so;
        }
    }

    public class YieldInstruction { }

    /// <summary>A running coroutine: a stack of enumerators and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly System.Collections.Generic.Stack<IEnumerator> Stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal MonoBehaviour Owner;
        internal IEnumerator Root;
        internal string MethodName;
        internal bool Done;
        internal int LastStep;
        internal float WaitUntilTime = float.MinValue;
        internal bool WaitEndOfFrame;
        internal object WaitFor;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// isDone starts true and nothing here sets it false, unlike Unity, where it becomes true
        /// only once the operation has finished.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }
}
