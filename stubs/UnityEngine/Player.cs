// Stand-in for the Unity engine's player loop: it calls the MonoBehaviour messages as Unity does
// (Awake, OnEnable, Start before the first Update, FixedUpdate, Update, coroutines, OnGUI,
// OnDisable) on a clock the host advances, and copies hierarchies for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Player
    {
        internal static bool loading;
        internal static bool buildingPrefab;
        internal static bool quit;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<ParticleSystem> particles = new List<ParticleSystem>();
        internal static readonly List<string> errors = new List<string>();
        static readonly List<MonoBehaviour> updaters = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        /// <summary>
        /// LateUpdate is not among these, so it never runs here, unlike Unity. Each message goes
        /// out once a frame, where Unity runs FixedUpdate once per fixed time step and OnGUI once
        /// per GUI event.
        /// </summary>
        static readonly string[] frameMessages = { "FixedUpdate", "Update", "OnGUI" };

        /// <summary>Empties the scene and the clock, as a new play session starts.</summary>
        internal static void Reset()
        {
            loading = buildingPrefab = quit = false;
            behaviours.Clear();
            coroutines.Clear();
            particles.Clear();
            errors.Clear();
            updaters.Clear();
            toStart.Clear();
            toDestroy.Clear();
            Time.Reset();
            Input.EndFrame();
            PlayerPrefs.Reset();
            Application.logCallback = null;
            Screen.width = 720;
            Screen.height = 1280;
        }

        internal static MethodInfo Method(Type type, string name, int parameters = 0)
        {
            if (methods.TryGetValue((type, name + parameters), out var m))
                return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                foreach (var candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (candidate.Name == name && candidate.GetParameters().Length == parameters)
                        m = candidate;
            return methods[(type, name + parameters)] = m;
        }

        internal static void Call(MonoBehaviour b, string message)
        {
            var m = Method(b.GetType(), message);
            if (m == null)
                return;
            try
            {
                var result = m.Invoke(b, null);
                if (result is IEnumerator routine)
                    b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Send(MonoBehaviour b, string message, object value)
        {
            var m = Method(b.GetType(), message, 1) ?? Method(b.GetType(), message);
            if (m == null)
                return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Register(Component c)
        {
            if (!(c is MonoBehaviour b))
                return;
            behaviours.Add(b);
            foreach (var message in frameMessages)
                if (Method(b.GetType(), message) != null)
                {
                    updaters.Add(b);
                    break;
                }
            if (Method(b.GetType(), "Start") != null)
                toStart.Add(b);
            else
                b.started = true;
            if (!loading && b.gameObject.activeInHierarchy)
                Activate(b);
        }

        internal static void Activate(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy)
                Call(b, "OnEnable");
        }

        /// <summary>Runs a change to activity or parenting, then sends OnEnable or OnDisable to
        /// each behaviour whose active state in the hierarchy changed.</summary>
        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            if (!root.inScene || loading)
            {
                change();
                return;
            }
            var all = root.GetComponentsInChildren<MonoBehaviour>(true);
            var before = new bool[all.Length];
            for (int i = 0; i < all.Length; i++)
                before[i] = all[i].gameObject.activeInHierarchy;
            change();
            for (int i = 0; i < all.Length; i++)
            {
                bool now = all[i].gameObject.activeInHierarchy;
                if (now == before[i])
                    continue;
                if (now)
                    Activate(all[i]);
                else
                {
                    StopCoroutines(all[i]);
                    if (all[i].enabled)
                        Call(all[i], "OnDisable");
                }
            }
        }

        /// <summary>Start now, for the scripts the host starts in order as the scene opens.</summary>
        internal static void RunStart(MonoBehaviour b)
        {
            if (b.started)
                return;
            b.started = true;
            toStart.Remove(b);
            Call(b, "Start");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, root = routine };
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines)
                if (c.owner == owner)
                    c.done = true;
        }

        /// <summary>One frame of dt seconds of unscaled time.</summary>
        internal static void Frame(float dt)
        {
            Time.Advance(dt);
            foreach (var b in toStart.ToArray())
                if (b.isActiveAndEnabled && !b.destroyed)
                    RunStart(b);
            GUI.BeginFrame();
            foreach (var message in frameMessages)
                foreach (var b in updaters.ToArray())
                    if (b.started && b.isActiveAndEnabled && !b.destroyed)
                        Call(b, message);
            // Coroutines resume after OnGUI here; Unity resumes those waiting on null after Update
            // and before LateUpdate.
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.Ready())
                    c.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (var p in particles.ToArray())
                p.Advance(Time.deltaTime);
            Input.EndFrame();
            foreach (var o in toDestroy.ToArray())
                DestroyNow(o);
            toDestroy.Clear();
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null)
                toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            if (obj is Component c)
            {
                // OnDestroy is never sent here, unlike Unity, which sends it to a destroyed
                // behaviour once that behaviour has run Awake.
                if (c is MonoBehaviour b)
                {
                    StopCoroutines(b);
                    if (b.isActiveAndEnabled)
                        Call(b, "OnDisable");
                    behaviours.Remove(b);
                    updaters.Remove(b);
                }
                c.destroyed = true;
                c.go.components.Remove(c);
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform)
                    DestroyNow(child.gameObject);
                foreach (var component in go.components.ToArray())
                    if (!(component is Transform))
                        DestroyNow(component);
                go.transform.SetParentQuietly(null);
                go.transform.destroyed = true;
            }
            obj.destroyed = true;
        }

        /// <summary>Copies a GameObject (or a component's GameObject) with its children and
        /// components. Serialized fields are copied, and references into the copied hierarchy point
        /// at the copies; other fields keep their initial values, as in Unity.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            // Anything but a GameObject or Component, such as a ScriptableObject, fails this cast,
            // whereas Unity's Instantiate copies it.
            var sourceRoot = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            var copy = CopyTree(sourceRoot, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, pair.Value, map);
            copy.name = sourceRoot.name + "(Clone)";
            copy.transform.SetParentQuietly(parent);
            loading = wasLoading;
            if (copy.inScene && !loading)
                foreach (var b in copy.GetComponentsInChildren<MonoBehaviour>(true))
                    if (b.gameObject.activeInHierarchy)
                        Activate(b);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { active = source.active, layer = source.layer };
            map[source] = copy;
            map[source.transform] = copy.transform;
            // Only position and scale are copied, so eulerAngles on each copy start at zero,
            // whereas Unity copies the rotation too.
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components)
                if (!(c is Transform))
                {
                    var component = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
                    map[c] = component;
                    if (copy.inScene)
                        Register(component);
                }
            foreach (Transform child in source.transform)
                CopyTree(child.gameObject, map).transform.SetParentQuietly(copy.transform);
            return copy;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType))
                        yield return f;
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray)
                return IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !t.IsInterface && !t.IsAbstract);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _:
                    return value;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                        newList.Add(CopyValue(item, map));
                    return newList;
            }
            var type = value.GetType();
            if (type.IsValueType)
                return value;
            var copy = Activator.CreateInstance(type);
            CopyFields(value, copy, map);
            return copy;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal bool done;
        double resumeTime;
        int resumeFrame;

        internal bool Ready()
        {
            return Time.frameCount >= resumeFrame && Time.now >= resumeTime - 1e-6;
        }

        internal void Step()
        {
            try
            {
                done = !root.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                done = true;
            }
            // Only WaitForSeconds delays by time; any other yielded value, including a nested
            // IEnumerator or Coroutine, resumes next frame, whereas Unity waits for a nested
            // routine to finish.
            resumeTime = root.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
            resumeFrame = Time.frameCount + 1;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
