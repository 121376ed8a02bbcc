namespace Elrevia.Vcl
{
	/// <summary>
	/// Element type of TStringsDefined: each ordinal is the bit position of its flag.
	/// </summary>
	public enum vx : byte
	{
		sdDelimiter,
		sdQuoteChar,
		sdNameValueSeparator,
		sdLineBreak,
		sdStrictDelimiter
	}
}
