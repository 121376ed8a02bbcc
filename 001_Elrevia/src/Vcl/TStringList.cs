/*
 * Keeps lines, each paired with an object, in FList, and raises OnChange after every edit unless
 * an update is in progress. When Sorted is set, AddObject asks Find for a place by binary search
 * over CompareStrings, so the list must really be in that order. Sorted therefore sorts before it
 * sets the flag, because CustomSort does nothing once the flag is set. Put and Insert refuse a
 * sorted list, while PutObject does not, since objects play no part in the order.
 */
using System;
using System.Collections.Generic;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A TStrings that keeps its own lines. When Sorted, Add puts each line in order and
	/// Duplicates decides what happens to a line already there.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TStringList : TStrings
	{
		/// <summary>
		/// Key is the line and Value its object; the pairs are immutable, so each edit replaces the
		/// whole entry.
		/// </summary>
		internal List<KeyValuePair<string, object>> FList = new List<KeyValuePair<string, object>>();
		internal bool FSorted;
		internal TDuplicates FDuplicates = TDuplicates.dupIgnore;
		internal TNotifyEvent FOnChange;

		/// <summary>
		/// Setting true sorts first and only then sets FSorted, since CustomSort returns at once on
		/// a sorted list; setting false keeps the present order.
		/// </summary>
		public bool Sorted
		{
			get { return FSorted; }
			set
			{
				if (FSorted != value)
				{
					if (value)
						Sort();
					FSorted = value;
				}
			}
		}

		public TDuplicates Duplicates
		{
			get { return FDuplicates; }
			set { FDuplicates = value; }
		}

		/// <summary>
		/// Holds a single handler: adding replaces any earlier one, and removing clears it only
		/// when the same delegate is given.
		/// </summary>
		public event TNotifyEvent OnChange
		{
			add { FOnChange = value; }
			remove { if (FOnChange == value) FOnChange = null; }
		}

		protected internal override string Get(int Index)
		{
			Check(Index);
			return FList[Index].Key;
		}

		protected internal override int GetCount()
		{
			return FList.Count;
		}

		protected internal override object GetObject(int Index)
		{
			Check(Index);
			return FList[Index].Value;
		}

		protected internal override void PutObject(int Index, object AObject)
		{
			Check(Index);
			FList[Index] = new KeyValuePair<string, object>(FList[Index].Key, AObject);
			Changed();
		}

		/// <summary>
		/// A sorted list cannot take a line at a chosen place.
		/// </summary>
		protected internal override void Put(int Index, string S)
		{
			if (FSorted)
				throw new EStringListError("Operation not allowed on sorted list");
			Check(Index);
			FList[Index] = new KeyValuePair<string, object>(S, FList[Index].Value);
			Changed();
		}

		/// <summary>
		/// When updating ends, Changed raises OnChange once for all the edits, provided
		/// FUpdateCount is back at zero.
		/// </summary>
		protected internal override void SetUpdateState(bool Updating)
		{
			if (!Updating)
				Changed();
		}

		public override int Add(string S)
		{
			return AddObject(S, null);
		}

		/// <summary>
		/// Result starts at Count, so an unsorted list appends. On a sorted list Find turns Result
		/// into the match or the insertion place. dupIgnore then returns the existing index without
		/// adding, dupError throws, and dupAccept inserts at the found place, in front of the equal
		/// lines already there.
		/// </summary>
		public override int AddObject(string S, object AObject)
		{
			int Result = FList.Count;
			if (FSorted && Find(S, ref Result))
			{
				if (FDuplicates == TDuplicates.dupIgnore)
					return Result;
				if (FDuplicates == TDuplicates.dupError)
					throw new EStringListError("String list does not allow duplicates");
			}
			InsertItem(Result, S, AObject);
			return Result;
		}

		public override void Insert(int Index, string S)
		{
			InsertObject(Index, S, null);
		}

		public override void InsertObject(int Index, string S, object AObject)
		{
			if (FSorted)
				throw new EStringListError("Operation not allowed on sorted list");
			// Index may equal Count, which appends; only values outside 0..Count reach Check,
			// which then throws.
			if (Index < 0 || Index > FList.Count)
				Check(Index);
			InsertItem(Index, S, AObject);
		}

		public override void Delete(int Index)
		{
			Check(Index);
			FList.RemoveAt(Index);
			Changed();
		}

		public override void Clear()
		{
			// An empty list returns here, so clearing it raises no OnChange.
			if (FList.Count == 0)
				return;
			FList.Clear();
			Changed();
		}

		public override int IndexOf(string S)
		{
			int Result = 0;
			// An unsorted list goes to the inherited lookup, because Find only works on sorted
			// order.
			if (!FSorted)
				return base.IndexOf(S);
			return Find(S, ref Result) ? Result : -1;
		}

		/// <summary>
		/// A binary search, so only for a sorted list. Index gets the match, or the place where S
		/// would go.
		/// </summary>
		public virtual bool Find(string S, ref int Index)
		{
			// Example with a, b, d and S = c: I=1 gives b<c, so L=2; I=2 gives d>c, so H=1; the
			// loop ends with Index 2 and false.
			int L = 0, H = FList.Count - 1;
			bool Result = false;
			while (L <= H)
			{
				int I = (L + H) / 2;
				int C = CompareStrings(FList[I].Key, S);
				if (C < 0)
					L = I + 1;
				else
				{
					H = I - 1;
					if (C == 0)
					{
						Result = true;
						if (FDuplicates != TDuplicates.dupAccept)
							L = I;
					}
				}
			}
			Index = L;
			return Result;
		}

		public virtual void Sort()
		{
			CustomSort(delegate (TStringList List, int Index1, int Index2) { return List.CompareStrings(List.FList[Index1].Key, List.FList[Index2].Key); });
		}

		/// <summary>
		/// Compare gets indexes into this list, so the sort works on a copy of the order and puts
		/// the lines back afterwards.
		/// </summary>
		public virtual void CustomSort(TStringListSortCompare Compare)
		{
			if (FSorted || FList.Count < 2)
				return;
			// Sorting an index array lets Compare look up lines in the unchanged list; the entries
			// are rebuilt in the new order only after Array.Sort has finished.
			int[] Order = new int[FList.Count];
			for (int I = 0; I < Order.Length; I++)
				Order[I] = I;
			// Array.Sort is not stable, so equal lines may change places; the A == B test keeps
			// Compare from ever seeing an item against itself.
			Array.Sort(Order, delegate (int A, int B) { return A == B ? 0 : Compare(this, A, B); });
			List<KeyValuePair<string, object>> Old = FList;
			FList = new List<KeyValuePair<string, object>>(Old.Count);
			foreach (int I in Order)
				FList.Add(Old[I]);
			Changed();
		}

		protected internal virtual void Changed()
		{
			// Stays silent while FUpdateCount, which this class inherits, is above zero.
			if (FUpdateCount == 0 && FOnChange != null)
				FOnChange(this);
		}

		private void InsertItem(int Index, string S, object AObject)
		{
			FList.Insert(Index, new KeyValuePair<string, object>(S, AObject));
			Changed();
		}

		private void Check(int Index)
		{
			// Valid indexes run from 0 to Count-1; the message carries the bad index.
			if (Index < 0 || Index >= FList.Count)
				throw new EStringListError(string.Format("List index out of bounds ({0})", Index));
		}
	}
}
