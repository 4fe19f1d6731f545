// Stand-in for the engine's components: Component, Behaviour, MonoBehaviour (coroutines), Transform, Collider.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal override bool alive => !destroyed && (object)go != null;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public bool active { get => go.active; set => go.active = value; }
        public Collider collider => go.GetComponent<Collider>();
        public GUIText guiText => go.guiText;
        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled { get => _enabled; set { _enabled = value; if (this is MonoBehaviour m && go != null) Engine.SyncOne(m); } }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started, pendingBuild;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal double until = -1;
        internal Coroutine waitFor;
        internal int frame;
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // World position is the parent's position plus localPosition, so parent rotation and
            // scale are ignored in this stub, unlike Unity, which applies both.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }
        /// <summary>
        /// rotation reads and writes the object's own eulerAngles without the parent's rotation,
        /// unlike Unity, where it is the world rotation.
        /// </summary>
        public Quaternion rotation { get => Quaternion.FromEuler(eulerAngles); set => eulerAngles = value.ToEuler(); }

        public Transform parent
        {
            get => _parent;
            set
            {
                var world = position;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = world;
                Engine.Sync(gameObject);
            }
        }
        public void SetParent(Transform p) => parent = p;

        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (var part in name.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }
    }
}
