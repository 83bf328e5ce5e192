// Stand-in for the old script language's runtime libraries (Boo.Lang, Boo.Lang.Runtime, UnityScript.Lang; not served by NuGet): generator bases, string concatenation, coercion, parseInt.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>, IEnumerator
	{
		protected int _state;
		protected T _current;
		public T Current => _current;
		object IEnumerator.Current => _current;
		public abstract bool MoveNext();
		public void Reset() => throw new NotSupportedException();
		public void Dispose() { }
		protected bool YieldDefault(int state) { _state = state; _current = default; return true; }
		protected bool Yield(int state, T value) { _state = state; _current = value; return true; }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Concatenation; numbers use the current culture's ToString, as the script runtime did.
		public static string op_Addition(string lhs, string rhs) => string.Concat(lhs, rhs);
		public static string op_Addition(string lhs, object rhs) => string.Concat(lhs, rhs?.ToString());
		public static string op_Addition(object lhs, string rhs) => string.Concat(lhs?.ToString(), rhs);

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType);
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(float value) => (int)value;

		// The leading integer part ("12abc" -> 12, " -3.7" -> -3); nothing numeric gives 0.
		public static int parseInt(string value)
		{
			if (value == null) return 0;
			string s = value.TrimStart();
			int i = 0;
			if (i < s.Length && (s[i] == '-' || s[i] == '+')) i++;
			int start = i;
			while (i < s.Length && char.IsDigit(s[i])) i++;
			if (i == start) return 0;
			return int.TryParse(s.Substring(0, i), out int r) ? r : 0;
		}
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) => obj is IEnumerator e ? e : obj is IEnumerable en ? en.GetEnumerator() : throw new ArgumentException("Not enumerable: " + obj);
		public static void Update(IEnumerator e, object newValue) { }
	}
}
