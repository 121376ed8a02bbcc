using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elrevia.Delphi;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Images in a native image list, made when first needed, with the change links registered
	/// with it.
	/// </summary>
	[TUnitName("Elrevia.Vcl.ImgList")]
	public class TCustomImageList : Component, IDisposable
	{
		internal TImageListHandle FImageList = new TImageListHandle();
		internal List<TChangeLink> FClients = new List<TChangeLink>();
		protected internal bool Disposed_;

		public TCustomImageList(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				foreach (TChangeLink Link in FClients.ToArray())
					UnRegisterChanges(Link);
				FImageList.Dispose();
				base.Dispose();
				Disposed_ = true;
			}
		}

		public bool HandleAllocated()
		{
			return FImageList.Handle != IntPtr.Zero;
		}

		/// <summary>
		/// Nothing sets another size or colour depth, so the list is 16 x 16, device-dependent
		/// and masked.
		/// </summary>
		[Browsable(false)]
		[THandle]
		public IntPtr Handle
		{
			get
			{
				if (!HandleAllocated())
					FImageList.Handle = CommCtrl.ImageList_Create(16, 16, (uint)(ImgList.ColorDepthToILConst[(int)TColorDepth.cdDeviceDependent] | 1), 4, 4);
				return FImageList.Handle;
			}
		}

		public int Count
		{
			get { return HandleAllocated() ? CommCtrl.ImageList_GetImageCount(FImageList.Handle) : 0; }
		}

		public void RegisterChanges(TChangeLink Value)
		{
			Value.FSender = this;
			FClients.Add(Value);
		}

		public void UnRegisterChanges(TChangeLink Value)
		{
			Value.FSender = null;
			FClients.Remove(Value);
		}

		public void FreeNotification(Component AComponent)
		{
			TComponentHelper.FreeNotification(this, AComponent);
		}
	}
}
