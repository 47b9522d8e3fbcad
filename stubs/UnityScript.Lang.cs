// Stand-in for the UnityScript runtime library (UnityScript.Lang); only Extensions.get_length.
using System;

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array a)
		{
			return a.Length;
		}
	}
}
