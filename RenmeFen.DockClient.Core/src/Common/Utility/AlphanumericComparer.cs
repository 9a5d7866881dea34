using System;
using System.Collections.Generic;

namespace Common.Utility
{
	/// <summary>
	/// Natural order: digit runs compare by value, so "Item 9" sorts before "Item 10". Other text
	/// compares case-insensitively.
	/// </summary>
	public class AlphanumericComparer : IComparer<string>
	{
		/// <summary>
		/// Null compares by the culture rule, which puts null before any string.
		/// </summary>
		public int Compare(string x, string y)
		{
			if (x == null || y == null)
				return string.Compare(x, y, StringComparison.CurrentCultureIgnoreCase);

			int i = 0, j = 0;
			while (i < x.Length && j < y.Length)
			{
				if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
				{
					int si = i, sj = j;
					while (i < x.Length && char.IsDigit(x[i])) i++;
					while (j < y.Length && char.IsDigit(y[j])) j++;

					// Leading zeros are dropped, so "007" equals "7". A longer digit run is then
					// the larger number, and runs of equal length compare digit by digit, so no
					// run length can overflow.
					string a = x.Substring(si, i - si).TrimStart('0'), b = y.Substring(sj, j - sj).TrimStart('0');
					int result = a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
					if (result != 0)
						return result;
				}
				else
				{
					int result = string.Compare(x, i, y, j, 1, StringComparison.CurrentCultureIgnoreCase);
					if (result != 0)
						return result;
					i++;
					j++;
				}
			}

			// If one string is a prefix of the other, the one with characters left sorts after it.
			// Equal remainders give 0.
			return (x.Length - i).CompareTo(y.Length - j);
		}
	}
}
