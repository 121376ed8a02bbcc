using System;
using System.IO;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A stream over a byte array that a descendant fills. Memory is that array itself, so it may
	/// be longer than Size.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public abstract class TCustomMemoryStream : TStream
	{
		internal byte[] FMemory = new byte[0];
		internal long FSize;
		internal long FPosition;

		public byte[] Memory
		{
			get { return FMemory; }
		}

		public override long Length
		{
			get { return FSize; }
		}

		public override long Position
		{
			get { return FPosition; }
			set { FPosition = value; }
		}

		public override int Read(byte[] Buffer, int Offset, int Count)
		{
			int Result = (int)Math.Max(0, Math.Min(Count, FSize - FPosition));
			if (Result > 0)
				Array.Copy(FMemory, FPosition, Buffer, Offset, Result);
			FPosition += Result;
			return Result;
		}

		public override long Seek(long Offset, SeekOrigin Origin)
		{
			FPosition = Offset + (Origin == SeekOrigin.Current ? FPosition : Origin == SeekOrigin.End ? FSize : 0);
			return FPosition;
		}
	}
}
