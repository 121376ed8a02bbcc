/*
 * Declares winspool.drv imports for opening and closing printer handles, enumerating printers, and
 * reading or changing a printer's DEVMODE through DocumentProperties. ClosePrinter marshals as
 * ANSI and the other three use CharSet.Auto. TypeReferences names _PRINTER_INFO_4 and
 * _PRINTER_INFO_5 under three names each.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl.Units
{
	internal sealed class WinSpool
	{
		[DllImport("winspool.drv",  CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ClosePrinter"), SuppressUnmanagedCodeSecurity()]
		internal static extern LongBool ClosePrinter([THandle()]IntPtr hPrinter);

		/// <summary>
		/// Both DEVMODE buffers are raw IntPtr values, so the caller allocates and frees that
		/// memory, and fMode picks the operation.
		/// </summary>
		[DllImport("winspool.drv",  CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "DocumentProperties"), SuppressUnmanagedCodeSecurity()]
		internal static extern int DocumentProperties([THandle()]IntPtr hWnd, [THandle()]IntPtr hPrinter, string pDeviceName, IntPtr pDevModeOutput, IntPtr pDevModeInput, uint fMode);

		/// <summary>
		/// Usually called twice: first with cbBuf 0 to learn the needed size from pcbNeeded, then
		/// again with a buffer that large; pcReturned holds the number of entries.
		/// </summary>
		[DllImport("winspool.drv",  CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "EnumPrinters"), SuppressUnmanagedCodeSecurity()]
		internal static extern LongBool EnumPrinters(uint Flags, IntPtr Name, uint Level, IntPtr pPrinterEnum, uint cbBuf, out uint pcbNeeded, out uint pcReturned);

		/// <summary>
		/// A handle opened here must be released with ClosePrinter.
		/// </summary>
		[DllImport("winspool.drv",  CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "OpenPrinter"), SuppressUnmanagedCodeSecurity()]
		internal static extern LongBool OpenPrinter(string pPrinterName, [THandle()]out IntPtr phPrinter, IntPtr pDefault);

		private sealed class TypeReferences
		{
			private _PRINTER_INFO_4 _PRINTER_INFO_4;
			private _PRINTER_INFO_4 TPrinterInfo4;
			private _PRINTER_INFO_4 PRINTER_INFO_4;
			private _PRINTER_INFO_5 _PRINTER_INFO_5;
			private _PRINTER_INFO_5 TPrinterInfo5;
			private _PRINTER_INFO_5 PRINTER_INFO_5;
		}
	}
}
