// Stand-in for the engine's Object and GameObject: names, lifetime (Destroy at end of frame), active state, components, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }

        internal virtual bool alive => !destroyed;
        static bool IsNull(Object o) => (object)o == null || !o.alive;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b ? this == b : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static Object Instantiate(Object original) => Resources.Build(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Resources.Build(original, position, rotation);
        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
        public static Object FindObjectOfType(Type type) => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Func<GameObject> builder;
        internal bool isAsset;
        public Transform transform { get; }
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            if (!asset) Engine.objects.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && !destroyed && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value) { activeSelf = value; Engine.Sync(this); }
        public void SetActiveRecursively(bool value)
        {
            foreach (var g in Subtree()) g.activeSelf = value;
            Engine.Sync(this);
        }

        internal IEnumerable<GameObject> Subtree() => new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Subtree()));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => c.alive && type.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.alive && c.GetType().Name == type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour m)
            {
                if (Engine.buildDepth > 0) { m.pendingBuild = true; Engine.pendingAwake.Add(m); }
                else Engine.SyncOne(m);
            }
            return c;
        }

        public GUIText guiText => GetComponent<GUIText>();

        public void SendMessage(string methodName) => Send(methodName, false, null, false);
        public void SendMessage(string methodName, object value) => Send(methodName, true, value, false);
        internal void Send(string methodName, bool hasValue, object value, bool anyState, bool quiet = false)
        {
            bool received = false;
            if (activeInHierarchy || anyState)
                foreach (var m in components.OfType<MonoBehaviour>().ToArray())
                    if (m.alive && Engine.Message(m, methodName, hasValue, value)) received = true;
            // A message nobody takes only logs a warning, unlike Unity's default RequireReceiver,
            // which logs an error.
            if (!received && !quiet) Debug.LogWarning("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Matches the name alone, so a path such as Parent/Child finds nothing, unlike Unity,
        /// which follows the path.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// An unknown tag gives an empty result in this stub, unlike Unity, which throws for a tag
        /// that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }
}
