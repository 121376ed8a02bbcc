namespace Elrevia.Vcl.Units
{
	/// <summary>
	/// The variant unit. Units that use it force its class constructor first; the program keeps
	/// no variant state of its own (Variant is Elrevia.Vcl.Variant), so there is nothing to set up.
	/// </summary>
	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.Variants")]
	public sealed class Variants
	{
	}
}
