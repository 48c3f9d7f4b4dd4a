// Stand-in for the Unity engine: the base object, game objects and the component family.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        [NonSerialized] internal int id = ++nextId;
        [NonSerialized] internal bool destroyed;
        string _name = "";

        public virtual string name { get => _name; set => _name = value; }

        internal static bool IsDead(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool da = IsDead(a), db = IsDead(b);
            return da || db ? da && db : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override int GetHashCode() => id;
        /// <summary>
        /// Uses the short type name, so a game object named Cube prints as "Cube (GameObject)";
        /// Unity gives the full type name, "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Cloner.Instantiate(original, position, rotation);

        public static void Destroy(Object obj) => Engine.QueueDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.QueueDestroy(obj, t);

        internal Object CloneAsset()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++nextId;
            copy.name = name + "(Clone)";
            return copy;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal Transform _transform;
        [NonSerialized] internal bool isAsset;
        string _tag = "Untagged";
        int _layer;
        bool _active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform) Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform => _transform;
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag is set that is not defined
        /// in its tag settings.
        /// </summary>
        public string tag { get => _tag; set => _tag = value; }
        /// <summary>
        /// Any int is stored as the layer here; Unity accepts only layers 0 to 31 and logs an error
        /// for others.
        /// </summary>
        public int layer { get => _layer; set => _layer = value; }
        public bool activeInHierarchy => _active && (_transform?._parent == null || _transform._parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            _active = value;
            if (value) Engine.AwakePending();
        }

        internal void Attach(Component c)
        {
            c._go = this;
            components.Add(c);
            if (c is Transform t && _transform == null) _transform = t;
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return _transform;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.AwakePending();
            return c;
        }

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T);
        public Component GetComponent(string type) => components.FirstOrDefault(c => IsNamed(c.GetType(), type));

        static bool IsNamed(Type t, string name)
        {
            for (; t != null; t = t.BaseType) if (t.Name == name) return true;
            return false;
        }

        // This object and its descendants, depth first.
        internal IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in _transform.children.ToArray())
                foreach (GameObject g in child.gameObject.Subtree(includeInactive)) yield return g;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Subtree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t._parent)
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components) if (c is T found) return found;
            return default;
        }

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Animation animation => GetComponent<Animation>();
        public GUIText guiText => GetComponent<GUIText>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();
        public Collider collider => GetComponent<Collider>();

        // Active scene objects; prefabs and destroyed objects are left out.
        internal static IEnumerable<GameObject> Live => Engine.objects.Where(g => !g.isAsset && !g.destroyed && g.activeInHierarchy);

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] parts = name.Trim('/').Split('/', 2);
                foreach (GameObject g in Live)
                    if (g.name == parts[0] && (!name.StartsWith("/") || g._transform._parent == null))
                    {
                        Transform t = parts.Length > 1 ? g._transform.Find(parts[1]) : g._transform;
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return Live.FirstOrDefault(g => g.name == name);
        }
        /// <summary>
        /// A tag that is not defined just gives null or no match in this stub, unlike Unity, which
        /// throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Live.FirstOrDefault(g => g._tag == tag);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject _go;

        public GameObject gameObject => _go;
        public Transform transform => _go?._transform;
        public override string name { get => _go?.name; set { if (_go != null) _go.name = value; } }
        public string tag { get => _go.tag; set => _go.tag = value; }

        public T GetComponent<T>() => _go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => _go.GetComponentInParent<T>();

        public Rigidbody rigidbody => _go.rigidbody;
        public Animation animation => _go.animation;
        public GUIText guiText => _go.guiText;
        public GUITexture guiTexture => _go.guiTexture;
        public AudioSource audio => _go.audio;
        public Camera camera => _go.camera;
        public Collider collider => _go.collider;

        // Called on a fresh clone after the fields were copied from the original.
        internal virtual void AfterClone(Component original) { }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        /// <summary>
        /// The setter here only stores the flag; in Unity, toggling enabled on a MonoBehaviour also
        /// calls its OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get => _enabled; set => _enabled = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.PendingInvoke(this, methodName, Time.timeD + time));
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly System.Collections.IEnumerator routine;
        internal bool done;
        internal int resumeFrame;
        internal double resumeAt;
        internal Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal bool Ready => waitFor != null ? waitFor.done : Time.frameCount >= resumeFrame && Time.timeD >= resumeAt - 1e-9;

        // Runs to the next yield and notes what it waits for.
        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Engine.Report(e, owner.GetType().Name + " coroutine"); more = false; }
            if (!more) { done = true; return; }
            resumeFrame = Time.frameCount + 1;
            resumeAt = 0;
            waitFor = null;
            switch (routine.Current)
            {
                case WaitForSeconds w: resumeAt = Time.timeD + w.seconds; break;
                case Coroutine c: waitFor = c; break;
                case System.Collections.IEnumerator inner: waitFor = Engine.StartCoroutine(owner, inner); break;
            }
        }
    }
}
