namespace Elrevia.Vcl
{
	/// <summary>
	/// Raster operation (R2_ value) for each TPenMode, in the enum's order.
	/// </summary>
	internal static class PenModeMap
	{
		internal static readonly int[] PenModes = { 1, 16, 11, 6, 13, 4, 14, 5, 12, 3, 15, 2, 9, 8, 7, 10 };
	}
}
