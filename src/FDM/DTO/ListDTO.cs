using System;
using System.Collections.Generic;

namespace FDM.DTO
{
	/// <summary>
	/// Base for DTO collections. It is a List&lt;T&gt; whose equality ignores item order but counts
	/// duplicates, and whose hash is likewise independent of order.
	/// </summary>
	[Serializable()]
	internal abstract class ListDTO<T> : List<T>
	{
		/// <summary>
		/// Overrides System.Object.Equals providing a possibility to compare
		/// DTO list instances. Supports logical equivalence operation.
		/// </summary>
		/// <param name="obj">The object to compare to</param>
		/// <returns>Whether or not this instance equals the passed instance</returns>
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (object.ReferenceEquals(this, obj)) return true;
			// The exact runtime type must match, so two different ListDTO subclasses holding equal
			// items are never equal.
			if (obj.GetType() != this.GetType()) return false;

			ListDTO<T> _list = ((ListDTO<T>)obj);
			if (this.Count != _list.Count)
				return false;

			// Working copy of the other list. Each match is removed from it, so a repeated item
			// here needs an equal repeated item there. Example: [a,a,b] against [a,b,b] fails on
			// the second a.
			List<T> list = new List<T>();
			bool changed = false;
			for (int j = 0; j < _list.Count; j++)
			{
				// changed only records whether the lists differ position by position. The copy is
				// still filled to the end because the unordered pass below needs every item.
				if (!changed && !Object.Equals(this[j], _list[j]))
					changed = true;
				list.Add(_list[j]);
			}

			// Same items in the same order: equal without the quadratic search below.
			if (!changed) return true;

			bool found;
			// Unordered pass with up to n² Object.Equals calls. The order of items does not affect
			// the result.
			foreach (T item in this)
			{
				found = false;
				for (int j = 0; j < list.Count; j++)
				{
					if (Object.Equals(item, list[j]))
					{
						list.RemoveAt(j);
						found = true;
						break;
					}
				}

				if (!found) return false;
			}
			// Counts were already equal, so once every item has matched the copy must be empty.
			return (0 == list.Count);
		}

		/// <summary>
		/// Determines a hashcode for this instance.
		/// </summary>
		/// <returns>A hashcode for this instance</returns>
		public override int GetHashCode()
		{
			// Sum of item hashes with wrap-around on overflow. Addition ignores order, which keeps
			// the hash consistent with Equals. Null items add nothing.
			int hash = 0;
			foreach (T item in this)
				if (null != item) hash = unchecked(hash + item.GetHashCode());
			return hash;
		}
	}
}
