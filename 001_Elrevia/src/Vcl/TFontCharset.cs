using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A font character set number, 0..255 (1 is DEFAULT_CHARSET).
	/// </summary>
	[TSubrange]
	[TUInt32Subrange(0u, 255u, typeof(byte))]
	public enum TFontCharset : byte
	{
		MinValue = 0,
		MaxValue = 255
	}
}
