// Stand-in for Unity's engine (UnityEngine): GameObject (components, Find, SendMessage, active). Not Unity's code; written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, inScene = true, keep;
        readonly Transform trans;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            trans = (Transform)AddComponent(typeof(Transform));
        }

        public Transform transform { get { return trans; } }
        public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
        public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }
        public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
        public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }

        // Unity 3.x: the object's own flag. Activating wakes the scripts that have not had Awake yet.
        public bool active
        {
            get { return activeSelf; }
            set
            {
                if (value == activeSelf) return;
                activeSelf = value;
                if (destroyed || !inScene) return;
                foreach (var c in components.ToArray())
                {
                    var b = c as MonoBehaviour;
                    if (b == null || b.destroyed) continue;
                    // Activating only sends Awake; Unity would also send OnEnable to each enabled
                    // script, which this stub never does.
                    if (value && !Engine.building) Engine.Awake(b);
                    else if (!value && b.awoken && b.on) Engine.Call(b, "OnDisable");
                }
            }
        }

        public static GameObject Find(string name)
        {
            // Compares the whole name only; Unity's GameObject.Find also accepts a path through
            // parents with slashes.
            foreach (var g in Engine.objects) if (g.inScene && g.activeSelf && !g.destroyed && g.name == name) return g;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            foreach (var g in Engine.objects) if (g.inScene && g.activeSelf && !g.destroyed && g.tag == tag) return g;
            return null;
        }

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            foreach (var f in Cloner.Serialized(componentType))
                if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            if (c is MonoBehaviour && inScene && activeSelf && !Engine.building) Engine.Awake((MonoBehaviour)c);
            return c;
        }

        public Component AddComponent(string className)
        {
            var t = Engine.FindType(className);
            if (t != null) return AddComponent(t);
            Debug.LogError("AddComponent: no script class named " + className);
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (var c in components)
                for (var t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component[] GetComponents(Type type) { return Typed(type, components.FindAll(type.IsInstanceOfType)); }

        public Component GetComponentInChildren(Type type)
        {
            var all = GetComponentsInChildren(type);
            return all.Length > 0 ? all[0] : null;
        }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            Gather(trans, type, includeInactive, list);
            return Typed(type, list);
        }

        // The array's element type is the requested type, so that a caller may cast it to Collider[].
        static Component[] Typed(Type type, List<Component> list)
        {
            var result = (Component[])Array.CreateInstance(type, list.Count);
            list.CopyTo(result);
            return result;
        }

        static void Gather(Transform t, Type type, bool includeInactive, List<Component> list)
        {
            if (includeInactive || t.gameObject.activeSelf)
                foreach (var c in t.gameObject.components) if (type.IsInstanceOfType(c)) list.Add(c);
            foreach (var k in t.kids) Gather(k, type, includeInactive, list);
        }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, false, null, SendMessageOptions.RequireReceiver, false); }
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, true, value, SendMessageOptions.RequireReceiver, false); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, true, value, options, false); }
        public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, false, null, options, false); }
        public void SendMessageUpwards(string methodName) { Engine.Send(this, methodName, false, null, SendMessageOptions.RequireReceiver, true); }
        public void SendMessageUpwards(string methodName, object value) { Engine.Send(this, methodName, true, value, SendMessageOptions.RequireReceiver, true); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, true, value, options, true); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, false, null, options, true); }
    }
}
