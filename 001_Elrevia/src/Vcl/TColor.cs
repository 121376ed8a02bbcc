namespace Elrevia.Vcl
{
	/// <summary>
	/// A colour: an RGB value (0x00BBGGRR), or a system colour given as 0xFF000000 plus its
	/// COLOR_ index, which Graphics.ColorToRGB resolves. clNone and clDefault are markers that
	/// stay as they are.
	/// </summary>
	public enum TColor : int
	{
		clBlack = 0,
		clWhite = 0xFFFFFF,
		clWindow = unchecked((int)0xFF000005),
		clWindowText = unchecked((int)0xFF000008),
		clNone = 0x1FFFFFFF,
		clDefault = 0x20000000
	}
}
