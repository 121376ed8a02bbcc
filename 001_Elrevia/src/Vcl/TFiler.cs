using System;
using System.ComponentModel;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// What reading and writing a component stream share: the stream, the root being read or
	/// written, and DefineProperty, through which an object streams values that are not
	/// properties.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public abstract class TFiler : MarshalByRefObject
	{
		internal TStream FStream;
		internal Component FRoot;
		internal MarshalByRefObject FAncestor;

		/// <summary>
		/// The stream is read and written directly, so BufSize is not needed.
		/// </summary>
		public TFiler(TStream Stream, int BufSize)
		{
			FStream = Stream;
		}

		public MarshalByRefObject Ancestor
		{
			get { return FAncestor; }
			set { FAncestor = value; }
		}

		public abstract void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData);

		public abstract void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData);

		public void Free()
		{
			TObjectHelper.Free(this);
		}
	}
}
