// Stand-in for the UnityScript runtime that Unity ships for scripts converted from UnityScript
// (Boo.Lang.Runtime.RuntimeServices, UnityScript.Lang.UnityRuntimeServices): the few dynamic
// helpers the converted code calls, written from how that code uses them.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Converts a value to the asked type (a number to another number type, else a cast).
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType);
			throw new InvalidCastException("Cannot coerce " + value.GetType().Name + " to " + toType.Name);
		}

		public static bool EqualityOperator(object a, object b)
		{
			if (a == null || b == null) return a == b;
			if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
				return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}

		public static string op_Addition(string a, string b) { return a + b; }
		public static string op_Addition(string a, object b) { return a + b; }
		public static object op_Addition(object a, object b)
		{
			if (a is string || b is string) return string.Concat(a, b);
			if (a is int && b is int) return (int)a + (int)b;
			return Convert.ToDouble(a) + Convert.ToDouble(b);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null) return new object[0].GetEnumerator();
			if (obj is IEnumerator) return (IEnumerator)obj;
			return ((IEnumerable)obj).GetEnumerator();
		}

		// Writes a changed loop variable back into the collection; for reference elements, as
		// here, the element already is that value.
		public static void Update(IEnumerator e, object newValue) { }
	}
}
