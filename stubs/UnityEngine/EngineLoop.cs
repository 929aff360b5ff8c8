// Stand-in for the Unity player loop. The host and the tests call EngineLoop.Step() once a frame:
// pending scene loads, Start, the trigger contacts, Update, coroutines, Invoke, LateUpdate,
// end-of-frame coroutines, then the destroys of the frame. Time moves by the step, not by the wall clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<KeyValuePair<float, Object>> timedDestroys = new List<KeyValuePair<float, Object>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static HashSet<KeyValuePair<Collider2D, Collider2D>> contacts = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        public const float DefaultStep = 1f / 60f;

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Step(float deltaTime = DefaultStep)
        {
            Time.Advance(deltaTime);
            SceneManager.Process();
            foreach (MonoBehaviour behaviour in startQueue.ToList())
            {
                startQueue.Remove(behaviour);
                if (behaviour.destroyed || behaviour.started || !behaviour.isActiveAndEnabled) continue;
                behaviour.started = true;
                if (Call(behaviour, "Start") is IEnumerator routine) behaviour.StartCoroutine(routine);
            }
            TriggerContacts();
            // Unity calls FixedUpdate on its fixed timestep before the physics step, but this loop
            // never calls FixedUpdate.
            foreach (MonoBehaviour behaviour in LiveBehaviours()) Call(behaviour, "Update");
            RunCoroutines(false);
            foreach (InvokeEntry entry in invokes.ToList())
            {
                if (entry.time > Time.time || !invokes.Contains(entry)) continue;
                if (entry.repeat < 0f) invokes.Remove(entry);
                else entry.time += Math.Max(entry.repeat, 1e-4f);
                if (!entry.owner.destroyed) Call(entry.owner, entry.method);
            }
            foreach (MonoBehaviour behaviour in LiveBehaviours()) Call(behaviour, "LateUpdate");
            RunCoroutines(true);
            foreach (KeyValuePair<float, Object> timed in timedDestroys.ToList())
            {
                if (timed.Key > Time.time) continue;
                timedDestroys.Remove(timed);
                QueueDestroy(timed.Value);
            }
            foreach (Object obj in destroyQueue.ToList()) DestroyNow(obj);
            destroyQueue.Clear();
        }

        /// <summary>The 2D physics step: two enabled colliders that start to overlap (bounds), one a trigger and
        /// one on a Rigidbody2D, send OnTriggerEnter2D to each other while both are active.</summary>
        private static void TriggerContacts()
        {
            List<Collider2D> colliders = FindObjects(typeof(Collider2D)).Cast<Collider2D>().ToList();
            List<bool> bodies = colliders.Select(c => c.GetComponentInParent<Rigidbody2D>() != null).ToList();
            var touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Bounds a = colliders[i].bounds, b = colliders[j].bounds;
                    // The overlap is tested only on axis-aligned bounds, with touching edges
                    // counted, and the layer collision matrix is ignored; Unity tests the
                    // colliders' real shapes and follows the Physics2D layer settings.
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && (bodies[i] || bodies[j])
                        && Math.Abs(a.center.x - b.center.x) <= (a.size.x + b.size.x) / 2f && Math.Abs(a.center.y - b.center.y) <= (a.size.y + b.size.y) / 2f)
                        touching.Add(new KeyValuePair<Collider2D, Collider2D>(colliders[i], colliders[j]));
                }
            }
            foreach (KeyValuePair<Collider2D, Collider2D> pair in touching.Where(p => !contacts.Contains(p)).ToList())
            {
                if (!pair.Key.gameObject.activeInHierarchy || !pair.Value.gameObject.activeInHierarchy) continue;
                Send(pair.Key.gameObject, "OnTriggerEnter2D", pair.Value);
                Send(pair.Value.gameObject, "OnTriggerEnter2D", pair.Key);
            }
            // Only OnTriggerEnter2D is sent here; Unity also sends OnTriggerStay2D while a pair
            // overlaps and OnTriggerExit2D when it separates, which this stub never does.
            contacts = touching;
        }

        /// <summary>Steps frames until the condition holds; false when maxFrames pass first.</summary>
        public static bool StepUntil(Func<bool> condition, int maxFrames = 10000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        /// <summary>Drops every object, coroutine and timer and sets the clock to zero.</summary>
        public static void Reset()
        {
            // As at the application's quit: live scripts get OnDisable, then OnDestroy.
            foreach (MonoBehaviour behaviour in objects.ToList().SelectMany(go => go.components.ToList()).OfType<MonoBehaviour>().Where(b => b.awoken && !b.destroyed))
            {
                // At quit Unity first sends OnApplicationQuit to the scripts, but Reset never
                // calls it.
                if (behaviour.enabledValue && behaviour.gameObject.activeInHierarchy) Call(behaviour, "OnDisable");
                Call(behaviour, "OnDestroy");
            }
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            startQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            timedDestroys.Clear();
            contacts.Clear();
            Time.Reset();
            SceneManager.Reset();
            PlayerPrefs.Reset();
            Input.Reset();
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return objects.ToList().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.ToList()).OfType<MonoBehaviour>()
                .Where(b => b.started && b.enabledValue && !b.destroyed && b.gameObject.activeInHierarchy);
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components)
                .Where(c => !c.destroyed && type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabledValue));
        }

        internal static IEnumerable<GameObject> RootObjects()
        {
            return objects.Where(go => !go.destroyed && go.transform.parentValue == null);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(go => !go.destroyed).ToList();
        }

        internal static IEnumerable<Transform> Hierarchy(Transform root)
        {
            yield return root;
            foreach (Transform child in root.children.ToList())
                foreach (Transform t in Hierarchy(child)) yield return t;
        }

        internal static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methods.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            methods[key] = found;
            return found;
        }

        internal static object Call(MonoBehaviour behaviour, string name, object argument = null, bool withArgument = false)
        {
            MethodInfo method = Find(behaviour.GetType(), name);
            if (method == null) return null;
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length == 1 && !withArgument && !parameters[0].IsOptional) return null;
            try
            {
                return method.Invoke(behaviour, parameters.Length == 0 ? null : new[] { withArgument ? argument : parameters[0].DefaultValue });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Send(GameObject go, string method, object value)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
                Call(behaviour, method, value, value != null);
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            Call(behaviour, "Awake");
            if (behaviour.enabledValue && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
            {
                Call(behaviour, "OnEnable");
                QueueStart(behaviour);
            }
        }

        internal static void QueueStart(MonoBehaviour behaviour)
        {
            if (!behaviour.started && !startQueue.Contains(behaviour)) startQueue.Add(behaviour);
        }

        internal static void ActivationChanged(GameObject root, bool active)
        {
            foreach (Transform t in ActiveSubtree(root.transform))
            {
                foreach (MonoBehaviour behaviour in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (active)
                    {
                        if (!behaviour.awoken) Wake(behaviour);
                        else if (behaviour.enabledValue)
                        {
                            Call(behaviour, "OnEnable");
                            QueueStart(behaviour);
                        }
                    }
                    else
                    {
                        if (behaviour.awoken && behaviour.enabledValue) Call(behaviour, "OnDisable");
                        coroutines.RemoveAll(c => c.owner == behaviour);
                    }
                }
            }
        }

        private static IEnumerable<Transform> ActiveSubtree(Transform root)
        {
            yield return root;
            foreach (Transform child in root.children.ToList())
            {
                if (!child.gameObject.activeSelfValue) continue;
                foreach (Transform t in ActiveSubtree(child)) yield return t;
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj.destroyQueued) return;
            obj.destroyQueued = true;
            destroyQueue.Add(obj);
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            timedDestroys.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // A Transform passed in destroys its whole GameObject here; Unity refuses to destroy a
            // Transform component and logs an error instead.
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (Transform t in Hierarchy(go.transform).Reverse())
                {
                    foreach (Component c in t.gameObject.components.ToList()) DestroyComponent(c, active && t.gameObject.activeInHierarchy);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.parentValue?.children.Remove(go.transform);
                go.transform.parentValue = null;
            }
            else if (obj is Transform transform) DestroyNow(transform.gameObject);
            else if (obj is Component component)
            {
                DestroyComponent(component, component.gameObject.activeInHierarchy);
                component.gameObject.components.Remove(component);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component component, bool active)
        {
            if (component is MonoBehaviour behaviour && behaviour.awoken)
            {
                if (active && behaviour.enabledValue) Call(behaviour, "OnDisable");
                Call(behaviour, "OnDestroy");
                coroutines.RemoveAll(c => c.owner == behaviour);
                invokes.RemoveAll(i => i.owner == behaviour);
            }
            component.destroyed = true;
        }

        // Instantiate: copies the hierarchy and the serialized fields (public or [SerializeField]),
        // pointing references inside the copied hierarchy at their copies, then wakes the copy.
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject clone = CopyHierarchy(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (!(pair.Key is Transform) && !(pair.Key is GameObject)) CopyFields(pair.Key, pair.Value, map);
            if (parent != null)
            {
                clone.transform.parentValue = parent;
                parent.children.Add(clone.transform);
            }
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            if (clone.activeInHierarchy) ActivationChanged(clone, true);
            return map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.gameObject = copy;
                clone.name = copy.name;
                if (component is Behaviour b) ((Behaviour)clone).enabledValue = b.enabledValue;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.parentValue = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); IsScriptType(t); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (JsonUtility.IsSerialized(field)) field.SetValue(target, CopyValue(field.GetValue(source), map));
                }
            }
        }

        // A serialized value as the copy holds it: [Serializable] plain objects (alone, in lists, in
        // arrays) copied by value, references to objects inside the copied hierarchy to their copies.
        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj) return map.TryGetValue(obj, out Object mapped) ? mapped : value;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (value == null || value is string || value is Delegate || !value.GetType().IsClass || !value.GetType().IsSerializable) return value;
            object plain = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, plain, map);
            return plain;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, Routine = routine };
            coroutine.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                coroutine.finished = true;
                return coroutine;
            }
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && match(c)).ToList())
            {
                c.finished = true;
                coroutines.Remove(c);
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.finished || !coroutines.Contains(c) || c.startFrame == Time.frameCount && !endOfFrame) continue;
                object wait = c.waitingOn;
                bool ready;
                if (wait is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (wait is WaitForSeconds seconds) ready = Time.time >= c.resumeTime;
                else if (wait is WaitForSecondsRealtime) ready = Time.realtimeSinceStartup >= c.resumeTime;
                else if (wait is CustomYieldInstruction custom) ready = !custom.keepWaiting;
                else if (wait is AsyncOperation operation) ready = operation.isDone;
                else if (wait is Coroutine other) ready = other.finished;
                else ready = true;
                if (ready) Advance(c);
            }
        }

        private static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (c.finished) return;
                if (!moved)
                {
                    c.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingOn = current;
                c.startFrame = Time.frameCount;
                if (current is WaitForSeconds seconds) c.resumeTime = Time.time + seconds.seconds;
                else if (current is WaitForSecondsRealtime real) c.resumeTime = Time.realtimeSinceStartup + real.seconds;
                return;
            }
            c.finished = true;
            coroutines.Remove(c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.owner == owner && i.method == method);
        }

        // As the engine's serializer does, a new component gets an empty value in each serialized field
        // that can hold one (arrays and lists empty, strings "", and [Serializable] classes such as
        // UnityEvent newly made), so scene-set fields are never null.
        internal static void FillSerializedFields(Component component)
        {
            for (Type t = component.GetType(); IsScriptType(t); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (JsonUtility.IsSerialized(field) && field.GetValue(component) == null)
                        field.SetValue(component, EmptyValue(field.FieldType));
                }
            }
        }

        // The types whose fields are a script's or widget's own, below the engine's base classes.
        private static bool IsScriptType(Type type)
        {
            return type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component)
                && type != typeof(Transform) && type != typeof(Object) && type != typeof(object);
        }

        private static object EmptyValue(Type type)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray && IsSerializable(type.GetElementType())) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(type.GetGenericArguments()[0]))
                return Activator.CreateInstance(type);
            if (type.IsClass && !typeof(Object).IsAssignableFrom(type) && type.IsSerializable && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(type);
            return null;
        }

        private static bool IsSerializable(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.IsSerializable;
        }
    }
}
