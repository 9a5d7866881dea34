using System;
using System.Collections.Generic;

namespace Common.Utility
{
	public static class TupleListExtensions
	{
		/// <summary>
		/// Lets a list of pairs take collection initializers of the form { a, b }.
		/// </summary>
		public static void Add<T1, T2>(this List<Tuple<T1, T2>> list, T1 item1, T2 item2)
		{
			list.Add(Tuple.Create(item1, item2));
		}
	}
}
