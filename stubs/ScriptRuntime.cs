// Stand-in for the old script language's runtime libraries (Boo.Lang, UnityScript.Lang; not served by NuGet): generator bases and parseInt.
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
}
