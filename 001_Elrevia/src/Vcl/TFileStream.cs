/*
 * Wraps a System.IO FileStream and passes every TStream member straight through to it. The
 * constructor turns the packed Mode word into a FileMode, FileAccess and FileShare.
 */
using System.IO;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A TStream over a file. Mode is a TFileMode access value or'ed with one share value, or
	/// fmCreate to create or empty the file.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TFileStream : TStream
	{
		internal FileStream FStream;

		public TFileStream(string FileName, ushort Mode)
		{
			// Only an exact fmCreate value takes this branch. It creates or empties the file,
			// opens it read-write and lets others read it.
			if (Mode == (ushort)TFileMode.fmCreate)
				FStream = new FileStream(FileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
			else
			{
				// The low two bits choose access: 0 is read, 1 is write, and 2 or 3 is read-write.
				FileAccess Access = (Mode & 3) == 0 ? FileAccess.Read : (Mode & 3) == 1 ? FileAccess.Write : FileAccess.ReadWrite;
				// Bits 4 to 7 choose sharing: 0x10 is none, 0x20 is read, 0x30 is write, and
				// anything else, 0 included, is read-write. For example, Mode 0x22 opens an
				// existing file read-write while others may only read.
				int Share = Mode & 0xF0;
				FStream = new FileStream(FileName, FileMode.Open, Access,
					Share == 0x10 ? FileShare.None : Share == 0x20 ? FileShare.Read : Share == 0x30 ? FileShare.Write : FileShare.ReadWrite);
			}
		}

		public override long Length
		{
			get { return FStream.Length; }
		}

		public override long Position
		{
			get { return FStream.Position; }
			set { FStream.Position = value; }
		}

		public override int Read(byte[] Buffer, int Offset, int Count)
		{
			return FStream.Read(Buffer, Offset, Count);
		}

		public override void Write(byte[] Buffer, int Offset, int Count)
		{
			FStream.Write(Buffer, Offset, Count);
		}

		public override long Seek(long Offset, SeekOrigin Origin)
		{
			return FStream.Seek(Offset, Origin);
		}

		public override void SetLength(long Value)
		{
			FStream.SetLength(Value);
		}

		protected override void Dispose(bool Disposing)
		{
			// The inner stream is closed only on an explicit dispose, never from a finalizer pass.
			if (Disposing)
				FStream.Dispose();
			base.Dispose(Disposing);
		}
	}
}
