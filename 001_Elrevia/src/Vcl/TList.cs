using System;
using System.Collections;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// An ordered list of references. Every item that comes in or leaves goes through Notify, so a
	/// descendant that owns its items can free them there.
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
				if (value < 0)
					Error(value);
				if (value > FList.Length)
					Capacity = value;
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
				if (value < FCount)
					Error(value);
				Array.Resize(ref FList, value);
			}
		}

		public object this[int Index]
		{
			get { Check(Index); return FList[Index]; }
			set
			{
				Check(Index);
				object Old = FList[Index];
				if (Old == value)
					return;
				FList[Index] = value;
				if (Old != null)
					Notify(Old, TListNotification.lnDeleted);
				if (value != null)
					Notify(value, TListNotification.lnAdded);
			}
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
			if (FCount == FList.Length)
				Capacity = FList.Length * 2 + 4;
			Array.Copy(FList, Index, FList, Index + 1, FCount - Index);
			FList[Index] = Item;
			FCount++;
			if (Item != null)
				Notify(Item, TListNotification.lnAdded);
		}

		public void Delete(int Index)
		{
			object Item = RemoveAt(Index);
			if (Item != null)
				Notify(Item, TListNotification.lnDeleted);
		}

		public int Remove(object Item)
		{
			int Result = IndexOf(Item);
			if (Result >= 0)
				Delete(Result);
			return Result;
		}

		/// <summary>
		/// Takes the item out without it being deleted, so an owning descendant leaves it alive.
		/// </summary>
		public object Extract(object Item)
		{
			int I = IndexOf(Item);
			if (I < 0)
				return null;
			RemoveAt(I);
			Notify(Item, TListNotification.lnExtracted);
			return Item;
		}

		public int IndexOf(object Item)
		{
			return Array.IndexOf(FList, Item, 0, FCount);
		}

		public object First()
		{
			return this[0];
		}

		public object Last()
		{
			return this[FCount - 1];
		}

		public void Exchange(int Index1, int Index2)
		{
			Check(Index1);
			Check(Index2);
			object Item = FList[Index1];
			FList[Index1] = FList[Index2];
			FList[Index2] = Item;
		}

		public void Move(int CurIndex, int NewIndex)
		{
			if (CurIndex == NewIndex)
				return;
			Check(NewIndex);
			object Item = RemoveAt(CurIndex);
			Array.Copy(FList, NewIndex, FList, NewIndex + 1, FCount - NewIndex);
			FList[NewIndex] = Item;
			FCount++;
		}

		public virtual void Clear()
		{
			Count = 0;
			Capacity = 0;
		}

		/// <summary>
		/// Drops the nil entries that Items[I] := nil leaves behind.
		/// </summary>
		public void Pack()
		{
			for (int I = FCount - 1; I >= 0; I--)
				if (FList[I] == null)
					RemoveAt(I);
		}

		public void Sort(TListSortCompare Compare)
		{
			if (FCount > 1)
				Array.Sort(FList, 0, FCount, new TComparer(Compare));
		}

		public IEnumerator GetEnumerator()
		{
			for (int I = 0; I < FCount; I++)
				yield return FList[I];
		}

		protected internal virtual void Notify(object Ptr, TListNotification Action)
		{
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

		private class TComparer : IComparer
		{
			private readonly TListSortCompare FCompare;

			public TComparer(TListSortCompare Compare)
			{
				FCompare = Compare;
			}

			public int Compare(object X, object Y)
			{
				return FCompare(X, Y);
			}
		}
	}
}
