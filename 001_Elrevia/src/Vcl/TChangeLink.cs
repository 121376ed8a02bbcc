using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Holds its owner's handler for changes of the image list it is registered with.
	/// </summary>
	[TUnitName("Elrevia.Vcl.ImgList")]
	public class TChangeLink : IDisposable
	{
		internal TCustomImageList FSender;
		internal TNotifyEvent FOnChange;

		public void set_OnChange(TNotifyEvent Value)
		{
			FOnChange = Value;
		}

		/// <summary>
		/// A freed link leaves its image list.
		/// </summary>
		public virtual void Dispose()
		{
			if (FSender != null)
				FSender.UnRegisterChanges(this);
		}
	}
}
