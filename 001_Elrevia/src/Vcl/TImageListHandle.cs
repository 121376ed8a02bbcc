using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Owns a native image list: disposing it destroys the list, unless the list is shared with
	/// others that destroy it themselves.
	/// </summary>
	[TUnitName("Elrevia.Vcl.ImgList")]
	public class TImageListHandle : IDisposable
	{
		[THandle]
		public IntPtr Handle;
		public bool Shared;

		public void Dispose()
		{
			if (Handle != IntPtr.Zero && !Shared)
				Units.CommCtrl.ImageList_Destroy(Handle);
			Handle = IntPtr.Zero;
		}
	}
}
