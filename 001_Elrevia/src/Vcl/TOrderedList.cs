using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Items go in by Push and come out by Pop from the same end; where Push puts them is the
	/// descendant's choice (PushItem).
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public abstract class TOrderedList
	{
		internal TList FList = new TList();

		public int Count
		{
			get { return FList.Count; }
		}

		public bool AtLeast(int ACount)
		{
			return FList.Count >= ACount;
		}

		public object Push(object AItem)
		{
			PushItem(AItem);
			return AItem;
		}

		public object Pop()
		{
			object Result = Peek();
			FList.Delete(FList.Count - 1);
			return Result;
		}

		public object Peek()
		{
			return FList[FList.Count - 1];
		}

		protected internal abstract void PushItem(object AItem);

		public void Free()
		{
			TObjectHelper.Free(this);
		}
	}
}
