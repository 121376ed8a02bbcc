using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Tells its owner when the image list it is registered with changes.
	/// </summary>
	[TUnitName("Elrevia.Vcl.ImgList")]
	public class TChangeLink : IDisposable
	{
		internal TCustomImageList FSender;
		internal TNotifyEvent FOnChange;

		public TCustomImageList Sender
		{
			get { return FSender; }
			set { FSender = value; }
		}

		public TNotifyEvent get_OnChange()
		{
			return FOnChange;
		}

		public void set_OnChange(TNotifyEvent Value)
		{
			FOnChange = Value;
		}

		public virtual void Change()
		{
			if (FOnChange != null)
				FOnChange(FSender);
		}

		/// <summary>
		/// A freed link leaves its image list.
		/// </summary>
		public virtual void Dispose()
		{
			if (FSender != null)
				FSender.UnRegisterChanges(this);
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}
	}
}
