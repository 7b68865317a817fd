// Stand-in for the Unity engine's player loop. Not part of the engine's API: the host and the
// tests drive frames through EngineLoop.Frame; nothing in the game calls it. It holds the live
// scene list, runs the lifecycle callbacks by name (private ones included, up the class chain),
// coroutines, Invoke and the end-of-frame destruction, and logs an exception thrown by one
// callback without stopping the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private class InvokeEntry { public MonoBehaviour Owner; public string Method; public float Time; }

        private static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> s_toDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        private static int s_frame;

        /// <summary>True once the game has called Application.Quit; the host stops its loop.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Runs one frame of the given real length.</summary>
        public static void Frame(float seconds)
        {
            s_frame++;
            // The whole frame length, times timeScale, becomes deltaTime with no cap, unlike
            // Unity, which limits deltaTime to Time.maximumDeltaTime.
            Time.Advance(seconds);
            Input.BeginFrame();
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.m_started && mb.isActiveAndEnabled) RunStart(mb);
            // FixedUpdate runs exactly once a frame here, and Time.deltaTime inside it is the
            // frame's delta. Unity runs it zero or more times a frame to keep pace with
            // Time.fixedDeltaTime, and reports fixedDeltaTime as deltaTime there.
            foreach (MonoBehaviour mb in Behaviours()) if (mb.m_started && mb.isActiveAndEnabled) CallLifecycle(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in Behaviours()) if (mb.m_started && mb.isActiveAndEnabled) CallLifecycle(mb, "Update");
            foreach (Coroutine co in s_coroutines.ToArray())
                if (!co.Done && !co.WaitEndOfFrame && co.LastStep < s_frame && IsDue(co)) Step(co);
            foreach (InvokeEntry inv in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(inv) || Time.time < inv.Time) continue;
                s_invokes.Remove(inv);
                if (inv.Owner.m_destroyed) { s_invokes.Remove(inv); continue; }
                // A method name the owner lacks is skipped without a message, unlike Unity, which
                // logs an error that the invoked method couldn't be called.
                CallByName(inv.Owner, inv.Method, null, out bool found);
            }
            foreach (MonoBehaviour mb in Behaviours()) if (mb.m_started && mb.isActiveAndEnabled) CallLifecycle(mb, "LateUpdate");
            foreach (Coroutine co in s_coroutines.ToArray())
                if (!co.Done && co.WaitEndOfFrame) { co.WaitEndOfFrame = false; Step(co); }
            s_coroutines.RemoveAll(c => c.Done);
            foreach (KeyValuePair<Object, float> d in s_toDestroy.ToArray())
                if (d.Value <= Time.time) { s_toDestroy.Remove(d); if (!d.Key.m_destroyed) DestroyNow(d.Key); }
            Input.EndFrame();
        }

        /// <summary>What the operating system does when the app is sent to or back from the background.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in Behaviours()) if (mb.gameObject.activeInHierarchy) CallLifecycle(mb, "OnApplicationPause", paused);
        }

        /// <summary>What the engine does when the app exits: OnApplicationQuit on every script, then
        /// every object is destroyed. The time, input, level, loaded assets and the prefs held in memory
        /// start afresh after it, as in a new process.</summary>
        public static void Shutdown()
        {
            foreach (MonoBehaviour mb in Behaviours()) CallLifecycle(mb, "OnApplicationQuit");
            foreach (GameObject go in s_objects.ToArray()) if (!go.m_destroyed && go.transform.parent == null) DestroyNow(go);
            s_objects.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_toDestroy.Clear();
            s_frame = 0;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            Resources.UnloadUnusedAssets();
            PlayerPrefs.Forget();
            Application.loadedLevelName = "";
        }

        #region scene list and lifecycle
        internal static void Register(GameObject go) { s_objects.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects() { return s_objects.Where(o => !o.m_destroyed).ToArray(); }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_objects.ToArray())
                if (!go.m_destroyed)
                    foreach (Component c in go.m_components) if (c is MonoBehaviour mb) list.Add(mb);
            return list.Where(mb => !mb.m_destroyed);
        }

        private static void RunStart(MonoBehaviour mb)
        {
            mb.m_started = true;
            if (CallLifecycle(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, "Start");
        }

        /// <summary>The component has just come into an active hierarchy.</summary>
        internal static void Activate(Component c)
        {
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                CallLifecycle(c, "Awake");
                if (c.m_destroyed || !c.gameObject.activeInHierarchy) return;
            }
            if (!c.m_enabledCalled && (!(c is Behaviour b) || b.enabled))
            {
                c.m_enabledCalled = true;
                CallLifecycle(c, "OnEnable");
            }
        }

        private static void Deactivate(Component c)
        {
            if (c.m_enabledCalled) { c.m_enabledCalled = false; CallLifecycle(c, "OnDisable"); }
            if (c is MonoBehaviour mb) StopCoroutines(mb, co => true);
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (go.m_isAsset) return;
            if (active && !go.activeInHierarchy) return;
            foreach (Component c in go.m_components.ToArray()) if (!c.m_destroyed) { if (active) Activate(c); else Deactivate(c); }
            foreach (Transform child in go.transform.m_children.ToArray())
                if (child.gameObject.m_activeSelf) HierarchyActiveChanged(child.gameObject, active);
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (b.m_gameObject == null || !b.m_gameObject.activeInHierarchy || !b.m_awoken) return;
            if (enabled && !b.m_enabledCalled) { b.m_enabledCalled = true; CallLifecycle(b, "OnEnable"); }
            else if (!enabled && b.m_enabledCalled) { b.m_enabledCalled = false; CallLifecycle(b, "OnDisable"); }
        }
        #endregion

        #region destruction and loading
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) HierarchyActiveChanged(go, false);
                DestroyTree(go);
                go.transform.parent?.m_children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                Deactivate(c);
                if (c.m_awoken) CallLifecycle(c, "OnDestroy");
                c.m_destroyed = true;
                c.gameObject.m_components.Remove(c);
                CancelAll(c);
            }
            else
            {
                if (obj is ScriptableObject) { CallLifecycle(obj, "OnDisable"); CallLifecycle(obj, "OnDestroy"); }
                obj.m_destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c.m_awoken) CallLifecycle(c, "OnDestroy");
                c.m_destroyed = true;
                CancelAll(c);
            }
            go.m_destroyed = true;
            s_objects.Remove(go);
            foreach (Transform child in go.transform.m_children.ToArray()) DestroyTree(child.gameObject);
        }

        private static void CancelAll(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            StopCoroutines(mb, co => true);
            s_invokes.RemoveAll(i => i.Owner == mb);
        }

        internal static void LoadLevel(string name, bool additive)
        {
            Debug.Log("Application: level '" + name + "' loaded" + (additive ? " additively" : ""));
            Application.loadedLevelName = name;
            if (additive) return;
            foreach (GameObject go in s_objects.ToArray())
                if (!go.m_destroyed && go.transform.parent == null && !go.m_dontDestroyOnLoad) ScheduleDestroy(go, 0f);
        }
        #endregion

        #region coroutines and invoke
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { Owner = owner, Root = routine, MethodName = methodName };
            co.Stack.Push(routine);
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in s_coroutines) if (co.Owner == owner && which(co)) co.Done = true;
        }

        private static bool IsDue(Coroutine co)
        {
            if (co.WaitFor is Coroutine other) return other.Done;
            if (co.WaitFor is AsyncOperation op) return op.isDone;
            return Time.time >= co.WaitUntilTime;
        }

        private static void Step(Coroutine co)
        {
            co.LastStep = s_frame;
            co.WaitFor = null;
            co.WaitUntilTime = float.MinValue;
            while (!co.Done && co.Stack.Count > 0)
            {
                IEnumerator top = co.Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.Done = true; return; }
                if (!moved) { co.Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.Stack.Push(nested); continue; }
                if (y is WaitForSeconds w) co.WaitUntilTime = Time.time + w.m_seconds;
                else if (y is WaitForEndOfFrame) co.WaitEndOfFrame = true;
                else if (y is Coroutine || y is AsyncOperation) co.WaitFor = y;
                return;
            }
            co.Done = true;
        }

        internal static void ScheduleInvoke(MonoBehaviour owner, string method, float time)
        {
            s_invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_invokes.RemoveAll(i => i.Owner == owner && (method == null || i.Method == method));
        }
        #endregion

        #region calls by name
        private static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + argCount;
            if (s_methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition);
            s_methods[key] = found;
            return found;
        }

        /// <summary>Calls a lifecycle method if the script has one; an exception is logged.</summary>
        internal static object CallLifecycle(object target, string name, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        /// <summary>Calls a method by name with no argument or one, as SendMessage, Invoke and
        /// StartCoroutine(string) do.</summary>
        internal static object CallByName(MonoBehaviour target, string name, object arg, out bool found)
        {
            MethodInfo m = arg != null ? FindMethod(target.GetType(), name, 1) : null;
            object[] args = new[] { arg };
            if (m == null) { m = FindMethod(target.GetType(), name, 0); args = new object[0]; }
            if (m == null && arg == null) { m = FindMethod(target.GetType(), name, 1); args = new object[] { null }; }
            found = m != null;
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal static bool CallMessage(MonoBehaviour target, string name, object arg)
        {
            CallByName(target, name, arg, out bool found);
            return found;
        }
        #endregion

        #region instantiate
        /// <summary>
        /// The parent argument is never used, so a copied GameObject keeps no parent. Unity's
        /// Instantiate overloads that take a parent put the copy under it.
        /// </summary>
        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return CloneGameObject(go);
            if (original is Component c) return (Object)CloneGameObject(c.gameObject).GetComponents<Component>()[c.gameObject.m_components.IndexOf(c)];
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance) { { original, copy } };
            Serialization.CopyFields(original, copy, map);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static GameObject CloneGameObject(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyTree(original, null, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs) Serialization.CopyFields(p.Key, p.Value, map);
            copy.name = original.name + "(Clone)";
            if (copy.activeInHierarchy) HierarchyActiveChanged(copy, true);
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(original.name, false);
            copy.m_activeSelf = original.m_activeSelf;
            copy.tag = original.tag;
            copy.layer = original.layer;
            map[original] = copy;
            map[original.transform] = copy.transform;
            Transform t = copy.transform;
            t.localPosition = original.transform.localPosition;
            t.localRotation = original.transform.localRotation;
            t.localScale = original.transform.localScale;
            if (parent != null) { typeof(Transform).GetField("m_parent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(t, parent); parent.m_children.Add(t); }
            foreach (Component c in original.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_gameObject = copy;
                if (c is Behaviour b) ((Behaviour)cc).m_enabled = b.m_enabled;
                copy.m_components.Add(cc);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in original.transform.m_children) CopyTree(child.gameObject, t, map, pairs);
            return copy;
        }
        #endregion
    }
}
