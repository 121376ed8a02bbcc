/*
 * Provides helpers for standard controls: a popup-menu search through a control's parents, an
 * opaque buffered fill, and conversion of a raw value to TColor.
 */
using System;
using System.Drawing;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl.Units
{
	public sealed class StdCtrls
	{
		internal static readonly uint[] BorderStyles;

		static StdCtrls()
		{
			BorderStyles = new uint[]{0U, 8388608U};
		}

		/// <summary>
		/// Returns true as soon as the control or any ancestor has a PopupMenu; a null Control, or
		/// reaching the top without finding one, gives false.
		/// </summary>
		internal static bool HasPopup(TControl Control)
		{
			bool result = true;
			if (Control != null)
			{
				do
				{
					if (Control.PopupMenu != null)
					{
						return result;
					}

					Control = Control.Parent;
				}
				while (!(Control == null));
			}

			result = false;
			return result;
		}

		/// <summary>
		/// FillRect draws into the buffered target DC, and setting alpha to 255 makes Rect opaque.
		/// EndBufferedPaint runs in finally with -1 (true) to copy the buffer back, even if a step
		/// throws.
		/// </summary>
		internal static void FillGlassRect(TCanvas Canvas, TRect Rect)
		{
			IntPtr TargetDC = default(IntPtr);
			IntPtr BufferedPaint = System.IntPtr.Zero;
			BufferedPaint = UxTheme.BeginBufferedPaint(Canvas.Handle, Rect, 2U, System.IntPtr.Zero, ref TargetDC);
			try
			{
				Windows.FillRect(TargetDC, ref Rect, Canvas.Brush.Handle);
				UxTheme.BufferedPaintSetAlpha(BufferedPaint, Rect, 255);
			}
			finally
			{
				UxTheme.EndBufferedPaint(BufferedPaint, (LongBool)(-1));
			}
		}

		/// <summary>
		/// Two sentinel values map to clDefault and clNone; any other value is cast straight to
		/// TColor.
		/// </summary>
		internal static TColor GetColor(uint Value)
		{
			TColor result;
			if (Value == 4278190080U)
			{
				result = TColor.clDefault;
			}
			else if (Value == 4294967295U)
			{
				result = TColor.clNone;
			}
			else
			{
				result = (TColor)Value;
			}

			return result;
		}

		private sealed class TypeReferences
		{
			private TTextLayout TTextLayout;
			private TEllipsisPosition TEllipsisPosition;
			private TFNDrawText TFNDrawText;
			private TCustomLabel TCustomLabel;
			private TLabel TLabel;
			private TImageAlignment TImageAlignment;
		}
	}
}
