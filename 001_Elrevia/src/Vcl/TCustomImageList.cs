using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elrevia.Delphi;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Images of one size in a native image list, made when first needed. Registered change
	/// links hear of every change.
	/// </summary>
	[TUnitName("Elrevia.Vcl.ImgList")]
	public class TCustomImageList : Component, IDisposable
	{
		internal TImageListHandle FImageList = new TImageListHandle();
		internal List<TChangeLink> FClients = new List<TChangeLink>();
		internal int FWidth = 16;
		internal int FHeight = 16;
		internal TColorDepth FColorDepth = TColorDepth.cdDeviceDependent;
		internal bool FMasked = true;
		internal TImageType FImageType;
		internal TDrawingStyle FDrawingStyle = TDrawingStyle.dsNormal;
		internal TColor FBkColor = TColor.clNone;
		internal TColor FBlendColor = TColor.clNone;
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
		/// Colour depth and Masked are fixed when the native list is made.
		/// </summary>
		[Browsable(false)]
		[THandle]
		public IntPtr Handle
		{
			get
			{
				if (!HandleAllocated())
				{
					FImageList.Handle = CommCtrl.ImageList_Create(FWidth, FHeight, (uint)(ImgList.ColorDepthToILConst[(int)FColorDepth] | (FMasked ? 1 : 0)), 4, 4);
					CommCtrl.ImageList_SetBkColor(FImageList.Handle, ImgList.GetRGBColor(FBkColor));
				}
				return FImageList.Handle;
			}
		}

		public int Count
		{
			get { return HandleAllocated() ? CommCtrl.ImageList_GetImageCount(FImageList.Handle) : 0; }
		}

		public int Width
		{
			get { return FWidth; }
		}

		public int Height
		{
			get { return FHeight; }
		}

		/// <summary>
		/// A new size empties the list.
		/// </summary>
		public void SetSize(int AWidth, int AHeight)
		{
			if (AWidth != FWidth || AHeight != FHeight)
			{
				FWidth = AWidth;
				FHeight = AHeight;
				if (HandleAllocated())
					CommCtrl.ImageList_SetIconSize(FImageList.Handle, FWidth, FHeight);
				Change();
			}
		}

		public TColorDepth ColorDepth
		{
			get { return FColorDepth; }
			set { FColorDepth = value; }
		}

		public bool Masked
		{
			get { return FMasked; }
			set { FMasked = value; }
		}

		public TImageType ImageType
		{
			get { return FImageType; }
			set { FImageType = value; }
		}

		public TDrawingStyle DrawingStyle
		{
			get { return FDrawingStyle; }
			set { FDrawingStyle = value; }
		}

		/// <summary>
		/// A shared list is left alive when this image list is freed.
		/// </summary>
		public bool ShareImages
		{
			get { return FImageList.Shared; }
			set { FImageList.Shared = value; }
		}

		public TColor BkColor
		{
			get { return FBkColor; }
			set
			{
				FBkColor = value;
				if (HandleAllocated())
					CommCtrl.ImageList_SetBkColor(FImageList.Handle, ImgList.GetRGBColor(value));
			}
		}

		public TColor BlendColor
		{
			get { return FBlendColor; }
			set { FBlendColor = value; }
		}

		public void Clear()
		{
			if (HandleAllocated())
				CommCtrl.ImageList_Remove(FImageList.Handle, -1);
			Change();
		}

		/// <summary>
		/// Appends image Index of Value, with its mask, and returns its index here; -1 when Value
		/// has no such image.
		/// </summary>
		public int AddImage(TCustomImageList Value, int Index)
		{
			int Result = -1;
			if (Value != null && Index >= 0 && Index < Value.Count)
			{
				IntPtr Icon = CommCtrl.ImageList_GetIcon(Value.Handle, Index, 0);
				Result = CommCtrl.ImageList_ReplaceIcon(Handle, -1, Icon);
				Windows.DestroyIcon(Icon);
				Change();
			}
			return Result;
		}

		public void RegisterChanges(TChangeLink Value)
		{
			Value.Sender = this;
			FClients.Add(Value);
		}

		public void UnRegisterChanges(TChangeLink Value)
		{
			Value.Sender = null;
			FClients.Remove(Value);
		}

		protected internal virtual void Change()
		{
			foreach (TChangeLink Link in FClients.ToArray())
				Link.Change();
		}

		public void FreeNotification(Component AComponent)
		{
			TComponentHelper.FreeNotification(this, AComponent);
		}
	}
}
