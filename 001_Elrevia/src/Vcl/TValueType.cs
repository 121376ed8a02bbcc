namespace Elrevia.Vcl
{
	/// <summary>
	/// The byte that starts each value in a component stream. vaNull also ends every list.
	/// </summary>
	public enum TValueType : byte
	{
		vaNull = 0,
		vaList = 1,
		vaInt8 = 2,
		vaInt16 = 3,
		vaInt32 = 4,
		vaString = 6,
		vaIdent = 7,
		vaFalse = 8,
		vaTrue = 9,
		vaBinary = 10,
		vaSet = 11,
		vaNil = 13,
		vaCollection = 14,
		vaUTF8String = 20
	}
}
