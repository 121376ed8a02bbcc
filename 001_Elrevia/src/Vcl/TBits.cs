using System.Collections;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A growable row of bits. Setting a bit past Size grows the row.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TBits
	{
		internal BitArray FBits = new BitArray(0);

		public bool this[int Index]
		{
			get { return Index < FBits.Length && FBits[Index]; }
			set
			{
				if (Index >= FBits.Length)
					FBits.Length = Index + 1;
				FBits[Index] = value;
			}
		}

		/// <summary>
		/// The first clear bit, or Size when every bit is set.
		/// </summary>
		public int OpenBit()
		{
			int Result = 0;
			while (Result < FBits.Length && FBits[Result])
				Result++;
			return Result;
		}	}
}
