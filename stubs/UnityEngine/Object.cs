// Stand-in for the Unity engine, not the engine: objects, components, behaviours and coroutines,
// with only the members that the game's scripts call and the host needs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name { get; set; }
        internal bool destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The copy keeps the original's name, unlike Unity, which adds "(Clone)" to the name of an
        /// instantiated object.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => original.Copy(null);

        /// <summary>
        /// The rotation argument is ignored here, while Unity also sets the copy's rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            GameObject copy = original.Copy(null);
            copy.transform.position = position;
            return copy;
        }

        // Takes an object and its children out of the scene; null does nothing.
        public static void Destroy(Object obj) {
            (obj as GameObject)?.DestroyTree();
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Live().SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true) {
        }

        GameObject(string name, bool inScene) {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (inScene) {
                Engine.objects.Add(this);
            }
        }

        // Stand-in only: a prefab, an object that the scene does not hold.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public bool activeInHierarchy => activeSelf && !destroyed &&
            (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        // An Animator whose object is set active plays its default clip.
        public void SetActive(bool value) {
            bool wasActive = activeSelf;
            activeSelf = value;
            if (value && !wasActive) {
                GetComponent<Animator>()?.PlayDefault();
            }
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(o => o.tag == tag).ToArray();

        // Copies this object with its children and components into the scene.
        internal GameObject Copy(Transform parent) {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.localScale = transform.localScale;
            copy.transform.position = transform.position;
            copy.transform.SetParent(parent);
            foreach (Component component in components) {
                copy.components.Add(component.CopyTo(copy));
            }
            foreach (Transform child in transform.children.ToArray()) {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// The object leaves the scene at once, unlike Unity, which only destroys it at the end of
        /// the current frame.
        /// </summary>
        internal void DestroyTree() {
            if (destroyed) {
                return;
            }
            destroyed = true;
            Engine.objects.Remove(this);
            components.ForEach(c => c.destroyed = true);
            foreach (Transform child in transform.children.ToArray()) {
                child.gameObject.DestroyTree();
            }
            transform.SetParent(null);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject owner) {
            // Fields are copied as they are, so a field that points into the original's hierarchy
            // still points there, unlike Unity, which redirects such references to the matching
            // parts of the copy.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component {
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        // Runs the routine to its first yield at once.
        public Coroutine StartCoroutine(IEnumerator routine) {
            Coroutine coroutine = new Coroutine(routine);
            if (coroutine.Step()) {
                routines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) {
            routines.Remove(routine);
        }

        internal override Component CopyTo(GameObject owner) {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.awoken = copy.started = false;
            copy.routines = new List<Coroutine>();
            return copy;
        }
    }

    public class Coroutine {
        readonly IEnumerator routine;
        float wait;

        internal Coroutine(IEnumerator routine) {
            this.routine = routine;
        }

        // Runs to the next yield; false once the routine has ended.
        internal bool Step() {
            if (!routine.MoveNext()) {
                return false;
            }
            wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        // WaitForSeconds counts scaled time.
        internal bool Tick(float deltaTime) {
            wait -= deltaTime;
            return wait > 0 || Step();
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class Transform : Component {
        Vector3 _position;
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);

        // A child follows its parent's moves.
        public Vector3 position {
            get => _position;
            set {
                Vector3 delta = value - _position;
                _position = value;
                foreach (Transform child in children) {
                    child.position = child.position + delta;
                }
            }
        }

        // Setting the parent keeps the world position.
        public Transform parent {
            get => _parent;
            set => SetParent(value);
        }

        public void SetParent(Transform parent) {
            _parent?.children.Remove(this);
            _parent = parent;
            _parent?.children.Add(this);
        }

        public void Translate(Vector3 translation) {
            position = position + translation;
        }
    }
}
