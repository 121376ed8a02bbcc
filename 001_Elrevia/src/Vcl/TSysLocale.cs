namespace Elrevia.Vcl
{
	/// <summary>
	/// What kind of script the system's language writes: FarEast for the double-byte scripts
	/// (Japanese, Chinese, Korean), MiddleEast for right-to-left ones.
	/// </summary>
	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.SysUtils")]
	public struct TSysLocale
	{
		public bool FarEast;
		public bool MiddleEast;
	}
}
