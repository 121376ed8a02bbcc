using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Last in, first out.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TStack : TOrderedList
	{
		protected internal override void PushItem(object AItem)
		{
			FList.Add(AItem);
		}
	}
}
