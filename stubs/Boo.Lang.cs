// Stand-in for the Boo runtime library (Boo.Lang, Boo.Lang.Runtime) that the scripts converted from
// UnityScript call; not the library itself: only RuntimeServices' ToBool, EqualityOperator and op_Addition.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// null, false, zero and "" are false; a UnityEngine.Object by its own bool; anything else true.
		public static bool ToBool(object o)
		{
			if (o == null) return false;
			if (o is bool b) return b;
			if (o is UnityEngine.Object u) return u;
			if (o is string s) return s.Length > 0;
			if (IsNumber(o)) return Convert.ToDouble(o) != 0;
			return true;
		}

		// By value and null-safe; numbers of different types compare by their value.
		public static bool EqualityOperator(object a, object b)
		{
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			return Equals(a, b);
		}

		// The text of both joined.
		public static string op_Addition(object a, object b)
		{
			return Convert.ToString(a) + Convert.ToString(b);
		}

		private static bool IsNumber(object o)
		{
			return o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long || o is ulong || o is float || o is double || o is decimal;
		}
	}
}
