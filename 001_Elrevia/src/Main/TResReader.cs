/*
 * A stream reader that behaves like the base TReader, except that every component prefix it reads
 * is marked inherited. The nested ResReaderClass is its class reference, chained to TReader's, and
 * its CreateInstance builds a reader from a stream and a buffer size.
 */
namespace Main {
	using System;
	using System.Runtime.InteropServices;
	using Elrevia.Delphi;
	using Elrevia.Vcl;
	
	internal class TResReader : Elrevia.Vcl.TReader {
		
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class ResReaderClass : Elrevia.Vcl.TReader.ReaderClass {
			public static Main.TResReader.ResReaderClass Instance = new Main.TResReader.ResReaderClass();
			
			public ResReaderClass() : base() {
				this.FInstanceTypeHandle = typeof(TResReader).TypeHandle;
				this.FClassParent = Elrevia.Vcl.TReader.ReaderClass.Instance;
			}
			
			static ResReaderClass() {
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TResReader).TypeHandle);
			}
			
			public virtual object CreateInstance(Elrevia.Vcl.TStream Stream, int BufSize) {
				object Result = new TResReader(Stream, BufSize);
				return Result;
			}
		}
		
		static TResReader() {
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Main.Units.Main).TypeHandle);
		}
		
		public TResReader(TStream Stream, int BufSize) : base(Stream, BufSize) {
			
		}
		
		/// <summary>
		/// The base reader fills Flags and AChildPos first; ffInherited is then OR-ed in, so the
		/// result always includes it whatever the stream held.
		/// </summary>
		public override void ReadPrefix(ref Elrevia.Vcl.TFilerFlags Flags, ref int AChildPos) {
			base.ReadPrefix(ref Flags, ref AChildPos);
			Flags = Flags | Elrevia.Vcl.TFilerFlags.ffInherited;
		}
	}
}
