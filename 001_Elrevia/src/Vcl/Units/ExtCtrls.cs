/*
 * Holds unit-wide state and a bevel-drawing helper. The static constructor sets DefaultInsets to
 * left 11 and 2 on every other side, clears two flags and calls InitializeUnit. InitializeUnit
 * registers the TaskbarCreated window message and stores its id on TCustomTrayIcon. The public
 * Frame3D draws one edge pair per pass through its private overload and shrinks the rectangle by a
 * pixel after each pass.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl.Units
{
	public sealed class ExtCtrls
	{
		internal static bool Registered;

		internal static TRect DefaultInsets;

		internal static bool ManifestResourceTested;

		static ExtCtrls()
		{
			Registered = false;
			TRect insets = default(TRect);
			insets.Left = 11;
			insets.Top = 2;
			insets.Right = 2;
			insets.Bottom = 2;
			DefaultInsets = insets;
			ManifestResourceTested = false;
			InitializeUnit();
		}

		internal struct Frame3DVars
		{
			internal TCanvas Canvas;
			internal TColor TopColor;
			internal TColor BottomColor;
		}

		/// <summary>
		/// Draws one ring: TopColor runs up the left edge and across the top, then BottomColor runs
		/// down the right edge and along the bottom to one pixel left of Rect.Left.
		/// </summary>
		internal static void Frame3D([In()] ref Frame3DVars vars, [In()] ref TRect Rect)
		{
			TPoint p1 = default(TPoint); p1.X = Rect.Right; p1.Y = Rect.Top;
			TPoint p2 = default(TPoint); p2.X = Rect.Left; p2.Y = Rect.Bottom;
			vars.Canvas.Pen.Color = vars.TopColor;
			vars.Canvas.Polyline(new TPoint[] {p2, Rect.TopLeft, p1});
			vars.Canvas.Pen.Color = vars.BottomColor;
			p2.X = p2.X - 1;
			vars.Canvas.Polyline(new TPoint[] {p1, Rect.BottomRight, p2});
		}

		public static void Frame3D(TCanvas Canvas, ref TRect Rect, TColor TopColor, TColor BottomColor, int Width)
		{
			Frame3DVars vars = new Frame3DVars();
			vars.BottomColor = BottomColor;
			vars.TopColor = TopColor;
			vars.Canvas = Canvas;
			vars.Canvas.Pen.Width = 1;
			// Right and Bottom become inclusive while drawing and are restored afterwards, so Rect
			// comes back shrunk by Width on each side: (0,0,10,10) with Width 2 gives (2,2,8,8),
			// and a Width of 0 or less draws nothing.
			Rect.Bottom = Rect.Bottom - 1;
			Rect.Right = Rect.Right - 1;
			if (Width > 0)
			{
				do
				{
					--Width;
					Frame3D(ref vars, ref Rect);
					Windows.InflateRect(ref Rect, -1, -1);
				}
				while (!(Width <= 0));
			}

			Rect.Bottom = Rect.Bottom + 1;
			Rect.Right = Rect.Right + 1;
		}

		public static void InitializeUnit()
		{
			TCustomTrayIcon.RM_TaskbarCreated = Windows.RegisterWindowMessage("TaskbarCreated");
		}

		private sealed class TypeReferences
		{
			private TTimer TTimer;
			private TBalloonFlags TBalloonFlags;
			private TCustomTrayIcon TCustomTrayIcon;
		}
	}
}
