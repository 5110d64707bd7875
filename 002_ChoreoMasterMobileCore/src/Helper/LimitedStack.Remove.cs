using System.Linq;

namespace ChoreoMasterMobile.Core.Helper
{
	public partial class LimitedStack<T>
	{
		/// <summary>
		/// Takes every item equal to the given one out of the ring buffer; the others keep their
		/// order, the top staying on top.
		/// </summary>
		protected void Remove(T item)
		{
			var items = this.ToList();
			var kept = items.Where(e => !Equals(e, item)).ToList();
			if (kept.Count == items.Count)
				return;

			Array = new T[Limit];
			Current = 0;
			for (var i = 0; i < kept.Count; i++)
				Array[i] = kept[i];
		}
	}
}
