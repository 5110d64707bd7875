using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.Specialized;

namespace ChoreoMasterMobile.Core.Helper
{
	/// <summary>
	/// The default limit lives in a non-generic base so one value is shared by every
	/// LimitedStack&lt;T&gt;.
	/// </summary>
	public abstract class LimitedStackBase
	{
		public static int DefaultLimit { get; set; } = 5;
	}

	public partial class LimitedStack<T> : LimitedStackBase, IEnumerable<T>, INotifyCollectionChanged, INotifyPropertyChanged
	{
		#region ObservableCollection
		public event PropertyChangedEventHandler PropertyChanged;
		public event NotifyCollectionChangedEventHandler CollectionChanged;
		#endregion
		protected int _Limit;
		/// <summary>
		/// Ring buffer: Current indexes the top, and older items follow at increasing indexes
		/// modulo Limit.
		/// </summary>
		protected T[] Array;
		protected int Current;

		//OBSOLETE: Because this class which models a stack is returned as an observablecollection the Items are used instead of itself (directly)
		public IEnumerable<T> Items => this;

		public int Limit
		{
			get => _Limit;
			set
			{
				if (_Limit == value)
					return;

				Resize(value);
			}
		}

		protected void Resize(int limit)
		{
			// Items are read before resizing, top first, and pushed back bottom first, so the top
			// stays on top; when the new limit is smaller the oldest items fall out.
			var oldItems = this.ToList();

			_Limit = limit;

			Array = new T[limit];
			Current = 0;

			// Slots holding default(T) count as empty and are dropped; e.Equals throws for a
			// null item.
			foreach (var e in Enumerable.Reverse(oldItems))
				if (!e.Equals(default(T)))
					Push(e);

			CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Items)));
		}


		public LimitedStack() : this(DefaultLimit) { }
		public LimitedStack(int limit) : this(limit, null) { }

		public LimitedStack(IEnumerable<T> collection) : this(DefaultLimit, collection) { }
		/// <summary>
		/// The collection is reversed before pushing, so its first item ends up on top.
		/// </summary>
		public LimitedStack(int limit, IEnumerable<T> collection)
		{
			_Limit = limit;
			Array = new T[limit];

			if (collection != null)
				foreach (var item in collection.Reverse())
					Push(item);
		}






		public void Push(T item)
		{
			// Removes an existing equal item so it is not kept twice.
			Remove(item);

			// Moves the top back one slot; when the buffer is full the oldest item is overwritten.
			// With Limit 3 and Current 0 the new top is slot 2.
			Current = (Current - 1 + Limit) % Limit;
			Array[Current] = item;

			CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Items)));
		}

		public T Pop()
		{
			var result = Peek();
			Array[Current] = default(T);
			// The freed slot becomes empty, so a later push that wraps onto it loses nothing.
			Current = (Current + 1) % Limit;            // => when overflow => there's no element, that will be overwritten, 
														// => if we pop an element into overflow its overwritten

			CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Items)));
			return result;
		}

		/// <summary>
		/// Returns default(T) on an empty stack instead of throwing.
		/// </summary>
		public T Peek()
		{
			return Array[Current];
		}

		/// <summary>
		/// Unlike Push and Pop, no change notification is raised here.
		/// </summary>
		public void Clear()
		{
			Array = new T[Limit];
			Current = 0;
		}




		/// <summary>
		/// Null slots count as empty, so for value types every slot is counted.
		/// </summary>
		public int Count()
		{
			var count = 0;
			var c = Current;

			foreach (var i in Enumerable.Range(0, Limit))
				if (Array[(c + i) % Limit] != null) count++;

			return count;
		}



		/// <summary>
		/// Resizes the stack to the given limit.
		/// Can be used, when too many undo operations are 
		/// permitted for the given ressources.
		/// </summary>
		protected void Compress()
		{
			Resize(_Limit);
		}







		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		/// <summary>
		/// Yields top to bottom, skipping null slots.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			var current = Current;
			foreach (var i in Enumerable.Range(0, Limit))
			{
				var item = Array[(current + i) % Limit];
				if (item != null) yield return item;
			}
		}
	}
}
