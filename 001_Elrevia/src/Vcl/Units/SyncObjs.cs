/*
 * Waits on a set of handles with COM-style flags and results, calling ole32's
 * CoWaitForMultipleHandles when that export is found and emulating it otherwise. The first call to
 * CoWaitForMultipleHandles probes ole32 once and stores the outcome in two shared flags. The
 * emulation finds the current thread's OLE window, cached per thread, and pumps that window's
 * messages while it waits. Without such a window it does a plain wait. Either way, the wait code
 * is then turned into an HRESULT and a handle index.
 */
namespace Elrevia.Vcl.Units
{
	using System;
	using System.Runtime.InteropServices;
	using Elrevia.Delphi;
	using Elrevia.Delphi.Units;

	using _SYSTEM = Elrevia.Delphi.Units.System;

	public sealed class SyncObjs
	{
		public static void Initialize()
		{
		}

		[DllImport("ole32.dll", EntryPoint="CoWaitForMultipleHandles", CharSet=CharSet.Ansi, SetLastError=true)]
		[return: HRESULT()]
		internal static extern int _CoWaitForMultipleHandles(uint dwFlags, uint dwTimeOut, uint cHandles, IntPtr[] lpHandles, ref uint lpdwIndex);

		[return: THandle()]
		internal static IntPtr GetOleThreadWindow()
		{
			IntPtr result = default(IntPtr);
			// The window is cached per thread and searched for again when it is unset or has been
			// destroyed.
			if (THandleHelper.op_Equality(OleThreadWnd, 0L) || Windows.IsWindow(OleThreadWnd) == 0)
			{
				IntPtr hWndParent;
				if (SysUtils.Win32Platform == 2 && SysUtils.Win32MajorVersion >= 5)
				{
					hWndParent = THandleHelper.op_Implicit(-3);
				}
				else
				{
					hWndParent = IntPtr.Zero;
				}
				IntPtr hWndChildAfter = IntPtr.Zero;
				// Walks the windows of that class, each search starting after the previous match,
				// until it finds one owned by the calling thread or none remain.
				do
				{
					OleThreadWnd = Windows.FindWindowEx(hWndParent, hWndChildAfter, "OleMainThreadWndClass", IntPtr.Zero);
					hWndChildAfter = OleThreadWnd;
				}
				while (!THandleHelper.op_Equality(OleThreadWnd, 0L) && Windows.GetWindowThreadProcessId(OleThreadWnd, IntPtr.Zero) != Windows.GetCurrentThreadId());
			}
			result = OleThreadWnd;
			return result;
		}

		[return: HRESULT()]
		internal static int InternalCoWaitForMultipleHandles(uint dwFlags, uint dwTimeOut, uint cHandles, [In] IntPtr[] lpHandles, ref uint lpdwIndex)
		{
			uint Ret = 0u;
			int result = default(int);
			IntPtr wnd = GetOleThreadWindow();
			if (THandleHelper.op_Inequality(wnd, 0L))
			{
				while (true)
				{
					// Pumps messages only for the OLE window; QS_ALLINPUT, sent messages included, with
					// dwFlags as the wait flags. A result equal to cHandles means input arrived, not a
					// handle signal.
					Ret = Windows.MsgWaitForMultipleObjectsEx(cHandles, lpHandles, dwTimeOut, 255u, dwFlags);
					// Loops until the wait ends for any reason other than queued input.
					if (Ret == 0u + cHandles)
					{
                        tagMSG Msg;
                        if (Windows.PeekMessage(out Msg, wnd, 0u, 0u, 1u) != 0)
						{
							Windows.TranslateMessage(ref Msg);
							Windows.DispatchMessage(ref Msg);
						}
					}
					else
					{
						break;
					}
				}
			}
			else
			{
				// Bit 1 of dwFlags selects wait-all and bit 2 selects an alertable wait.
				Ret = Windows.WaitForMultipleObjectsEx(cHandles, lpHandles, (LongBool)((dwFlags & 1u) != 0u ? -1 : 0), dwTimeOut, (LongBool)((dwFlags & 2u) != 0u ? -1 : 0));
			}
			// Two wait codes map to fixed failure HRESULTs, and every other code counts as
			// success.
			if (Ret == 258u)
			{
				result = -2147417825;
			}
			else
			{
				if (Ret == 192u)
				{
					result = -2147417835;
				}
				else
				{
					result = 0;
					// Codes from 128 up to 128 plus cHandles are rebased to an index, so cHandles
					// 3 and Ret 129 give 1. Other codes pass through unchanged, so 2 gives 2.
					if (Ret >= 128u && Ret < 128u + cHandles)
					{
						lpdwIndex = Ret - 128u;
					}
					else
					{
						lpdwIndex = Ret - 0u;
					}
				}
			}
			return result;
		}

		internal static void CheckCoWaitAvailability()
		{
			// Set before probing so the lookup runs only once. CanCoWaitForMultipleHandles stays
			// false when ole32 is not already loaded, because GetModuleHandle does not load it.
			CoWaitChecked = true;
			IntPtr OLE32DLL = Windows.GetModuleHandle("ole32.dll");
			if (THandleHelper.op_Inequality(OLE32DLL, 0L))
			{
				CanCoWaitForMultipleHandles = Windows.GetProcAddress(OLE32DLL, "CoWaitForMultipleHandles") != IntPtr.Zero;
			}
		}

		[return: HRESULT()]
		internal static int CoWaitForMultipleHandles(uint dwFlags, uint dwTimeOut, uint cHandles, [In] IntPtr[] Handles, ref uint lpdwIndex)
		{
			if (!CoWaitChecked)
			{
				CheckCoWaitAvailability();
			}
			int result = default(int);
			if (CanCoWaitForMultipleHandles)
			{
				result = _CoWaitForMultipleHandles(dwFlags, dwTimeOut, cHandles, Handles, ref lpdwIndex);
			}
			else
			{
				result = InternalCoWaitForMultipleHandles(dwFlags, dwTimeOut, cHandles, Handles, ref lpdwIndex);
			}
			return result;
		}


		static SyncObjs()
		{
			CoWaitChecked = false;
			Initialize();
		}

		internal static bool CanCoWaitForMultipleHandles;

		internal static bool CoWaitChecked;

		[ThreadStatic()]
		internal static IntPtr OleThreadWnd;

		private static class UnitTypes
		{
			private static	 TSynchroObject TSynchroObject;

			private static	 TWaitResult TWaitResult;

			private static	 TEvent TEvent;

		}
	}
}
