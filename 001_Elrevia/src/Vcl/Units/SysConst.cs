namespace Elrevia.Vcl.Units
{
	/// <summary>
	/// The unit whose resource strings live in SysConst.resx beside it, embedded as
	/// Elrevia.Vcl.SysConst.resources; callers load them with
	/// Elrevia.Delphi.Units.System.LoadResourceString(typeof(SysConst), "Elrevia.Vcl.SysConst:Name").
	/// </summary>
	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.SysConst")]
	public sealed class SysConst
	{
	}
}
