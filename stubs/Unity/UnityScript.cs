// Replacement for the UnityScript runtime (Boo.Lang.Runtime and UnityScript.Lang), which is not
// served by any registry: only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		private static bool IsNumber(object o) { return o is int || o is long || o is float || o is double || o is short || o is byte || o is decimal; }

		/// <summary>Numbers compare by value across their types; anything else by Equals.</summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (IsNumber(lhs) && IsNumber(rhs)) {
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			}
			return Equals(lhs, rhs);
		}

		public static bool NotEqualityOperator(object lhs, object rhs) { return !EqualityOperator(lhs, rhs); }

		/// <summary>False for null, false, "" and 0.</summary>
		public static bool ToBool(object value)
		{
			if (value == null || value is string) {
				return !string.IsNullOrEmpty((string)value);
			}
			if (value is bool) {
				return (bool)value;
			}
			return !IsNumber(value) || Convert.ToDouble(value) != 0;
		}

		public static int UnboxInt32(object value) { return Convert.ToInt32(value, CultureInfo.InvariantCulture); }

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) {
				return value;
			}
			return toType == typeof(string) ? value.ToString() : Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}
	}
}

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		private readonly List<object> items;

		public Array(params object[] items) { this.items = new List<object>(items); }

		public object this[int index] { get { return items[index]; } }

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }

		public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
	}

	public static class UnityRuntimeServices
	{
		/// <summary>Empty for null, so a loop over a value not yet set runs no times.</summary>
		public static IEnumerator GetEnumerator(object value) { return value == null ? new object[0].GetEnumerator() : ((IEnumerable)value).GetEnumerator(); }

		public static void Update(IEnumerator e, object newValue) { }
	}
}
