// Stand-in for the Boo runtime library (Boo.Lang.dll) that Unity ships for Boo and UnityScript
// code: Boo.Lang.Hash and the few Boo.Lang.Runtime.RuntimeServices operators that the decompiled
// scripts call. Not Boo's code; written from the game's callers.
using System;
using System.Collections;
using System.Reflection;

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
        // Boo's string + value: the concatenation of their text.
        public static string op_Addition(string lhs, string rhs) { return string.Concat(lhs, rhs); }
        public static string op_Addition(string lhs, object rhs) { return string.Concat(lhs, rhs); }
        public static string op_Addition(object lhs, string rhs) { return string.Concat(lhs, rhs); }

        // Boo's ==: numbers by value, strings by text, null equal only to null
        // (a type's own Equals decides, as Boo asks it, e.g. for a destroyed UnityEngine.Object).
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (ReferenceEquals(lhs, rhs)) return true;
            if (lhs == null) return rhs.Equals(lhs);
            if (rhs == null) return lhs.Equals(rhs);
            if (IsNumber(lhs) && IsNumber(rhs))
            {
                if (IsInteger(lhs) && IsInteger(rhs)) return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
                return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            }
            return lhs.Equals(rhs) || rhs.Equals(lhs);
        }

        // Boo's implicit conversion of a value to a type: as is if it already fits, numbers
        // and enums by Convert, else a user-defined implicit or explicit operator.
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            if (value is IConvertible && (toType.IsPrimitive || toType == typeof(decimal) || toType == typeof(string)))
                return Convert.ChangeType(value, toType);
            if (toType.IsEnum && IsNumber(value)) return Enum.ToObject(toType, value);
            MethodInfo op = FindOperator(value.GetType(), value.GetType(), toType) ?? FindOperator(toType, value.GetType(), toType);
            return op != null ? op.Invoke(null, new[] { value }) : value;
        }

        // Boo's late-bound binary operator (only "op_Addition" is used by the scripts).
        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
        {
            if (operatorName != "op_Addition") throw new NotSupportedException(operatorName);
            if (lhs is string || rhs is string) return string.Concat(lhs, rhs);
            if (IsNumber(lhs) && IsNumber(rhs))
            {
                if (IsInteger(lhs) && IsInteger(rhs)) return Convert.ToInt64(lhs) + Convert.ToInt64(rhs);
                return Convert.ToDouble(lhs) + Convert.ToDouble(rhs);
            }
            foreach (object side in new[] { lhs, rhs })
            {
                if (side == null) continue;
                MethodInfo m = side.GetType().GetMethod(operatorName, BindingFlags.Public | BindingFlags.Static, null,
                    new[] { lhs == null ? typeof(object) : lhs.GetType(), rhs == null ? typeof(object) : rhs.GetType() }, null);
                if (m != null) return m.Invoke(null, new[] { lhs, rhs });
            }
            throw new InvalidOperationException("No operator + for " + lhs + " and " + rhs);
        }

        static MethodInfo FindOperator(Type owner, Type from, Type to)
        {
            foreach (MethodInfo m in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == to
                    && m.GetParameters()[0].ParameterType.IsAssignableFrom(from))
                    return m;
            }
            return null;
        }

        static bool IsNumber(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return !(value is Enum);
                default:
                    return false;
            }
        }

        static bool IsInteger(object value)
        {
            return IsNumber(value) && !(value is float || value is double || value is decimal);
        }
    }
}
