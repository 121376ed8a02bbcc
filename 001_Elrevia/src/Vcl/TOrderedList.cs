using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// The root of the ordered containers; Contnrs names it, and nothing here pushes or pops.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public abstract class TOrderedList
	{
	}
}
