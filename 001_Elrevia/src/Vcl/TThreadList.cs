using System.Threading;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A TList behind a lock: each thread takes the list with LockList and hands it back with
	/// UnlockList.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TThreadList
	{
		internal TList FList = new TList();
		internal TDuplicates FDuplicates = TDuplicates.dupIgnore;

		public TDuplicates Duplicates
		{
			get { return FDuplicates; }
			set { FDuplicates = value; }
		}

		public TList LockList()
		{
			Monitor.Enter(FList);
			return FList;
		}

		public void UnlockList()
		{
			Monitor.Exit(FList);
		}

		/// <summary>
		/// An item already present is skipped or refused as Duplicates says.
		/// </summary>
		public void Add(object Item)
		{
			TList List = LockList();
			try
			{
				if (FDuplicates == TDuplicates.dupAccept || List.IndexOf(Item) < 0)
					List.Add(Item);
				else if (FDuplicates == TDuplicates.dupError)
					throw new EListError("Duplicates not allowed");
			}
			finally
			{
				UnlockList();
			}
		}

		public void Remove(object Item)
		{
			LockList().Remove(Item);
			UnlockList();
		}

		public void Clear()
		{
			LockList().Clear();
			UnlockList();
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}
	}
}
