using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Image data shared by several graphics, counted by Reference and Release; the last
	/// Release frees the handle and the data.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Graphics")]
	public abstract class TSharedImage : IDisposable
	{
		internal int FRefCount;
		protected internal bool Disposed_;

		protected internal abstract void FreeHandle();

		internal void Reference()
		{
			FRefCount++;
		}

		internal void Release()
		{
			if (--FRefCount == 0)
			{
				FreeHandle();
				Free();
			}
		}

		public virtual void Dispose()
		{
			Disposed_ = true;
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public class SharedImageFactory : ComponentClassRef
		{
			public static SharedImageFactory Instance;

			public SharedImageFactory()
			{
				FInstanceTypeHandle = typeof(TSharedImage).TypeHandle;
			}

			static SharedImageFactory()
			{
				Instance = new SharedImageFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TSharedImage).TypeHandle);
			}
		}
	}
}
