using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Owns a native image list: disposing it destroys the list.
	/// </summary>
	[TUnitName("Elrevia.Vcl.ImgList")]
	public class TImageListHandle : IDisposable
	{
		[THandle]
		public IntPtr Handle;

		public void Dispose()
		{
			if (Handle != IntPtr.Zero)
				Units.CommCtrl.ImageList_Destroy(Handle);
			Handle = IntPtr.Zero;
		}
	}
}
