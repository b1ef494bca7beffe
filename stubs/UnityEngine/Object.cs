// Stand-in for Unity's engine (UnityEngine): Object (null semantics, Instantiate, Destroy) and small attributes. Not Unity's code; written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null and tests false, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }
        internal object ShallowCopy() { return MemberwiseClone(); }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, false, default(Vector3), default(Quaternion)); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, true, position, rotation); }
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.doomed.Add(new Engine.Timer(obj, null, Time.now + t)); }
        /// <summary>
        /// Marks the GameObject to keep whether or not it has a parent, while Unity keeps only root
        /// GameObjects and warns when given a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go) go.keep = true;
        }
    }

    // Instantiate: deep copy of a GameObject hierarchy, as Unity's serializer would make it.
    static class Cloner
    {
        static readonly object Skip = new object();
        static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The thing you want to instantiate is null.");
            var root = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (root == null)
            {
                var copy = (Object)original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var sources = new List<GameObject>();
            Collect(root.transform, sources);
            foreach (var g in sources)
            {
                var n = new GameObject(g.name) { tag = g.tag, layer = g.layer };
                n.activeSelf = g.activeSelf;
                Transform s = g.transform, t = n.transform;
                t.pos = s.pos; t.rot = s.rot; t.localScale = s.localScale;
                if (g != root) t.Link((Transform)map[s.up]);
                map[g] = n; map[s] = t;
            }
            var pairs = new List<KeyValuePair<Component, Component>>();
            foreach (var g in sources)
                foreach (var c in g.components.ToArray())
                {
                    if (c is Transform) continue;
                    var k = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType(), true) : (Component)c.ShallowCopy();
                    k.Attach((GameObject)map[g]);
                    map[c] = k;
                    pairs.Add(new KeyValuePair<Component, Component>(c, k));
                }
            foreach (var p in pairs)
            {
                if (p.Value is MonoBehaviour)
                {
                    foreach (var f in Serialized(p.Key.GetType()))
                    {
                        var v = Copy(f.GetValue(p.Key), f.FieldType, map, 0);
                        if (v != Skip) f.SetValue(p.Value, v);
                    }
                    ((Behaviour)p.Value).on = ((Behaviour)p.Key).on;
                }
                else
                {
                    for (var t = p.Value.GetType(); t != typeof(Object); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(p.Value, Remap((Object)f.GetValue(p.Value), map));
                    p.Value.Cloned();
                }
            }
            var clone = (GameObject)map[root];
            clone.name = root.name + "(Clone)";
            if (place) { clone.transform.rotation = rotation; clone.transform.position = position; }
            if (!Engine.building)
                foreach (var p in pairs)
                    if (p.Value is MonoBehaviour && p.Value.gameObject.activeSelf) Engine.Awake((MonoBehaviour)p.Value);
            return original is GameObject ? clone : map[original];
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (var k in t.kids) Collect(k, list);
        }

        static Object Remap(Object o, Dictionary<Object, Object> map)
        {
            Object m;
            return !ReferenceEquals(o, null) && map.TryGetValue(o, out m) ? m : o;
        }

        // The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized].
        internal static FieldInfo[] Serialized(Type type)
        {
            FieldInfo[] fields;
            if (serialized.TryGetValue(type, out fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly) list.Add(f);
            return serialized[type] = list.ToArray();
        }

        // Whether Unity serializes a field of this declared type (then Instantiate copies it; else the constructor's value stays).
        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return typeof(Object).IsAssignableFrom(t) || t.IsValueType || t == typeof(string)
                || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"));
        }

        // A copy of a serialized value: arrays, lists and [Serializable] classes are copied deeply, references to objects of the cloned hierarchy remapped.
        static object Copy(object v, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (!Serializable(type) || depth > 6) return Skip;
            if (v == null || v is string || type.IsValueType) return v;
            if (v is Object) return Remap((Object)v, map);
            IList result;
            Type element;
            if (type.IsArray) { element = type.GetElementType(); result = Array.CreateInstance(element, ((Array)v).Length); }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) { element = type.GetGenericArguments()[0]; result = (IList)Activator.CreateInstance(type); }
            else
            {
                var t = v.GetType();
                var o = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                foreach (var f in Serialized(t))
                {
                    var e = Copy(f.GetValue(v), f.FieldType, map, depth + 1);
                    if (e != Skip) f.SetValue(o, e);
                }
                return o;
            }
            int i = 0;
            foreach (var x in (IList)v)
            {
                var e = Copy(x, element, map, depth + 1);
                if (type.IsArray) result[i++] = e == Skip ? x : e; else result.Add(e == Skip ? x : e);
            }
            return result;
        }
    }
}
