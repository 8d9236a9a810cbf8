// Stand-in for the Unity engine's object model and player loop (UnityEngine.Object, GameObject,
// Component, Transform, MonoBehaviour, coroutines), with only the members the game's scripts call.
// Host is the part the console start drives: it runs frames and loads the scenes it registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Gives the name alone; UnityEngine.Object.ToString adds the type name in parentheses.
            return name;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Host.Clone(original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Host.Clone(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            // A Transform can be queued here too, and Kill then removes it; Unity refuses to
            // destroy a Transform component and logs an error.
            Host.doomed.Add((obj, Host.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // A child object is kept with no check; Unity keeps only root GameObjects and warns
            // for others.
            Host.kept.Add(target as GameObject ?? ((Component)target).gameObject);
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object gets a RectTransform here; Unity gives a new GameObject a plain
            // Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Host.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                Host.Activation(this, !was);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour m)
            {
                Host.Enable(m);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return Host.Tree(this, !includeInactive).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
            {
                received |= Host.Send(m, methodName, value);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            // Compares the whole name; Unity's GameObject.Find also reads a name containing '/' as
            // a path through the hierarchy.
            return Host.Objects(true).FirstOrDefault(g => g.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any tag text is accepted here; Unity throws for a tag not defined in its tag list.
            return Host.Objects(true).Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// localEulerAngles and rotation are separate fields that ignore the parent; in Unity both
        /// describe one rotation, with rotation in world space.
        /// </summary>
        public Vector3 localEulerAngles;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent => parentTransform;

        /// <summary>
        /// Adds the parent's position to localPosition and ignores the parent's rotation and scale,
        /// which Unity's Transform applies.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parentTransform == null)
            {
                Host.roots.Remove(gameObject);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = p;
            if (p == null)
            {
                Host.roots.Add(gameObject);
            }
            else
            {
                p.children.Add(this);
            }
            // Only the position is kept; Unity with worldPositionStays also keeps world rotation
            // and scale.
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t?.children.FirstOrDefault(c => c.name == part);
            }
            return t;
        }

        public void Translate(Vector3 translation)
        {
            // Moves along world axes; Unity's Translate(Vector3) defaults to Space.Self and turns
            // the move by the object's rotation.
            position = position + translation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal string name;
        internal int frame;
        internal double at;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledNow, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.Begin(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Host.Begin(this, (IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            routines.RemoveAll(r => r.name == methodName);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// The engine's side that a host program drives: frames, scene loading and a clean restart.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 0.02f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        internal static double time, unscaledTime, fixedTime;
        internal static int frame;
        internal static string activeScene = "", pendingScene;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Frame()
        {
            frame++;
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            unscaledTime += FrameTime;
            Time.time = (float)time;
            foreach (MonoBehaviour m in Live().Where(m => !m.started))
            {
                m.started = true;
                Send(m, "Start", null);
            }
            for (; fixedTime + FrameTime <= time + 1e-6; fixedTime += FrameTime)
            {
                Each("FixedUpdate");
            }
            Each("Update");
            foreach (MonoBehaviour m in Live())
            {
                foreach (Coroutine r in m.routines.ToArray())
                {
                    if (m.routines.Contains(r) && frame > r.frame && time + 1e-5 >= r.at)
                    {
                        Step(m, r);
                    }
                }
            }
            foreach (var d in doomed.Where(d => d.at <= time + 1e-5).ToList())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
            if (pendingScene != null)
            {
                activeScene = pendingScene;
                pendingScene = null;
                roots.Where(g => !kept.Contains(g)).ToList().ForEach(Kill);
                scenes[activeScene]();
            }
        }

        public static void Run(float seconds)
        {
            for (double end = unscaledTime + seconds - 1e-6; unscaledTime < end;)
            {
                Frame();
            }
        }

        /// <summary>
        /// Ends every object and clears time, scenes and PlayerPrefs, as a new start of the player would.
        /// </summary>
        public static void Reset()
        {
            roots.ToList().ForEach(Kill);
            kept.Clear();
            doomed.Clear();
            scenes.Clear();
            time = unscaledTime = fixedTime = 0;
            Time.timeScale = 1;
            activeScene = "";
            pendingScene = null;
            PlayerPrefs.UseFile(null);
        }

        public static IEnumerable<GameObject> Objects(bool activeOnly)
        {
            return roots.ToList().SelectMany(g => Tree(g, activeOnly));
        }

        internal static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
        {
            if (activeOnly && !g.activeInHierarchy)
            {
                return Enumerable.Empty<GameObject>();
            }
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject, activeOnly)));
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return Objects(true).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabledNow).ToList();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour m in Live())
            {
                Send(m, message, null);
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        internal static bool Send(MonoBehaviour m, string message, object value)
        {
            MethodInfo method = Method(m.GetType(), message);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal static void Enable(MonoBehaviour m)
        {
            if (!m.awoken)
            {
                m.awoken = true;
                Send(m, "Awake", null);
            }
            if (!m.enabledNow && !m.destroyed)
            {
                m.enabledNow = true;
                Send(m, "OnEnable", null);
            }
        }

        internal static void Activation(GameObject g, bool on)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (on)
                {
                    Enable(m);
                }
                else if (m.enabledNow)
                {
                    m.enabledNow = false;
                    m.StopAllCoroutines();
                    Send(m, "OnDisable", null);
                }
            }
            foreach (Transform child in g.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    Activation(child.gameObject, on);
                }
            }
        }

        internal static Coroutine Begin(MonoBehaviour m, IEnumerator routine, string name)
        {
            var r = new Coroutine { routine = routine, name = name };
            m.routines.Add(r);
            Step(m, r);
            return r;
        }

        static void Step(MonoBehaviour m, Coroutine r)
        {
            if (!r.routine.MoveNext())
            {
                m.routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.at = r.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        internal static void Kill(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject g = obj as GameObject;
            var parts = g == null ? new List<Component> { (Component)obj } : Tree(g, false).SelectMany(x => x.components).ToList();
            foreach (Component c in parts)
            {
                if (c is MonoBehaviour m && m.enabledNow)
                {
                    m.enabledNow = false;
                    Send(m, "OnDisable", null);
                }
                if (c is MonoBehaviour b && b.awoken)
                {
                    Send(b, "OnDestroy", null);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            if (g != null)
            {
                Tree(g, false).ToList().ForEach(x => x.destroyed = true);
                g.transform.SetParent(null);
                roots.Remove(g);
                kept.Remove(g);
            }
        }

        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Values are copied as they are, so a list or array field is shared with
                        // the original and public NonSerialized fields are copied too; Unity's
                        // Instantiate serializes fields into new lists and arrays and skips
                        // non-serialized ones.
                        if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        {
                            object v = f.GetValue(pair.Key);
                            f.SetValue(pair.Value, v is Object o && map.TryGetValue(o, out Object mapped) ? mapped : v);
                        }
                    }
                }
            }
            copy.SetActive(source.active);
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, active = parent != null && source.active };
            g.transform.SetParent(parent, false);
            Transform from = source.transform, to = g.transform;
            // With no parent, the root copy takes the source's local position as its world
            // position; Unity's Instantiate keeps the source's world position.
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localEulerAngles = from.localEulerAngles;
            to.rotation = from.rotation;
            ((RectTransform)to).sizeDelta = ((RectTransform)from).sizeDelta;
            map[source] = g;
            map[from] = to;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                map[c] = g.AddComponent(c.GetType());
            }
            foreach (Transform child in from.children)
            {
                Copy(child.gameObject, to, map);
            }
            return g;
        }
    }
}
