// Stand-in for the Unity engine (not the engine itself): the frame loop that the host and the
// tests drive. It finds the scripts' message methods by name, runs coroutines, carries out delayed
// destroys and scene loads at the end of a frame, copies objects for Instantiate, and hands on the
// contacts that the host reports, since physics is not simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Engine
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<GameObject[]> contacts = new List<GameObject[]>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static long frame;

        /// <summary>The host's build list: scene names by build index.</summary>
        internal static string[] BuildList = new string[0];
        /// <summary>Creates the objects of the scene named.</summary>
        internal static Action<string> SceneBuilder;
        internal static string pendingLevel;
        internal static bool QuitRequested;
        internal static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>Tests set this to see a script's exception instead of a logged error.</summary>
        internal static bool ThrowErrors;

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static GameObject[] Live() { return objects.ToArray(); }

        /// <summary>Destroys everything and puts time, input and settings back as at start-up.</summary>
        internal static void Reset()
        {
            foreach (var go in Live()) DestroyNow(go);
            destroyQueue.Clear();
            coroutines.Clear();
            contacts.Clear();
            pendingLevel = null;
            QuitRequested = false;
            OpenedUrls.Clear();
            frame = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            Input.current = new Touch[0];
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.loadedLevel = -1;
            Application.loadedLevelName = string.Empty;
            Cursor.visible = true;
            AudioListener.volume = 1;
        }

        /// <summary>One frame: Start, FixedUpdate, contacts held, Update, coroutines, then the end of
        /// the frame (destroys, input edges, scene load).</summary>
        internal static void Step(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            MonoBehaviour[] behaviours = objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var mb in behaviours.Where(it => Alive(it) && !it.started && it.enabled).ToArray())
            {
                mb.started = true;
                Call(mb, "Start", null);
            }
            // FixedUpdate runs exactly once per Step, at whatever dt is passed, unlike Unity,
            // which calls it on a fixed timestep zero or several times per frame.
            foreach (var mb in behaviours) if (Alive(mb) && mb.started && mb.enabled) Call(mb, "FixedUpdate", null);
            // An object that was deactivated has left the physics, and its contacts with it.
            contacts.RemoveAll(p => !p[0].activeInHierarchy || !p[1].activeInHierarchy);
            // Held contacts get OnCollisionStay every frame, but trigger overlaps get no
            // OnTriggerStay here, unlike Unity, which sends it while a trigger overlap lasts.
            foreach (var pair in contacts.ToArray())
            {
                Send(pair[0], "OnCollisionStay", new Collision(pair[1]));
                Send(pair[1], "OnCollisionStay", new Collision(pair[0]));
            }
            foreach (var mb in behaviours) if (Alive(mb) && mb.started && mb.enabled) Call(mb, "Update", null);
            foreach (var co in coroutines.ToArray())
            {
                if (!Alive(co.owner)) coroutines.Remove(co);
                else if (frame > co.frame && Time.time >= co.resumeAt) Advance(co);
            }
            foreach (var entry in destroyQueue.Where(e => e.Value <= Time.time).ToArray())
            {
                destroyQueue.Remove(entry);
                DestroyNow(entry.Key);
            }
            Input.down.Clear();
            Input.up.Clear();
            if (pendingLevel != null) LoadNow(pendingLevel);
        }

        internal static void LoadNow(string name)
        {
            pendingLevel = null;
            foreach (var go in Live().Where(g => !g.destroyed && g.transform.parent == null && !g.keep)) DestroyNow(go);
            Application.loadedLevelName = name;
            Application.loadedLevel = Array.IndexOf(BuildList, name);
            SceneBuilder?.Invoke(name);
        }

        private static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy; }

        private static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake", null);
        }

        internal static void AwakeTree(GameObject root)
        {
            foreach (var go in Tree(root).Where(g => g.activeInHierarchy).ToArray())
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) Awake(mb);
        }

        /// <summary>A message method of that name, public or private, with one parameter or none.</summary>
        private static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = found;
            }
            return found;
        }

        private static void Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return;
            Guard(() => m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null));
        }

        private static void Guard(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (Exception e) { Report(e); }
        }

        private static void Report(Exception e)
        {
            if (ThrowErrors) ExceptionDispatchInfo.Capture(e).Throw();
            Debug.LogError(e);
        }

        internal static void Send(GameObject go, string methodName, object value)
        {
            if (!go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) Call(mb, methodName, value);
        }

        /// <summary>The player meets (or leaves) an object: both sides get the trigger messages when
        /// either collider is a trigger, else the collision messages, held ones every frame.</summary>
        internal static void Contact(GameObject a, GameObject b, bool enter)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (enter && (ca != null && !ca.enabled || cb != null && !cb.enabled)) return;
            bool trigger = ca != null && ca.isTrigger || cb != null && cb.isTrigger;
            contacts.RemoveAll(p => p[0] == a && p[1] == b || p[0] == b && p[1] == a);
            if (trigger)
            {
                string msg = enter ? "OnTriggerEnter" : "OnTriggerExit";
                a.SendMessage(msg, cb);
                b.SendMessage(msg, ca);
                return;
            }
            if (enter) contacts.Add(new[] { a, b });
            a.SendMessage(enter ? "OnCollisionEnter" : "OnCollisionExit", new Collision(b));
            b.SendMessage(enter ? "OnCollisionEnter" : "OnCollisionExit", new Collision(a));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static void Advance(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            co.frame = frame;
            // Only WaitForSeconds holds a coroutine back. Any other yielded value, null included,
            // resumes it in the next frame's coroutine pass. So a yielded nested coroutine is not
            // waited for, unlike Unity, which resumes the outer one only when the inner one
            // finishes.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : float.NegativeInfinity;
        }

        internal static void ScheduleDestroy(Object obj, float at) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, at)); }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                c.go.components.Remove(c);
                c.destroyed = true;
                return;
            }
            if (!(obj is GameObject root)) return;
            foreach (var go in Tree(root).ToArray())
            {
                go.destroyed = true;
                go.components.ForEach(it => it.destroyed = true);
                objects.Remove(go);
            }
            root.transform.SetParentRaw(null);
            contacts.RemoveAll(p => p[0].destroyed || p[1].destroyed);
        }

        /// <summary>Copies the whole tree with its components, names the copy "Name(Clone)", and points
        /// references into the original tree at the copy's parts. Scripts keep their public fields.</summary>
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray())
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            if (copy.activeInHierarchy) AwakeTree(copy);
            return original is Component ? map[original] : copy;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParentRaw(parent);
            copy.transform.CopyLocalPose(source.transform);
            foreach (var c in source.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.go = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in source.transform.children.ToArray()) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // For script types only public fields are copied, so a private field marked
                    // SerializeField keeps its default in the clone. Unity's Instantiate copies
                    // such serialized private fields too.
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || !engineType && !f.IsPublic) continue;
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    f.SetValue(to, value);
                }
            }
        }
    }
}
