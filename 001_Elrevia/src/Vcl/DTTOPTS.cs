using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Options for UxTheme.DrawThemeTextEx; dwFlags says which of the fields count.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct DTTOPTS
	{
		public uint dwSize;
		public uint dwFlags;
		public uint crText;
		public uint crBorder;
		public uint crShadow;
		public int iTextShadowType;
		public TPoint ptShadowOffset;
		public int iBorderSize;
		public int iFontPropId;
		public int iColorPropId;
		public int iStateId;
		public int fApplyOverlay;
		public int iGlowSize;
		public IntPtr pfnDrawTextCallback;
		public IntPtr lParam;
	}
}
