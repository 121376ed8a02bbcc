namespace Elrevia.Vcl.Units
{
	/// <summary>
	/// The unit whose resource strings live in RTLConsts.resx beside it, embedded as
	/// Elrevia.Vcl.RTLConsts.resources; callers load them with
	/// Elrevia.Delphi.Units.System.LoadResourceString(typeof(RTLConsts), "Elrevia.Vcl.RTLConsts:Name").
	/// </summary>
	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.RTLConsts")]
	public sealed class RTLConsts
	{
	}
}
