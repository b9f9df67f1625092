// Stand-in for the Unity player loop, which Unity keeps out of reach of scripts: the host builds
// the scene, calls Load, then runs frames. Awake, Start, Update, coroutines, deferred Destroy and
// Instantiate's deep clone follow Unity's rules as far as the scripts depend on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Object> destroyQueue = new List<Object>();
        static List<Routine> routines = new List<Routine>();
        static bool loaded;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int yieldedInFrame;
        }

        /// <summary>Awake on each component of the scene's active objects, in creation order.</summary>
        public static void Load()
        {
            loaded = true;
            for (int i = 0; i < behaviours.Count; i++)
                if (behaviours[i].gameObject.activeInHierarchy) Awake(behaviours[i]);
        }

        /// <summary>One frame: Start, Update, coroutines, the frame's Destroys, then time moves on.</summary>
        public static void Frame()
        {
            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                var b = behaviours[i];
                if (b.started || !b.enabled || b.destroyed || !b.gameObject.activeInHierarchy) continue;
                Awake(b);
                b.started = true;
                Call(b, "Start");
            }
            count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                var b = behaviours[i];
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
            }
            foreach (var r in routines.ToArray())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                // Any yield other than WaitForSeconds, a nested IEnumerator included, only waits
                // one frame here; Unity would run a yielded IEnumerator to its end before resuming
                // the outer one.
                bool ready = r.body.Current is WaitForSeconds ? Time.time >= r.resumeAt : r.yieldedInFrame < frame;
                if (ready) Step(r);
            }
            foreach (var o in destroyQueue.ToArray()) Remove(o);
            destroyQueue.Clear();
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            frame++;
            Time.Advance();
        }

        internal static Component Attach(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
                // Awake runs here even when the GameObject is inactive; Unity defers it until the
                // object becomes active.
                if (loaded) Awake(b);
            }
            return c;
        }

        static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        static void Call(MonoBehaviour b, string method)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        /// <summary>As Unity does, an exception in a script is logged and the frame goes on.</summary>
        internal static void Report(Exception e) => Console.Error.WriteLine(e);

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        static bool Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { routines.Remove(r); return false; }
            if (r.body.Current is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
            r.yieldedInFrame = frame;
            return true;
        }

        static void Remove(Object o)
        {
            if (o is GameObject go)
            {
                go.transform.SetParent(null);
                MarkDestroyed(go);
            }
            else if (o is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        /// <summary>
        /// Instantiate: clones the hierarchy; each component is a new instance whose public fields
        /// (all fields for the stand-in's own components) are copied, references into the original
        /// hierarchy pointing to their clones.
        /// </summary>
        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = source.transform.position;
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            // Awake goes to every cloned MonoBehaviour, inactive ones included, whereas Unity
            // skips components whose GameObject is inactive.
            if (loaded)
                foreach (var created in map.Values)
                    if (created is MonoBehaviour b) Awake(b);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            var from = (RectTransform)source.transform;
            var to = (RectTransform)copy.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.rotation = from.rotation;
            to.sizeDelta = from.sizeDelta;
            map[source] = copy;
            map[from] = to;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                if (cc is MonoBehaviour b) behaviours.Add(b);
                map[c] = cc;
            }
            foreach (var child in source.transform.children)
            {
                var clone = CloneTree(child.gameObject, map).transform;
                clone.SetParent(to);
                clone.localPosition = child.localPosition;
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool own = t.Assembly == typeof(SceneManager).Assembly;
                    // A private field of the game's scripts is skipped even when marked
                    // [SerializeField], which Unity would copy.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || own)) continue;
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case UnityEvent e: return e.Clone(v => Map(v, map));
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Map(item, map));
                    return copy;
                // Arrays, dictionaries and any other values land here and are shared by reference
                // with the original; Unity gives the clone its own copy of a serialized array and
                // does not copy a Dictionary at all.
                default: return value;
            }
        }

        /// <summary>The host's text screen: the active objects under root, indented, with their texts and values.</summary>
        public static string Screen(Transform root)
        {
            var sb = new StringBuilder();
            Print(root, 0, sb);
            return sb.ToString();
        }

        static void Print(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeInHierarchy) return;
            sb.Append(' ', depth * 2).Append(t.name);
            foreach (var c in t.gameObject.components)
            {
                if (c is UI.Text text && text.text != "") sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
                if (c is UI.Slider slider) sb.Append(" value=").Append(Math.Round(slider.value, 2));
                if (c is UI.Image image && image.fillAmount < 1) sb.Append(" fill=").Append(Math.Round(image.fillAmount, 2));
                if (c is AudioSource audio && audio.played.Count > 0) sb.Append(" played=").Append(audio.played[^1].name);
            }
            sb.AppendLine();
            foreach (var child in t.children) Print(child, depth + 1, sb);
        }
    }
}
