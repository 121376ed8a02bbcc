using System;
namespace Elrevia.Delphi
{
	/// <summary>
	/// The 32-bit Win32 BOOL, in the same scheme as ByteBool and WordBool: 0 is false and any other
	/// value, usually -1, is true, so test it against 0 rather than against 1.
	/// </summary>
	[TSubrange, TInt32Subrange(Int32.MinValue, Int32.MaxValue, typeof(Elrevia.Delphi.LongBool))]
	public enum LongBool : int
	{
		MinValue = 0,
		MaxValue = -1
	}
}
