// Stand-in for the Boo.Lang runtime that UnityScript code converted to C# uses. Boo.Lang is not served by a
// package registry here, so this holds only what src/ calls, built on the framework's own collections.
using System;
using System.Collections;

namespace Boo.Lang
{
	/// <summary>A list of any objects.</summary>
	public class List : System.Collections.Generic.List<object>
	{
	}

	/// <summary>A dictionary of any objects; a missing key reads as null.</summary>
	public class Hash : Hashtable
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>False for null, false, 0 and the empty string; true for anything else.</summary>
		public static bool ToBool(object value) {
			switch (value) {
				case null: return false;
				case bool flag: return flag;
				case int number: return number != 0;
				case string text: return text.Length != 0;
				default: return true;
			}
		}

		public static bool EqualityOperator(object lhs, object rhs) {
			return Equals(lhs, rhs);
		}

		public static int UnboxInt32(object value) {
			return Convert.ToInt32(value);
		}
	}
}
