/*
 * Keeps one lazily created TPrinter, returned by Printer, and a static delegate over AbortProc,
 * which pumps pending messages and answers from FPrinter.Aborted. FetchStr reads comma-separated
 * fields one at a time.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl.Units
{
	public sealed class Printers
	{
		internal static TPrinter FPrinter;

		internal static TFNAbortProc AbortProcDelegate;

		static Printers()
		{
			FPrinter = null;
			AbortProcDelegate = new TFNAbortProc(AbortProc);
		}

		/// <summary>
		/// CurPos is 1-based: leading spaces are skipped, the text up to the next comma is copied,
		/// and the position after that comma is returned. For "a, b", starting at 1 gives "a" and
		/// 3, and starting at 3 gives "b" and 6. An out-of-range CurPos gives an empty string and
		/// 0.
		/// </summary>
		internal static int FetchStr(string Str, int CurPos, out string OutStr)
		{
			int result;
			int l = Str == null ? 0 : Str.Length;
			result = 0;
			if (CurPos <= 0 || CurPos > l)
			{
				OutStr = string.Empty;
				return result;
			}

			while (CurPos <= l && Str[CurPos - 1] == ' ')
			{
				++CurPos;
			}

			result = CurPos;
			while (result <= l && Str[result - 1] != ',')
			{
				++result;
			}

			OutStr = Elrevia.Delphi.Units.System.Copy(Str, CurPos, result - CurPos);
			++result;
			return result;
		}

		internal static void RaiseError([In()] string Msg)
		{
			throw new EPrinter(Msg);
		}

		internal static LongBool AbortProc([THandle()] IntPtr Prn, int Error)
		{
			LongBool result;
			Forms.Application.ProcessMessages();
			// Temp is 1 while printing has not been aborted, which returns -1 (true, keep
			// printing); once Aborted is set, the result is 0.
			int Temp = Convert.ToInt32(!(FPrinter.Aborted));
			result = (LongBool)(-Temp);
			return result;
		}

		public static TPrinter Printer()
		{
			TPrinter Result;
			if (FPrinter == null)
			{
				FPrinter = new TPrinter();
			}

			Result = FPrinter;
			return Result;
		}

		private sealed class TypeReferences
		{
			private EPrinter EPrinter;
			private TPrinterState TPrinterState;
			private TPrinterOrientation TPrinterOrientation;
			private TPrinterCapability TPrinterCapability;
			private TPrinterCapabilities TPrinterCapabilities;
			private TPrinter TPrinter;
		}
	}
}
