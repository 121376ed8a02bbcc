namespace Elrevia.Vcl
{
	/// <summary>
	/// Element type of TShiftState: each ordinal is the bit position of its flag.
	/// </summary>
	public enum wb : byte
	{
		ssShift,
		ssAlt,
		ssCtrl,
		ssLeft,
		ssRight,
		ssMiddle,
		ssDouble
	}
}
