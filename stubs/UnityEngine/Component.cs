// Stand-in for Unity's engine (UnityEngine): Component, Behaviour, MonoBehaviour, Invoke and coroutines. Not Unity's code; written from the game's callers.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        /// <summary>
        /// The owner is returned even after the component is destroyed, unlike Unity, which throws
        /// a MissingReferenceException when gameObject is read on a destroyed component.
        /// </summary>
        public GameObject gameObject { get { return go; } }
        // As in Unity, a destroyed component's transform can't be reached.
        public Transform transform { get { if (destroyed) throw new NullReferenceException(GetType().Name + " was destroyed"); return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public Camera camera { get { return go.camera; } }
        public Renderer renderer { get { return go.renderer; } }
        public GUIText guiText { get { return go.guiText; } }

        public bool CompareTag(string tag) { return go.tag == tag; }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public Component[] GetComponents(Type type) { return go.GetComponents(type); }
        public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
        public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return go.GetComponentsInChildren(type, includeInactive); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessageUpwards(string methodName) { go.SendMessageUpwards(methodName); }
        public void SendMessageUpwards(string methodName, object value) { go.SendMessageUpwards(methodName, value); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { go.SendMessageUpwards(methodName, value, options); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, options); }

        internal void Attach(GameObject owner)
        {
            go = owner;
            destroyed = awoken = false;
            owner.components.Add(this);
            Engine.comps.Add(this);
        }

        // Called on an engine component's copy after Instantiate, to copy what a shallow copy shares.
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        internal bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                // Only disabling sends a message. Setting enabled to true calls no OnEnable in
                // this stub, unlike Unity, which calls OnEnable when a behaviour on an active
                // object is enabled.
                if (!value && awoken && this is MonoBehaviour && go.activeSelf && go.inScene) Engine.Call((MonoBehaviour)this, "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public bool useGUILayout = true;

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Timer(this, methodName, Time.now + time)); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.target == this && i.name == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
        public Coroutine StartCoroutine(string methodName)
        {
            var routine = Engine.Call(this, methodName) as IEnumerator;
            return routine == null ? null : StartCoroutine(routine);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction { }
}
