using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Win32;

namespace Elrevia.Vcl.Units
{
	public sealed class Graphics
	{
		public const TColor clHighlight = unchecked((TColor)0xFF00000D);
		public const TColor clHighlightText = unchecked((TColor)0xFF00000E);
		public const TColor clMenu = unchecked((TColor)0xFF000004);
		public const TColor clMenuText = unchecked((TColor)0xFF000007);
		public const TColor clGrayText = unchecked((TColor)0xFF000011);

		public static readonly TResourceManager FontManager = new TResourceManager();
		public static readonly TResourceManager BrushManager = new TResourceManager();
		public static readonly TResourceManager PenManager = new TResourceManager();
		public static readonly TThreadList CanvasList = new TThreadList();
		public static int ScreenLogPixels;
		public static TFontData DefFontData;
		public static TPenData DefPenData;
		public static IntPtr StockPen;
		public static IntPtr StockBrush;
		public static IntPtr StockFont;
		public static IntPtr StockIcon;

		static Graphics()
		{
			IntPtr DC = Windows.GetDC(IntPtr.Zero);
			ScreenLogPixels = Windows.GetDeviceCaps(DC, 90);
			Windows.ReleaseDC(IntPtr.Zero, DC);
			// An 8-point face at the screen's resolution, in the default character set.
			DefFontData = new TFontData { Height = -Windows.MulDiv(8, ScreenLogPixels, 72), Charset = (TFontCharset)1, Name = "Tahoma" };
			DefPenData = new TPenData { Color = TColor.clBlack, Width = 1 };
			// A canvas puts these back to let go of its own pen, brush and font.
			StockPen = Windows.GetStockObject(7);
			StockBrush = Windows.GetStockObject(5);
			StockFont = Windows.GetStockObject(13);
			StockIcon = Windows.LoadIcon(IntPtr.Zero, 32512);
		}

		/// <summary>
		/// A fresh white solid brush record each call, so callers may edit it.
		/// </summary>
		public static TBrushData DefBrushData()
		{
			return new TBrushData { Color = TColor.clWhite };
		}

		/// <summary>
		/// System colours (high byte 0xFF) become the current RGB value of that system colour;
		/// every other value, clNone and clDefault included, is returned as it is.
		/// </summary>
		public static int ColorToRGB(TColor Color)
		{
			if ((int)Color < 0)
				return (int)Windows.GetSysColor((int)Color & 0xFF);
			return (int)Color;
		}

		/// <summary>
		/// Font data that holds Font and describes it as GDI reports it; what GDI cannot tell
		/// keeps the default font's value.
		/// </summary>
		public static TFontData GetHandleFontData([THandle] IntPtr Font)
		{
			TFontData Result = DefFontData.Clone();
			Result.Handle = Font;
			var LogFont = default(tagLOGFONT);
			if (Font != IntPtr.Zero && Windows.GetObject(Font, Marshal.SizeOf(typeof(tagLOGFONT)), ref LogFont) != 0)
			{
				Result.Height = LogFont.lfHeight;
				Result.Orientation = LogFont.lfOrientation;
				Result.Charset = (TFontCharset)LogFont.lfCharSet;
				Result.Name = LogFont.lfFaceName;
				int Pitch = LogFont.lfPitchAndFamily & 3;
				Result.Pitch = Pitch == 1 ? TFontPitch.fpFixed : Pitch == 2 ? TFontPitch.fpVariable : TFontPitch.fpDefault;
				Result.Style = (LogFont.lfWeight >= 700 ? TFontStyles.fsBold : 0) | (LogFont.lfItalic != 0 ? TFontStyles.fsItalic : 0) | (LogFont.lfUnderline != 0 ? TFontStyles.fsUnderline : 0) | (LogFont.lfStrikeOut != 0 ? TFontStyles.fsStrikeOut : 0);
			}
			return Result;
		}

		public static TBrushData GetHandleBrushData([THandle] IntPtr Brush)
		{
			TBrushData Result = DefBrushData();
			Result.Handle = Brush;
			var LogBrush = default(tagLOGBRUSH);
			if (Brush != IntPtr.Zero && Windows.GetObject(Brush, Marshal.SizeOf(typeof(tagLOGBRUSH)), ref LogBrush) != 0)
			{
				Result.Color = (TColor)LogBrush.lbColor;
				// BS_NULL is a clear brush, BS_HATCHED hatch n is style n + 2; the rest paint
				// solid.
				if (LogBrush.lbStyle == 1)
					Result.Style = TBrushStyle.bsClear;
				else if (LogBrush.lbStyle == 2)
					Result.Style = (TBrushStyle)((int)LogBrush.lbHatch + 2);
			}
			return Result;
		}

		/// <summary>
		/// The character set of the system font.
		/// </summary>
		public static TFontCharset GetDefFontCharSet()
		{
			return GetHandleFontData(StockFont).Charset;
		}

		public static bool IsDefaultFont(TFontData FontData)
		{
			return DefFontData.SameAs(FontData);
		}

		public static void InvalidOperation(string Str)
		{
			throw new EInvalidGraphic(Str);
		}

		public static void InvalidIcon()
		{
			InvalidOperation(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SInvalidIcon"));
		}

		/// <summary>
		/// The type word of the icon header at the stream's position (1 for an icon, 0 for the
		/// stored stock icon), or 0xFFFF when there is no header with its reserved word zero.
		/// The position does not move.
		/// </summary>
		public static ushort GetStoredIconType(TCustomMemoryStream Stream)
		{
			byte[] M = Stream.Memory;
			int P = (int)Stream.Position;
			if (Stream.Size - P < 6 || M[P] != 0 || M[P + 1] != 0)
				return ushort.MaxValue;
			return (ushort)(M[P + 2] | M[P + 3] << 8);
		}

		public static bool CompareMem(byte[] P1, byte[] P2, int Length)
		{
			for (int I = 0; I < Length; I++)
				if (P1[I] != P2[I])
					return false;
			return true;
		}

		/// <summary>
		/// Draws the source where the monochrome mask is black and leaves the destination where it
		/// is white: the destination is XORed with the source, ANDed with the mask, then XORed
		/// with the source again.
		/// </summary>
		public static void TransparentStretchBlt([THandle] IntPtr DstDC, int DstX, int DstY, int DstW, int DstH, [THandle] IntPtr SrcDC, int SrcX, int SrcY, int SrcW, int SrcH, [THandle] IntPtr MaskDC, int MaskX, int MaskY)
		{
			uint OldText = Windows.SetTextColor(DstDC, 0);
			uint OldBk = Windows.SetBkColor(DstDC, 0xFFFFFF);
			Windows.StretchBlt(DstDC, DstX, DstY, DstW, DstH, SrcDC, SrcX, SrcY, SrcW, SrcH, 0x00660046);
			Windows.StretchBlt(DstDC, DstX, DstY, DstW, DstH, MaskDC, MaskX, MaskY, SrcW, SrcH, 0x008800C6);
			Windows.StretchBlt(DstDC, DstX, DstY, DstW, DstH, SrcDC, SrcX, SrcY, SrcW, SrcH, 0x00660046);
			Windows.SetTextColor(DstDC, OldText);
			Windows.SetBkColor(DstDC, OldBk);
		}
	}
}
