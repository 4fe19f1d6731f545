// Stand-in for the Boo runtime (Boo.Lang): the hash type and the runtime helpers the compiled scripts call.
using System;
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }

		public static int UnboxInt32(object value) { return ((IConvertible)value).ToInt32(null); }

		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool) return (bool)value;
			if (value.GetType().IsPrimitive && !(value is char)) return Convert.ToDouble(value) != 0;
			return true;
		}

		// Equals first on the non-null side, so an engine object destroyed compares equal to null.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs) return true;
			if (lhs == null) return rhs.Equals(null);
			if (rhs == null) return lhs.Equals(null);
			return lhs.Equals(rhs);
		}
	}
}
