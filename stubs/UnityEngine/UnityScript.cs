// Stand-in for Unity's UnityScript runtime library (UnityScript.Lang.dll): UnityScript's growing
// Array. Not UnityScript's code; written from the game's callers.
using System;
using System.Collections;

namespace UnityScript.Lang
{
    // UnityScript's Array: a list of objects that grows as items are added.
    [Serializable]
    public class Array : IEnumerable
    {
        readonly ArrayList items = new ArrayList();

        public int length
        {
            get { return items.Count; }
        }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(object value)
        {
            items.Add(value);
        }

        // Adds the value at the end and answers the new length.
        public int Push(object value)
        {
            items.Add(value);
            return items.Count;
        }

        // A built-in array of the given element type holding the items (e.g. Hashtable[]).
        public System.Array ToBuiltin(Type type)
        {
            return items.ToArray(type);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
