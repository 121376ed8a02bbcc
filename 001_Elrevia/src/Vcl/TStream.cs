using System;
using System.IO;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A .NET stream with the Delphi calls on top: Size, SetSize, the ...Buffer calls that fail
	/// on a short read or write, and value overloads that move Count bytes of a number.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public abstract class TStream : Stream
	{
		public override bool CanRead
		{
			get { return true; }
		}

		public override bool CanSeek
		{
			get { return true; }
		}

		public override bool CanWrite
		{
			get { return true; }
		}

		public override void Flush()
		{
		}

		public long Size
		{
			get { return Length; }
			set { SetSize(value); }
		}

		public virtual void SetSize(long NewSize)
		{
			SetLength(NewSize);
		}

		public int Write(byte[] Buffer, int Count)
		{
			Write(Buffer, 0, Count);
			return Count;
		}

		/// <summary>
		/// The low Count bytes of Value, least significant first.
		/// </summary>
		public int Write(long Value, int Count)
		{
			return Write(BitConverter.GetBytes(Value), Count);
		}

		public void ReadBuffer(byte[] Buffer, int Count)
		{
			int Done = 0, N;
			while (Done < Count && (N = Read(Buffer, Done, Count - Done)) > 0)
				Done += N;
			if (Done != Count)
				throw new EReadError("Stream read error");
		}

		public void WriteBuffer(byte[] Buffer, int Count)
		{
			Write(Buffer, 0, Count);
		}

		public void WriteBuffer(long Value, int Count)
		{
			Write(Value, Count);
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}
	}
}
