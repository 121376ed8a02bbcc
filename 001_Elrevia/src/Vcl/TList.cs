/*
 * A list backed by an array in which only the first FCount slots are live. Any index outside 0 to
 * FCount - 1 raises EListError through Error. Inserting moves the tail up and removing moves it
 * down, and a removal nulls the slot it frees.
 */
using System;
using System.Collections;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// An ordered list of references.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TList : IEnumerable
	{
		internal object[] FList = new object[4];
		internal int FCount;

		public int Count
		{
			get { return FCount; }
			set
			{
				// A negative count is rejected; a larger one first grows the array.
				if (value < 0)
					Error(value);
				if (value > FList.Length)
					Capacity = value;
				// Shrinking deletes from the end. For example, going from 5 to 2 deletes indexes
				// 4, 3 and 2. Growing leaves the new slots null.
				for (int I = FCount - 1; I >= value; I--)
					Delete(I);
				FCount = value;
			}
		}

		public int Capacity
		{
			get { return FList.Length; }
			set
			{
				// The capacity can never drop below the live count.
				if (value < FCount)
					Error(value);
				Array.Resize(ref FList, value);
			}
		}

		public object this[int Index]
		{
			get { Check(Index); return FList[Index]; }
			set { Check(Index); FList[Index] = value; }
		}

		public int Add(object Item)
		{
			Insert(FCount, Item);
			return FCount - 1;
		}

		public void Insert(int Index, object Item)
		{
			if (Index < 0 || Index > FCount)
				Error(Index);
			// A full array grows to twice its length plus 4, so 4 becomes 12 and then 28. After
			// Clear, 0 becomes 4.
			if (FCount == FList.Length)
				Capacity = FList.Length * 2 + 4;
			// Moves items Index to FCount - 1 up one place. At Index == FCount nothing is copied.
			Array.Copy(FList, Index, FList, Index + 1, FCount - Index);
			FList[Index] = Item;
			FCount++;
		}

		public void Delete(int Index)
		{
			RemoveAt(Index);
		}

		public int Remove(object Item)
		{
			int Result = IndexOf(Item);
			if (Result >= 0)
				Delete(Result);
			return Result;
		}

		public int IndexOf(object Item)
		{
			// Searches only the live part with default equality and returns -1 if the item is
			// absent.
			return Array.IndexOf(FList, Item, 0, FCount);
		}

		public object Last()
		{
			// On an empty list this checks index -1 and raises EListError.
			return this[FCount - 1];
		}

		public void Move(int CurIndex, int NewIndex)
		{
			if (CurIndex == NewIndex)
				return;
			// NewIndex is checked against the count before removal. Example: in [a,b,c], Move(0,2)
			// removes a to get [b,c], then puts it at 2 to get [b,c,a].
			Check(NewIndex);
			object Item = RemoveAt(CurIndex);
			Array.Copy(FList, NewIndex, FList, NewIndex + 1, FCount - NewIndex);
			FList[NewIndex] = Item;
			FCount++;
		}

		public virtual void Clear()
		{
			// The count is dropped first, since a capacity below FCount would be rejected.
			Count = 0;
			Capacity = 0;
		}

		public IEnumerator GetEnumerator()
		{
			for (int I = 0; I < FCount; I++)
				yield return FList[I];
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		private object RemoveAt(int Index)
		{
			Check(Index);
			object Item = FList[Index];
			FCount--;
			Array.Copy(FList, Index + 1, FList, Index, FCount - Index);
			// The freed slot is cleared so the array holds no stale reference.
			FList[FCount] = null;
			return Item;
		}

		private void Check(int Index)
		{
			if (Index < 0 || Index >= FCount)
				Error(Index);
		}

		internal static void Error(int Index)
		{
			throw new EListError(string.Format("List index out of bounds ({0})", Index));
		}
	}
}
