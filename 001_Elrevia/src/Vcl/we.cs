namespace Elrevia.Vcl
{
	/// <summary>
	/// Element type of TTBGradientDrawingOptions: each ordinal is the bit position of its flag.
	/// </summary>
	public enum we : byte
	{
		gdoHotTrack,
		gdoGradient
	}
}
