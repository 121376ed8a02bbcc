/*
 * Declares the uxtheme.dll entry points used for visual styles. The int results are HRESULTs, zero
 * on success, and OpenThemeData and BeginBufferedPaint return a zero handle on failure.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Vcl.Units
{
	/// <summary>
	/// Visual styles (uxtheme.dll): theme data, themed drawing and buffered painting.
	/// </summary>
	internal sealed class UxTheme
	{
		[DllImport("uxtheme.dll")]
		internal extern static bool IsAppThemed();
		[DllImport("uxtheme.dll")]
		internal extern static bool IsThemeActive();
		/// <summary>
		/// pszClassList may name several classes separated by semicolons; the first one the theme
		/// knows is opened.
		/// </summary>
		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		[return: THandle]
		internal extern static IntPtr OpenThemeData([THandle] IntPtr hwnd, string pszClassList);
		[DllImport("uxtheme.dll")]
		internal extern static int DrawThemeBackground([THandle] IntPtr hTheme, [THandle] IntPtr hdc, int iPartId, int iStateId, ref TRect pRect, IntPtr pClipRect);
		/// <summary>
		/// pContentRect may be zero when the inner rectangle is not wanted.
		/// </summary>
		[DllImport("uxtheme.dll")]
		internal extern static int DrawThemeEdge([THandle] IntPtr hTheme, [THandle] IntPtr hdc, int iPartId, int iStateId, ref TRect pDestRect, uint uEdge, uint uFlags, IntPtr pContentRect);
		/// <summary>
		/// Paints the parent's background under the child; prc zero covers the whole child.
		/// </summary>
		[DllImport("uxtheme.dll")]
		internal extern static int DrawThemeParentBackground([THandle] IntPtr hwnd, [THandle] IntPtr hdc, IntPtr prc);
		[DllImport("uxtheme.dll")]
		internal extern static bool IsThemeBackgroundPartiallyTransparent([THandle] IntPtr hTheme, int iPartId, int iStateId);
		/// <summary>
		/// cchText -1 draws up to the terminating null, and pOptions' dwSize must be set before the
		/// call.
		/// </summary>
		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		internal extern static int DrawThemeTextEx([THandle] IntPtr hTheme, [THandle] IntPtr hdc, int iPartId, int iStateId, string pszText, int cchText, uint dwTextFlags, ref TRect pRect, ref DTTOPTS pOptions);
		/// <summary>
		/// phdc receives a memory DC to draw into; what is drawn there reaches hdcTarget only when
		/// EndBufferedPaint is called with fUpdateTarget true.
		/// </summary>
		[DllImport("uxtheme.dll")]
		[return: THandle]
		internal extern static IntPtr BeginBufferedPaint([THandle] IntPtr hdcTarget, in TRect prcTarget, uint dwFormat, IntPtr pPaintParams, ref IntPtr phdc);
		/// <summary>
		/// Sets the alpha of every pixel in prc of the buffer, for example 255 to make it opaque
		/// before it is copied out.
		/// </summary>
		[DllImport("uxtheme.dll")]
		internal extern static int BufferedPaintSetAlpha([THandle] IntPtr hBufferedPaint, in TRect prc, byte alpha);
		[DllImport("uxtheme.dll")]
		internal extern static int EndBufferedPaint([THandle] IntPtr hBufferedPaint, LongBool fUpdateTarget);
	}
}
