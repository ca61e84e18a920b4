/*
 * Wraps an ICollection for 1-based indexed access. Item walks an enumerator index steps, and if
 * the element found is a row or column item it stores that index on the item's parent as the
 * current row or column, which the column item's Value later reads.
 */
using System;
using System.Collections;

namespace bravavia.gen.wmrt
{
	[Serializable]
	public class DotNotationCollection
	{
		private ICollection collection = null;
		public DotNotationCollection(ICollection collection)
		{
			this.collection = collection;
		}

		public object Item(double index)
		{
			// Convert.ToInt32 rounds halves to the even integer, so 2.5 selects item 2 and 3.5
			// selects item 4.
			return Item(Convert.ToInt32(index));
		}

		public object Item(int index)
		{
			if (collection.Count >= index)
			{
				IEnumerator enumerator = collection.GetEnumerator();
				enumerator.Reset();
				// Moving the enumerator index times from its start lands on the index-th element,
				// so index 1 gives the first element.
				for (int i = 0; i < index; i++)
				{
					enumerator.MoveNext();
				}
				if (enumerator.Current is DotNotationRowItem)
				{
					((enumerator.Current as DotNotationRowItem).Parent as IDotNotationControl).CurrentRow = index;
				}
				else if (enumerator.Current is DotNotationColumnItem)
				{
					((enumerator.Current as DotNotationColumnItem).Parent as IDotNotationControl).CurrentColumn = index;
				}
				return enumerator.Current;
			}
			else
				return null;
		}

		public int Count()
		{
			// A null collection counts as empty.
			return collection == null ? 0 : collection.Count;
		}

		[CLSCompliant(false)]
		public object _NewEnum()
		{
			return null;
		}
	}
}
