// Stand-in for the Unity engine's GameObject: components, activation and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityStandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal Scene scene;
        /// <summary>
        /// Any string is accepted here, and CompareTag just compares strings, unlike Unity, which
        /// rejects a tag not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            scene = SceneManager.SceneForNewObjects;
            Engine.Register(this);
            AddInternal(new Transform(), false);
            foreach (var t in types) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Named Scene here, while Unity's GameObject exposes this as the lowercase property scene.
        /// </summary>
        public Scene Scene => scene;
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy && !Engine.Building(this)) Engine.HierarchyActiveChanged(this, !was);
        }

        internal Component AddInternal(Component c, bool lifecycle)
        {
            c.go = this;
            c.name = name;
            components.Add(c);
            if (lifecycle && activeInHierarchy && !Engine.Building(this)) Engine.Activate(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            if (type == typeof(RectTransform) || type.IsSubclassOf(typeof(RectTransform)))
            {
                if (transform is RectTransform) return transform;
                var rt = (RectTransform)Activator.CreateInstance(type, true);
                transform.CopyTo(rt);
                rt.go = this;
                components[0] = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Serialization.FillDefaults(c, 0);
            return AddInternal(c, true);
        }

        static bool Match(Component c, Type t) => t.IsInstanceOfType(c) && !c.destroyed;
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => Match(c, type));
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T[] GetComponents<T>() => components.Where(c => Match(c, typeof(T))).Cast<T>().ToArray();

        internal IEnumerable<GameObject> Hierarchy(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transform.children.ToArray())
                foreach (var g in child.gameObject.Hierarchy(includeInactive)) yield return g;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
            => Hierarchy(includeInactive).SelectMany(g => g.components.Where(c => Match(c, typeof(T)))).Cast<T>().ToArray();
        /// <summary>
        /// Walks up without checking activity, so it can return a component on an inactive object,
        /// which Unity's overload without includeInactive skips.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default;
        }

        public bool CompareTag(string t) => tag == t;

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && Messages.Send(mb, methodName, value)) any = true;
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                foreach (var root in Engine.AllObjects().Where(g => g.transform.parent == null && g.activeInHierarchy))
                {
                    var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                    if (root.name != parts[0]) continue;
                    var found = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                    if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
                }
                return null;
            }
            return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
}
