using System;
namespace Elrevia.Delphi
{
	/// <summary>
	/// A handle (THandle, an IntPtr) used as the number it is: compared, masked and shifted as a
	/// 64-bit value, and made from or handed on as a pointer-sized one.
	/// </summary>
	[TUnitName("Elrevia.Delphi.System")]
	public static class THandleHelper
	{
		public static IntPtr op_Implicit(IntPtr Value)
		{
			return Value;
		}

		/// <summary>
		/// A value above the 32-bit range does not fit a 32-bit process's IntPtr and throws there.
		/// </summary>
		public static IntPtr op_Implicit(long Value)
		{
			return new IntPtr(Value);
		}

		/// <summary>
		/// Any nonzero handle reads as true (-1).
		/// </summary>
		public static LongBool op_Explicit(IntPtr Value)
		{
			return Value == IntPtr.Zero ? LongBool.MinValue : LongBool.MaxValue;
		}

		public static bool op_Equality(IntPtr Left, long Right)
		{
			return Left.ToInt64() == Right;
		}

		public static bool op_Inequality(IntPtr Left, long Right)
		{
			return Left.ToInt64() != Right;
		}

		public static long op_BitwiseAnd(IntPtr Left, long Right)
		{
			return Left.ToInt64() & Right;
		}

		public static long op_RightShift(IntPtr Left, int Count)
		{
			return Left.ToInt64() >> Count;
		}
	}
}
