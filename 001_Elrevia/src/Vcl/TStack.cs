using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Last in, first out; the menu unit keeps one of shortcut items.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TStack : TOrderedList
	{
	}
}
