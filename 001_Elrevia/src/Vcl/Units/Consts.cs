namespace Elrevia.Vcl.Units
{
	/// <summary>
	/// The unit whose resource strings live in Consts.resx beside it, embedded as
	/// Elrevia.Vcl.Consts.resources; callers load them with
	/// Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:Name").
	/// </summary>
	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.Consts")]
	public sealed class Consts
	{
	}
}
