namespace Elrevia.Vcl
{
	/// <summary>
	/// DrawText flag (DT_ value) for each TTextFormats ordinal; tfLeft and tfTop are the zero
	/// defaults.
	/// </summary>
	internal static class TextFormatMap
	{
		internal static readonly int[] cTextFormats = { 0x8, 0x400, 0x1, 0x2000, 0x8000, 0x4000, 0x40, 0x200, 0, 0x10000, 0x100, 0x800, 0x2, 0x20000, 0x20, 0, 0x4, 0x10 };
	}
}
