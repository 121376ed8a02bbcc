namespace Elrevia.Vcl
{
	/// <summary>
	/// ExtFloodFill fill type for each TFillStyle: fsSurface fills the area of the given colour
	/// (FLOODFILLSURFACE, 1), fsBorder fills up to a border of it (FLOODFILLBORDER, 0).
	/// </summary>
	internal static class FillStyleMap
	{
		internal static readonly uint[] FillStyles = { 1, 0 };
	}
}
