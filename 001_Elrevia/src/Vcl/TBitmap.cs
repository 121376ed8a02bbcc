using System;
using Elrevia.Delphi;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A device-compatible GDI bitmap of Width x Height, drawn on through Canvas. Its stored form
	/// is a 32-bit BMP file.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Graphics")]
	public class TBitmap : TGraphic, IDisposable
	{
		internal IntPtr FHandle;
		internal IntPtr FMaskHandle;
		internal int FWidth;
		internal int FHeight;
		internal BitmapCanvas FCanvas;
		protected internal bool Disposed_;

		/// <summary>
		/// Draws into the bitmap through a memory DC that is made on demand and given up by
		/// FreeContext.
		/// </summary>
		internal class BitmapCanvas : TCanvas
		{
			internal TBitmap FBitmap;
			internal IntPtr FOldBitmap;

			protected internal override void CreateHandle()
			{
				IntPtr DC = Windows.CreateCompatibleDC(IntPtr.Zero);
				FOldBitmap = Windows.SelectObject(DC, FBitmap.Handle);
				Handle = DC;
			}

			internal void FreeContext()
			{
				if (FHandle != IntPtr.Zero)
				{
					IntPtr DC = FHandle;
					Handle = IntPtr.Zero;
					Windows.SelectObject(DC, FOldBitmap);
					Windows.DeleteDC(DC);
				}
			}
		}

		[THandle]
		public IntPtr Handle
		{
			get
			{
				if (FHandle == IntPtr.Zero && !Empty)
				{
					IntPtr DC = Windows.GetDC(IntPtr.Zero);
					FHandle = Windows.CreateCompatibleBitmap(DC, FWidth, FHeight);
					Windows.ReleaseDC(IntPtr.Zero, DC);
				}
				return FHandle;
			}
		}

		public TCanvas Canvas
		{
			get
			{
				if (FCanvas == null)
				{
					FCanvas = new BitmapCanvas { FBitmap = this };
					// Drawing changes the image, so the mask made from it is out of date.
					FCanvas.set_OnChange(Changed);
				}
				return FCanvas;
			}
		}

		/// <summary>
		/// The colour that counts as transparent: the colour of the bottom-left pixel.
		/// </summary>
		public TColor TransparentColor
		{
			get { return Canvas[0, FHeight - 1]; }
		}

		/// <summary>
		/// A monochrome mask, white where the image has TransparentColor and black elsewhere.
		/// </summary>
		[THandle]
		public IntPtr MaskHandle
		{
			get
			{
				if (FMaskHandle == IntPtr.Zero)
					FMaskHandle = CreateMask(TransparentColor);
				return FMaskHandle;
			}
		}

		/// <summary>
		/// The image is always made device-compatible; the type asked for is only kept.
		/// </summary>
		public TBitmapHandleType HandleType { get; set; }

		internal IntPtr CreateMask(TColor Color)
		{
			IntPtr Mask = Windows.CreateBitmap(FWidth, FHeight, 1, 1, IntPtr.Zero);
			IntPtr DC = Windows.CreateCompatibleDC(IntPtr.Zero);
			IntPtr Old = Windows.SelectObject(DC, Mask);
			// Copying colour into monochrome makes pixels of the source's background colour
			// white and all others black.
			IntPtr Source = Canvas.Handle;
			uint OldBk = Windows.SetBkColor(Source, (uint)Graphics.ColorToRGB(Color));
			Windows.BitBlt(DC, 0, 0, FWidth, FHeight, Source, 0, 0, 0x00CC0020);
			Windows.SetBkColor(Source, OldBk);
			Windows.SelectObject(DC, Old);
			Windows.DeleteDC(DC);
			return Mask;
		}

		/// <summary>
		/// Turns the image into its mask on Color.
		/// </summary>
		public void Mask(TColor Color)
		{
			IntPtr NewImage = CreateMask(Color);
			FreeImage();
			FHandle = NewImage;
			Changed(this);
		}

		/// <summary>
		/// Gives up the canvas's DC, so the bitmap is selected into none and can serve as a brush
		/// pattern; the canvas makes a new DC when next drawn on.
		/// </summary>
		public void Dormant()
		{
			if (FCanvas != null)
				FCanvas.FreeContext();
		}

		internal void FreeMask()
		{
			if (FMaskHandle != IntPtr.Zero)
			{
				Windows.DeleteObject(FMaskHandle);
				FMaskHandle = IntPtr.Zero;
			}
		}

		internal void FreeImage()
		{
			Dormant();
			FreeMask();
			if (FHandle != IntPtr.Zero)
			{
				Windows.DeleteObject(FHandle);
				FHandle = IntPtr.Zero;
			}
		}

		protected internal override void Changed(object Sender)
		{
			FreeMask();
			base.Changed(Sender);
		}

		/// <summary>
		/// A new size starts a blank image.
		/// </summary>
		public override void SetSize(int AWidth, int AHeight)
		{
			if (AWidth != FWidth || AHeight != FHeight)
			{
				FreeImage();
				FWidth = AWidth;
				FHeight = AHeight;
				Changed(this);
			}
		}

		protected internal override int GetWidth()
		{
			return FWidth;
		}

		protected internal override int GetHeight()
		{
			return FHeight;
		}

		protected internal override void SetWidth(int Value)
		{
			SetSize(Value, FHeight);
		}

		protected internal override void SetHeight(int Value)
		{
			SetSize(FWidth, Value);
		}

		protected internal override bool GetEmpty()
		{
			return FWidth == 0 || FHeight == 0;
		}

		protected internal override void Draw(TCanvas ACanvas, TRect Rect)
		{
			ACanvas.RequiredState(TCanvasState.csHandleValid);
			Windows.StretchBlt(ACanvas.FHandle, Rect.Left, Rect.Top, Rect.Right - Rect.Left, Rect.Bottom - Rect.Top, Canvas.Handle, 0, 0, FWidth, FHeight, (uint)ACanvas.CopyMode);
		}

		public override void Assign(MarshalByRefObject Source)
		{
			var Bitmap = Source as TBitmap;
			if (Bitmap == null)
			{
				base.Assign(Source);
				return;
			}
			SetSize(Bitmap.Width, Bitmap.Height);
			if (!Empty)
			{
				TRect R = Types.Rect(0, 0, FWidth, FHeight);
				Canvas.CopyRect(R, Bitmap.Canvas, R);
			}
		}

		/// <summary>
		/// Writes a BMP file: the file header, a 32-bit info header and the rows bottom-up.
		/// </summary>
		public override void SaveToStream(TStream Stream)
		{
			byte[] Info = new byte[40];
			BitConverter.GetBytes(40).CopyTo(Info, 0);
			BitConverter.GetBytes(FWidth).CopyTo(Info, 4);
			BitConverter.GetBytes(FHeight).CopyTo(Info, 8);
			BitConverter.GetBytes(1 | 32 << 16).CopyTo(Info, 12);
			byte[] Bits = new byte[FWidth * FHeight * 4];
			if (!Empty)
			{
				// GDI reads the bits only of a bitmap that no DC holds.
				Dormant();
				IntPtr DC = Windows.GetDC(IntPtr.Zero);
				Windows.GetDIBits(DC, Handle, 0, (uint)FHeight, Bits, Info, 0);
				Windows.ReleaseDC(IntPtr.Zero, DC);
			}
			byte[] Header = new byte[14];
			Header[0] = 0x42;
			Header[1] = 0x4D;
			BitConverter.GetBytes(54 + Bits.Length).CopyTo(Header, 2);
			BitConverter.GetBytes(54).CopyTo(Header, 10);
			Stream.WriteBuffer(Header, 14);
			Stream.WriteBuffer(Info, 40);
			Stream.WriteBuffer(Bits, Bits.Length);
		}

		/// <summary>
		/// Reads a BMP file of any depth that GDI takes; its info header and colour table go to
		/// GDI as they are.
		/// </summary>
		public override void LoadFromStream(TStream Stream)
		{
			byte[] Header = new byte[14];
			Stream.ReadBuffer(Header, 14);
			if (Header[0] != 0x42 || Header[1] != 0x4D)
				Graphics.InvalidOperation(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SInvalidBitmap"));
			byte[] Info = new byte[BitConverter.ToInt32(Header, 10) - 14];
			Stream.ReadBuffer(Info, Info.Length);
			byte[] Bits = new byte[BitConverter.ToInt32(Header, 2) - 14 - Info.Length];
			Stream.ReadBuffer(Bits, Bits.Length);
			SetSize(BitConverter.ToInt32(Info, 4), Math.Abs(BitConverter.ToInt32(Info, 8)));
			Dormant();
			IntPtr DC = Windows.GetDC(IntPtr.Zero);
			Windows.SetDIBits(DC, Handle, 0, (uint)FHeight, Bits, Info, 0);
			Windows.ReleaseDC(IntPtr.Zero, DC);
			Changed(this);
		}

		/// <summary>
		/// Takes a copy of a CF_BITMAP (2) handle; the clipboard keeps the original.
		/// </summary>
		public override void LoadFromClipboardFormat(ushort AFormat, [THandle] IntPtr AData, [THandle] IntPtr APalette)
		{
			if (AFormat != 2 || AData == IntPtr.Zero)
				Graphics.InvalidOperation(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SUnknownClipboardFormat"));
			// BITMAP starts with its type, width and height.
			byte[] Info = new byte[24];
			Windows.GetObject(AData, 24, Info);
			SetSize(BitConverter.ToInt32(Info, 4), BitConverter.ToInt32(Info, 8));
			IntPtr DC = Windows.CreateCompatibleDC(IntPtr.Zero);
			IntPtr Old = Windows.SelectObject(DC, AData);
			Windows.BitBlt(Canvas.Handle, 0, 0, FWidth, FHeight, DC, 0, 0, 0x00CC0020);
			Windows.SelectObject(DC, Old);
			Windows.DeleteDC(DC);
		}

		public override void SaveToClipboardFormat(ref ushort AFormat, [THandle] ref IntPtr AData, [THandle] ref IntPtr APalette)
		{
			Dormant();
			AFormat = 2;
			AData = Windows.CopyImage(Handle, 0, 0, 0, 0);
			APalette = IntPtr.Zero;
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				FreeImage();
				Disposed_ = true;
			}
		}
	}
}
