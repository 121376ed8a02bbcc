using System.ComponentModel;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A component that only holds other components.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TDataModule : Component
	{
	}
}
