using System;
using System.IO;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A memory stream that grows as it is written; writing past the end extends Size.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TMemoryStream : TCustomMemoryStream
	{
		public override void SetLength(long NewSize)
		{
			if (NewSize > FMemory.Length)
				Array.Resize(ref FMemory, (int)Math.Max(NewSize, FMemory.Length * 2L));
			FSize = NewSize;
			if (FPosition > NewSize)
				FPosition = NewSize;
		}

		public override void Write(byte[] Buffer, int Offset, int Count)
		{
			if (Count <= 0)
				return;
			long Pos = FPosition + Count;
			if (Pos > FSize)
				SetLength(Pos);
			Array.Copy(Buffer, Offset, FMemory, FPosition, Count);
			FPosition = Pos;
		}
	}
}
