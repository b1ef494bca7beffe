// Stand-in for the Boo runtime library (Boo.Lang.dll) that Unity ships for Boo and UnityScript
// code: Boo.Lang.Hash and the Boo.Lang.Runtime.RuntimeServices equality that the decompiled
// scripts call. Not Boo's code; written from the game's callers.
using System;
using System.Collections;

namespace Boo.Lang
{
    // Boo's hash literal type: a Hashtable (so it takes collection initialisers).
    [Serializable]
    public class Hash : Hashtable
    {
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Boo's == on objects: null equal only to null (a type's own Equals decides, as Boo asks it,
        // e.g. for a destroyed UnityEngine.Object).
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (ReferenceEquals(lhs, rhs)) return true;
            if (lhs == null) return rhs.Equals(lhs);
            if (rhs == null) return lhs.Equals(rhs);
            return lhs.Equals(rhs) || rhs.Equals(lhs);
        }
    }
}
