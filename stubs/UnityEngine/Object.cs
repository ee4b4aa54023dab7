// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and
// MonoBehaviour, with only the members that the game's scripts and the example call. It renders nothing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object equals null and is false in a condition.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object o) { if (o) Engine.doomed.Add(o); }
        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).transform.root.gameObject.kept = true;
        public static T FindObjectOfType<T>() => Engine.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag is set here; Unity's SetActive also calls OnEnable or OnDisable on the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public void SendMessage(string methodName, object value) { foreach (var c in components.ToList()) Engine.Call(c, methodName, value); }

        /// <summary>
        /// No Awake or OnEnable runs inside this stub's AddComponent, unlike Unity, which calls
        /// them there for an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { name = name, gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>
        /// Inactive children are searched too, unlike Unity's parameterless version, which returns
        /// only components on active objects.
        /// </summary>
        public T GetComponentInChildren<T>() => transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).Prepend(GetComponent<T>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Only exact names match here; Unity's Find also accepts a path with '/' separators.
        /// </summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awake, started;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => System.Console.WriteLine(message);
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.now + time));
        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.owner == this && i.method == methodName);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);

        // Runs the routine to its first yield now; the engine resumes it each frame.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.routines.Add((this, routine));
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p; rotation = r;
            }
        }
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.Inverse() * value;
        }
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public int childCount => children.Count;
        internal Transform root => parent == null ? this : parent.root;

        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class RequireComponent : System.Attribute
    {
        /// <summary>
        /// The type is dropped, so AddComponent never adds the required component, unlike Unity.
        /// </summary>
        public RequireComponent(System.Type type) { }
    }

    public class AddComponentMenu : System.Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
