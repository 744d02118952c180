// Unity stand-in: objects, components and behaviours, with only the members that the game's scripts
// and the host call. Messages (Awake, Start, Update, OnTrigger...) are sent by Engine.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Keeps a root object, with its children, through scene loads; as in Unity, a child object
        /// is not kept and a warning is logged.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            if (go.transform.parent != null)
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else
                go.kept = true;
        }
    }

    public class GameObject : Object
    {
        public int layer;
        public readonly Transform transform;
        internal readonly System.Collections.Generic.List<Component> components = new();
        internal bool kept, destroyed;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activating wakes what has not woken yet; deactivating stops the coroutines of this
        /// object and its children.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value)
                Engine.Wake();
            else
                Engine.StopRoutines(r => !r.owner.gameObject.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
    }

    /// <summary>
    /// Position relative to the parent (no rotation or scale is inherited) and a rotation.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public void StopCoroutine(IEnumerator routine) => Engine.StopRoutines(r => r.routine == routine);

        public void StopAllCoroutines() => Engine.StopRoutines(r => r.owner == this);

        public static void print(object message) => Debug.Log(message);
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute
    {
    }
}
