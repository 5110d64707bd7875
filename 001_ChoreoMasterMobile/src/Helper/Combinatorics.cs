using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Choreomaster.Combinatorics
{
	/// <summary>
	/// The distinct orderings of some items in lexicographic order; items the comparer calls equal
	/// are interchangeable, so they give no repeated orderings.
	/// </summary>
	public class Permutations<T> : IEnumerable<IList<T>>
	{
		private readonly IList<T> items;
		private readonly IComparer<T> comparer;

		public Permutations(IList<T> items, IComparer<T> comparer)
		{
			this.items = items;
			this.comparer = comparer;
		}

		public IEnumerator<IList<T>> GetEnumerator()
		{
			var current = items.OrderBy(i => i, comparer).ToList();
			do
			{
				yield return current.ToList();
			} while (NextPermutation(current));
		}

		/// <summary>
		/// Rearranges to the next larger ordering; false after the largest.
		/// </summary>
		private bool NextPermutation(List<T> list)
		{
			var i = list.Count - 2;
			while (i >= 0 && comparer.Compare(list[i], list[i + 1]) >= 0)
				i--;
			if (i < 0)
				return false;
			var j = list.Count - 1;
			while (comparer.Compare(list[j], list[i]) <= 0)
				j--;
			(list[i], list[j]) = (list[j], list[i]);
			list.Reverse(i + 1, list.Count - i - 1);
			return true;
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>
	/// Every way to take k of the items (Item1) and leave the rest (Item2), the taken ones in
	/// lexicographic order of their places. The complement of the i-th split is the split counted
	/// from the end, so for k = n/2 the second half repeats the first with the parts swapped.
	/// </summary>
	public class Splits<T> : IEnumerable<(IList<T> Item1, IList<T> Item2)>
	{
		private readonly List<T> items;
		private readonly int k;

		public Splits(List<T> items, int k)
		{
			this.items = items;
			this.k = k;
		}

		/// <summary>
		/// The binomial coefficient n over k.
		/// </summary>
		public long Count
		{
			get
			{
				long count = 1;
				for (var i = 1; i <= k; i++)
					count = count * (items.Count - k + i) / i;
				return count;
			}
		}

		public IEnumerator<(IList<T> Item1, IList<T> Item2)> GetEnumerator()
		{
			var n = items.Count;
			if (k < 0 || k > n)
				yield break;
			var chosen = Enumerable.Range(0, k).ToArray();
			while (true)
			{
				var taken = new HashSet<int>(chosen);
				yield return (chosen.Select(i => items[i]).ToList(),
					Enumerable.Range(0, n).Where(i => !taken.Contains(i)).Select(i => items[i]).ToList());

				var p = k - 1;
				while (p >= 0 && chosen[p] == n - k + p)
					p--;
				if (p < 0)
					yield break;
				chosen[p]++;
				for (var q = p + 1; q < k; q++)
					chosen[q] = chosen[q - 1] + 1;
			}
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
