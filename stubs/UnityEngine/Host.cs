// Stand-in for the Unity engine (UnityEngine): the player's part that runs the game — the frame
// loop, messages found by name, coroutines, Invoke, Destroy, Instantiate, scene loads and the
// pointer — written from the game's calls. Host is the stand-in's own API:
// the player program and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Host
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Until }

        private class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float rate; // > 0 repeats
            public bool cancelled;
        }

        private class DelayedDestroy
        {
            public Object target;
            public float due;
        }

        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        private static readonly List<GameObject> prefabs = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<DelayedDestroy> destroys = new List<DelayedDestroy>();
        private static readonly List<string> reports = new List<string>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        internal static string activeScene = "";
        private static string pendingScene;
        private static AsyncOperation pendingOperation;
        private static bool building;
        private static bool inFrame;
        private static bool endOfFrame;
        private static GameObject pressed;
        private static bool pointerHeld;

        private const float Step = 1f / 60f;
        private const float Slack = 0.0001f; // float rounding allowance on due times

        // ---- Host's own API ----

        /// <summary>
        /// One frame of 1/60 s of game time: pending scene load; Start; OnMouseDrag while the
        /// pointer is held; Update; coroutines; Invoke; LateUpdate; end-of-frame coroutines;
        /// delayed Destroy.
        /// </summary>
        public static void Frame()
        {
            // Game time moves by a fixed 1/60 s for each Frame call, however long the call really
            // takes. In Unity, Time.time follows the measured time between frames instead.
            Time.frameCount++;
            Time.time = Time.frameCount * Step;
            inFrame = true;
            endOfFrame = false;
            try
            {
                LoadPendingScene();
                // Behaviours added by a Start also start before this frame's Update.
                bool anyStarted = true;
                while (anyStarted)
                {
                    anyStarted = false;
                    foreach (MonoBehaviour b in Behaviours())
                    {
                        if (!b.destroyed && b.awoken && !b.started && b.enabledValue && b.owner.activeInHierarchy)
                        {
                            b.started = true;
                            anyStarted = true;
                            Send(b, "Start");
                        }
                    }
                }
                if (pointerHeld && pressed != null)
                {
                    SendToEnabled(pressed, "OnMouseDrag");
                }
                // The frame sends no FixedUpdate, OnGUI or physics messages, and runs no
                // fixed-step loop. Unity sends all of these during its frame.
                SendToAll("Update");
                RunCoroutines();
                RunInvokes();
                SendToAll("LateUpdate");
                endOfFrame = true;
                RunCoroutines();
                RunDelayedDestroys();
            }
            finally
            {
                inFrame = false;
                endOfFrame = false;
            }
        }

        /// <summary>Frames until that much game time has passed (60 frames a second).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * 60f - 0.001f);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// Leaves no state: every object (kept ones and prefabs too) destroyed without messages;
        /// loads, invokes, coroutines, delayed destroys, pointer, reports and Social dropped;
        /// time 0; no active scene; PlayerPrefs read again from the data folder.
        /// </summary>
        public static void Reset()
        {
            List<GameObject> all = new List<GameObject>(sceneObjects);
            all.AddRange(prefabs);
            foreach (GameObject go in all)
            {
                MarkDestroyed(go);
            }
            sceneObjects.Clear();
            prefabs.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            reports.Clear();
            pendingScene = null;
            pendingOperation = null;
            activeScene = "";
            building = false;
            pressed = null;
            pointerHeld = false;
            Input.touchCount = 0;
            Input.mousePosition = Vector3.zero;
            Time.frameCount = 0;
            Time.time = 0f;
            PlayerPrefs.Reload();
            Social.Reset();
        }

        /// <summary>Records what a stand-in played or showed ("sound: x", "ad: ...").</summary>
        public static void Report(string line)
        {
            reports.Add(line);
        }

        /// <summary>Returns and clears the records.</summary>
        public static List<string> TakeReports()
        {
            List<string> taken = new List<string>(reports);
            reports.Clear();
            return taken;
        }

        /// <summary>
        /// Presses at a screen pixel position: OnMouseDown on the enabled behaviours of the
        /// active object whose enabled BoxCollider2D is under the pointer (the last created if
        /// several), seen through the main camera.
        /// </summary>
        public static void PointerDown(Vector3 screenPos)
        {
            Input.mousePosition = screenPos;
            Input.touchCount = 1;
            pointerHeld = true;
            pressed = null;
            Camera camera = Camera.main;
            if (camera == null)
            {
                return;
            }
            Vector3 world = camera.ScreenToWorldPoint(screenPos);
            // When several enabled colliders lie under the pointer, the last created object wins.
            // Unity instead picks the object its raycast hits. The only mouse messages are
            // OnMouseDown, OnMouseDrag and OnMouseUp. Unity also sends OnMouseEnter, OnMouseOver,
            // OnMouseExit and OnMouseUpAsButton.
            for (int i = sceneObjects.Count - 1; i >= 0 && pressed == null; i--)
            {
                GameObject go = sceneObjects[i];
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (c is BoxCollider2D box && box.enabledValue && box.Contains(world))
                    {
                        pressed = go;
                        break;
                    }
                }
            }
            if (pressed != null)
            {
                SendToEnabled(pressed, "OnMouseDown");
            }
        }

        /// <summary>Moves the held pointer; each frame while held sends OnMouseDrag.</summary>
        public static void PointerMove(Vector3 screenPos)
        {
            Input.mousePosition = screenPos;
        }

        /// <summary>Releases: OnMouseUp on the pressed object (touchCount still 1), then touchCount 0.</summary>
        public static void PointerUp()
        {
            if (pointerHeld && pressed != null)
            {
                SendToEnabled(pressed, "OnMouseUp");
            }
            pointerHeld = false;
            pressed = null;
            Input.touchCount = 0;
        }

        /// <summary>
        /// An asset object: in no scene, gets no messages, not found by the Find calls, kept
        /// across loads. Objects parented under it become part of it.
        /// </summary>
        public static GameObject NewPrefab(string name)
        {
            return new GameObject(name, true);
        }

        /// <summary>Live scene objects (kept ones too), in creation order.</summary>
        public static List<GameObject> SceneObjects
        {
            get { return sceneObjects.FindAll(go => !go.destroyed); }
        }

        // ---- messages ----

        /// <summary>
        /// The methods of that name on the type or its bases (down to MonoBehaviour), public or
        /// not, most derived first.
        /// </summary>
        private static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] found;
            if (!methodCache.TryGetValue((type, name), out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition)
                        {
                            list.Add(m);
                        }
                    }
                }
                found = list.ToArray();
                methodCache[(type, name)] = found;
            }
            return found;
        }

        private static MethodInfo Parameterless(Type type, string name)
        {
            foreach (MethodInfo m in Methods(type, name))
            {
                if (m.GetParameters().Length == 0)
                {
                    return m;
                }
            }
            return null;
        }

        /// <summary>Calls the method; an exception is written to standard error.</summary>
        private static void Call(MonoBehaviour target, MethodInfo method, object[] args)
        {
            try
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator routine && method.ReturnType == typeof(IEnumerator))
                {
                    StartCoroutine(target, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e, target.GetType().Name + "." + method.Name);
            }
        }

        internal static void LogException(Exception e, string where)
        {
            string at = "";
            if (e.StackTrace != null)
            {
                string[] frames = e.StackTrace.Split('\n');
                at = " " + frames[0].Trim();
            }
            Console.Error.WriteLine(e.GetType().Name + " in " + where + ": " + e.Message + at);
        }

        private static void Send(MonoBehaviour b, string message)
        {
            MethodInfo m = Parameterless(b.GetType(), message);
            if (m != null)
            {
                Call(b, m, null);
            }
        }

        private static void SendToEnabled(GameObject go, string message)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed && b.enabledValue && !go.destroyed && go.activeInHierarchy)
                {
                    Send(b, message);
                }
            }
        }

        /// <summary>The scene's behaviours, in creation order of their objects.</summary>
        private static List<MonoBehaviour> Behaviours()
        {
            // Messages reach behaviours in the creation order of their objects, so that order is
            // fixed from run to run. Unity promises no order between scripts unless a script
            // execution order is set.
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in sceneObjects)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b)
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        private static void SendToAll(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.destroyed && b.started && b.enabledValue && b.owner.activeInHierarchy)
                {
                    Send(b, message);
                }
            }
        }

        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            if (!go.destroyed && go.activeInHierarchy)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour b) || b.destroyed)
                    {
                        continue;
                    }
                    foreach (MethodInfo m in Methods(b.GetType(), name))
                    {
                        ParameterInfo[] ps = m.GetParameters();
                        if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                        {
                            Call(b, m, new[] { value });
                        }
                        else if (ps.Length == 0)
                        {
                            Call(b, m, null);
                        }
                        else
                        {
                            continue;
                        }
                        received = true;
                        break;
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Console.Error.WriteLine("SendMessage " + name + " has no receiver on " + go.name);
            }
        }

        // ---- objects ----

        internal static void Register(GameObject go)
        {
            (go.isPrefab ? prefabs : sceneObjects).Add(go);
        }

        internal static Component CreateComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            return c;
        }

        internal static GameObject GameObjectOf(Object obj)
        {
            if (obj is GameObject go)
            {
                return go.destroyed ? null : go;
            }
            if (obj is Component c && !c.destroyed)
            {
                return c.owner;
            }
            return null;
        }

        /// <summary>
        /// Brings the behaviours of the object (and with recursive its children) in line with
        /// whether it is active in the hierarchy: Awake once and OnEnable when active, OnDisable
        /// and coroutines stopped when not. Nothing while a scene is built or for prefabs.
        /// </summary>
        internal static void Refresh(GameObject go, bool recursive)
        {
            if (building || go.isPrefab || go.destroyed)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed)
                {
                    continue;
                }
                if (go.destroyed)
                {
                    return;
                }
                if (active)
                {
                    if (!go.activeInHierarchy)
                    {
                        return; // deactivated by an earlier Awake; that call did the rest
                    }
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    if (!b.destroyed && b.enabledValue && !b.live && go.activeInHierarchy)
                    {
                        b.live = true;
                        Send(b, "OnEnable");
                    }
                }
                else
                {
                    if (b.live)
                    {
                        b.live = false;
                        Send(b, "OnDisable");
                    }
                    StopCoroutines(b);
                }
            }
            if (recursive && !go.destroyed)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Refresh(child.owner, true);
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (b.destroyed || building || b.owner.isPrefab)
            {
                return;
            }
            if (b.enabledValue && !b.live && b.awoken && b.owner.activeInHierarchy)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
            else if (!b.enabledValue && b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
        }

        internal static void ParentChanged(GameObject go)
        {
            Transform parent = go.transform.parentValue;
            if (parent != null && parent.owner.isPrefab && !go.isPrefab)
            {
                MakePrefab(go);
            }
            Refresh(go, true);
        }

        private static void MakePrefab(GameObject go)
        {
            if (!go.isPrefab)
            {
                sceneObjects.Remove(go);
                prefabs.Add(go);
                go.isPrefab = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MakePrefab(child.owner);
            }
        }

        private static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.owner, into);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
        }

        /// <summary>
        /// A GameObject with its children (OnDisable, then OnDestroy), or one component.
        /// </summary>
        internal static void DestroyNow(Object obj, bool messages)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is Component component)
            {
                if (component is Transform)
                {
                    Console.Error.WriteLine("Destroying the Transform of " + component.owner.name + " is not allowed; destroy the GameObject.");
                    return;
                }
                if (messages && component is MonoBehaviour mb && !component.owner.isPrefab)
                {
                    if (mb.live)
                    {
                        mb.live = false;
                        Send(mb, "OnDisable");
                    }
                    if (mb.awoken && !mb.destroyed)
                    {
                        Send(mb, "OnDestroy");
                    }
                }
                component.destroyed = true;
                component.owner.components.Remove(component);
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                obj.destroyed = true; // an asset
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            if (messages && !go.isPrefab)
            {
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour b && b.live)
                        {
                            b.live = false;
                            Send(b, "OnDisable");
                        }
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour b && b.awoken && !b.destroyed)
                        {
                            Send(b, "OnDestroy");
                        }
                    }
                }
            }
            foreach (GameObject g in tree)
            {
                MarkDestroyed(g);
            }
            go.transform.Attach(null);
            sceneObjects.RemoveAll(g => g.destroyed);
            prefabs.RemoveAll(g => g.destroyed);
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            DelayedDestroy d = new DelayedDestroy();
            d.target = obj;
            d.due = Time.time + delay;
            destroys.Add(d);
        }

        private static void RunDelayedDestroys()
        {
            foreach (DelayedDestroy d in destroys.ToArray())
            {
                if (Time.time >= d.due - Slack)
                {
                    destroys.Remove(d);
                    DestroyNow(d.target, true);
                }
            }
        }

        /// <summary>
        /// Components (or GameObjects) of that type on scene objects (only active ones unless
        /// includeInactive), in an array whose element type is that type.
        /// </summary>
        internal static Object[] FindAll(Type type, bool includeInactive)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in sceneObjects)
            {
                if (go.destroyed || (!includeInactive && !go.activeInHierarchy))
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            Object[] array = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(array);
            return array;
        }

        // ---- Instantiate ----

        /// <summary>
        /// A copy of the object (or the component's object), its children and their components.
        /// Game scripts get their public and [SerializeField] fields copied, as Unity's
        /// serialization does; engine components all their values. References to objects and
        /// components inside the copied tree point at the copies (in arrays too); others are
        /// shared. Then Awake etc. on the copies.
        /// </summary>
        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation, bool worldStays)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = GameObjectOf(original);
            if (source == null)
            {
                // Only a GameObject or a component can be copied here, and any other Object
                // throws. Unity's Instantiate also copies other Objects, such as a
                // ScriptableObject.
                throw new NotSupportedException("Instantiate stand-in copies GameObjects and components only: " + original.name);
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyTree(source, map, pairs);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
            }

            Transform t = copy.transform;
            if (parent != null)
            {
                t.Attach(parent);
                if (parent.owner.isPrefab)
                {
                    MakePrefab(copy);
                }
            }
            if (placed)
            {
                t.position = position;
                // The rotation is set as a local rotation. Unity treats the rotation given to
                // Instantiate as a world rotation, so the two differ when the parent is rotated.
                t.localRotation = rotation;
            }
            else if (parent == null || worldStays)
            {
                t.position = source.transform.position;
            }
            Refresh(copy, true);
            return original is GameObject ? copy : map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component made = CreateComponent(copy, c.GetType());
                map[c] = made;
                pairs.Add(new KeyValuePair<Component, Component>(c, made));
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.owner, map, pairs);
                childCopy.transform.Attach(copy.transform);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fromBehaviour)
            {
                ((Behaviour)to).enabledValue = fromBehaviour.enabledValue;
            }
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine."));
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0)
                    {
                        continue;
                    }
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                    {
                        continue;
                    }
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object obj && map.TryGetValue(obj, out mapped))
            {
                return mapped;
            }
            if (value is UnityEventBase unityEvent)
            {
                return unityEvent.Copy();
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    if (copy.GetValue(i) is Object element && map.TryGetValue(element, out mapped))
                    {
                        copy.SetValue(mapped, i);
                    }
                }
                return copy;
            }
            // A value that is not an Object reference, an array or a UnityEvent is handed over as
            // is. A List or an instance of a serializable class is therefore shared between the
            // original and the copy. Array elements that are such instances are shared in the same
            // way. Unity's serialization gives the copy its own instances.
            return value;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!owner.owner.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == owner)
                {
                    co.done = true;
                }
            }
        }

        /// <summary>Runs the coroutine to its next yield and notes what it waits for.</summary>
        private static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.owner.destroyed)
                {
                    co.done = true;
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e, co.owner.GetType().Name + " coroutine");
                    co.done = true;
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                    }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitFrame = Time.frameCount;
                if (yielded is WaitForSeconds seconds)
                {
                    co.wait = Wait.Seconds;
                    co.waitUntilTime = Time.time + seconds.seconds;
                }
                else if (yielded is WaitForEndOfFrame)
                {
                    co.wait = Wait.EndOfFrame;
                    co.waitFrame = inFrame && !endOfFrame ? Time.frameCount : Time.frameCount + 1;
                }
                else if (yielded is Coroutine other)
                {
                    co.wait = Wait.Until;
                    co.waitUntil = () => other.done;
                }
                else if (yielded is AsyncOperation operation)
                {
                    co.wait = Wait.Until;
                    co.waitUntil = () => operation.isDone;
                }
                else
                {
                    // A WaitForFixedUpdate, like any other unknown yield, resumes on the next
                    // frame here. In Unity it resumes after the next physics step.
                    co.wait = Wait.NextFrame;
                }
                return;
            }
        }

        private static bool Due(Coroutine co)
        {
            if (endOfFrame)
            {
                return co.wait == Wait.EndOfFrame && Time.frameCount >= co.waitFrame;
            }
            switch (co.wait)
            {
                case Wait.NextFrame:
                    return Time.frameCount > co.waitFrame;
                case Wait.Seconds:
                    return Time.frameCount > co.waitFrame && Time.time >= co.waitUntilTime - Slack;
                case Wait.Until:
                    return Time.frameCount > co.waitFrame && co.waitUntil();
                default:
                    return false;
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed)
                {
                    co.done = true;
                }
                if (!co.done && Due(co))
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
        {
            Invocation invocation = new Invocation();
            invocation.target = target;
            invocation.method = method;
            invocation.due = Time.time + delay;
            invocation.rate = rate;
            invokes.Add(invocation);
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            foreach (Invocation invocation in invokes)
            {
                if (invocation.target == target && (method == null || invocation.method == method))
                {
                    invocation.cancelled = true;
                }
            }
        }

        private static void RunInvokes()
        {
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (invocation.cancelled || invocation.target.destroyed)
                {
                    invocation.cancelled = true;
                    continue;
                }
                if (Time.time < invocation.due - Slack)
                {
                    continue;
                }
                if (invocation.rate > 0f)
                {
                    invocation.due += invocation.rate;
                }
                else
                {
                    invocation.cancelled = true;
                }
                MethodInfo m = Parameterless(invocation.target.GetType(), invocation.method);
                if (m == null)
                {
                    Console.Error.WriteLine("Trying to Invoke method: " + invocation.target.GetType().Name + "." + invocation.method + " couldn't be called.");
                    continue;
                }
                Call(invocation.target, m, null);
            }
            invokes.RemoveAll(i => i.cancelled);
        }

        // ---- scenes ----

        internal static void RequestLoad(string sceneName, AsyncOperation operation)
        {
            pendingScene = sceneName;
            pendingOperation = operation;
        }

        private static void LoadPendingScene()
        {
            if (pendingScene == null)
            {
                return;
            }
            AsyncOperation operation = pendingOperation;
            if (operation != null && !operation.allowSceneActivation)
            {
                operation.progress = 0.9f;
                return;
            }
            string sceneName = pendingScene;
            pendingScene = null;
            pendingOperation = null;

            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (!go.destroyed && go.transform.parentValue == null && !go.kept)
                {
                    DestroyNow(go, true);
                }
            }
            activeScene = sceneName;
            building = true;
            try
            {
                Scenes.Build(sceneName);
            }
            catch (Exception e)
            {
                LogException(e, "Scenes.Build(\"" + sceneName + "\")");
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in sceneObjects.ToArray())
            {
                Refresh(go, false);
            }
            if (operation != null)
            {
                operation.progress = 1f;
                operation.isDone = true;
            }
        }
    }
}
