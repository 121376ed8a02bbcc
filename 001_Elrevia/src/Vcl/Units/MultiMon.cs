/*
 * Wraps the user32 monitor functions so callers work whether or not the system exports them. Each
 * wrapper asks MMAvailable, which probes once for MonitorFromWindow and caches the answer in two
 * static flags. It then either forwards to the matching import or falls back to a single-monitor
 * emulation. In the fallback, every monitor query returns one fixed handle value, and
 * GetMonitorInfo accepts only that value. Screen extents come from GetSystemMetrics indices 0 and
 * 1, so the emulated monitor spans from the origin to those sizes.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Elrevia.Delphi.Units;
using Elrevia.Delphi;

namespace Elrevia.Vcl.Units
{
	internal sealed class MultiMon
	{
		/// <summary>
		/// _MMAvailable is meaningful only once _MMAvailableChecked is true. CheckMMAvailability
		/// writes both flags and MMAvailable reads them.
		/// </summary>
		internal static bool _MMAvailable;
		internal static bool _MMAvailableChecked;
		[DllImport("USER32.DLL", EntryPoint = "GetSystemMetrics", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true), SuppressUnmanagedCodeSecurity()]
		internal static extern int _GetSystemMetrics(int nIndex);
		
		/// <summary>
		/// The runtime binds these entry points only when they are first called. Calling one where
		/// user32 lacks the export throws EntryPointNotFoundException, which is why every wrapper
		/// checks MMAvailable first.
		/// </summary>
		[DllImport("USER32.DLL", EntryPoint = "MonitorFromWindow", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true), SuppressUnmanagedCodeSecurity()]
		[return: THandle()]
		internal static extern IntPtr _MonitorFromWindow([THandle()] IntPtr hWnd, uint dwFlags);
		
		[DllImport("USER32.DLL", EntryPoint = "MonitorFromRect", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true), SuppressUnmanagedCodeSecurity()]
		[return: THandle()]
		internal static extern IntPtr _MonitorFromRect([In()] ref TRect lprcScreenCoords, uint dwFlags);
		
		[DllImport("USER32.DLL", EntryPoint = "MonitorFromPoint", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true), SuppressUnmanagedCodeSecurity()]
		[return: THandle()]
		internal static extern IntPtr _MonitorFromPoint(TPoint ptScreenCoords, uint dwFlags);
		
		[DllImport("USER32.DLL", EntryPoint = "GetMonitorInfo", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true), SuppressUnmanagedCodeSecurity()]
		internal static extern bool _GetMonitorInfo([THandle()] IntPtr hMonitor, ref tagMONITORINFO lpMonitorInfo);
		
		[DllImport("USER32.DLL", EntryPoint = "EnumDisplayMonitors", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true), SuppressUnmanagedCodeSecurity()]
		internal static extern bool _EnumDisplayMonitors([THandle()] IntPtr hdc, IntPtr lprcIntersect, TMonitorEnumProc lpfnEnumProc, [THandle()] IntPtr lData);
		
		static MultiMon()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MultiMon).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.Units.System).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Windows).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
			MultiMon.__InitContainer__();
		}

		internal static void CheckMMAvailability()
		{
			// Only MonitorFromWindow is probed, and a nonzero address from GetProcAddress is taken
			// to mean all the monitor functions exist.
			IntPtr Hi = Elrevia.Vcl.Units.Windows.GetModuleHandle("USER32.DLL");
			_MMAvailable = (Elrevia.Vcl.Units.Windows.GetProcAddress(Hi, "MonitorFromWindow") != IntPtr.Zero);
			_MMAvailableChecked = true;
		}
		
		internal static bool MMAvailable()
		{
			if (_MMAvailableChecked)
				return _MMAvailable;
			CheckMMAvailability();
			return _MMAvailable;
		}
		
		/// <summary>
		/// With monitor support, nIndex passes straight through. Otherwise 76 and 77 give 0, 80 and
		/// 81 give 1, and 78 and 79 are rewritten to 0 and 1 and answered by the plain call.
		/// Example: nIndex 79 sets nIndex to 1, Result stays -1, and the method returns
		/// Windows.GetSystemMetrics(1).
		/// </summary>
		internal static int GetSystemMetrics(int nIndex)
		{
			int Result = 0;
			if (MMAvailable())
				return _GetSystemMetrics(nIndex);
			// -1 marks an index the switch has not answered. It works as a marker because the
			// fixed answers are only 0 and 1.
			Result = (-1);
			switch (nIndex)
			{
				case 76:
				case 77:
				{
					Result = 0;
					break;
				}
				case 78:
				{
					nIndex = 0;
					break;
				}
				case 79:
				{
					nIndex = 1;
					break;
				}
				case 80:
				case 81:
				{
					Result = 1;
					break;
				}
			}

			if ((Result == -1))
				Result = Elrevia.Vcl.Units.Windows.GetSystemMetrics(nIndex);
			return Result;
		}
		
		[return: THandle()]
		internal static IntPtr MonitorFromRect([In()] TRect lprcScreenCoords, uint dwFlags)
		{
			IntPtr Result;
			if (MMAvailable())
			{
				Result = _MonitorFromRect(ref lprcScreenCoords, dwFlags);
			}
			else
			{
				Result = IntPtr.Zero;
				// A set bit in the low two flag bits returns the fixed handle even for an
				// off-screen rect. Otherwise the rect must overlap the screen. Example: if index 0
				// gives 1024 and index 1 gives 768, then (-50,-50,10,10) matches, while
				// (1100,0,1200,100) fails Left < 1024 and yields zero.
				if (((dwFlags & 3u) != 0u) || (((lprcScreenCoords.Right > 0) && (lprcScreenCoords.Bottom > 0)) && ((lprcScreenCoords.Left < GetSystemMetrics(0)) && (lprcScreenCoords.Top < GetSystemMetrics(1)))))
					Result = new IntPtr(305397826);
			}
			
			return Result;
		}
		
		[return: THandle()]
		internal static IntPtr MonitorFromWindow([THandle()] IntPtr hWnd, uint dwFlags)
		{
			IntPtr Result;
			tagWINDOWPLACEMENT WindowPlacement = new tagWINDOWPLACEMENT();
			if (MMAvailable())
			{
				Result = _MonitorFromWindow(hWnd, dwFlags);
			}
			else if ((dwFlags & 3u) != 0u)
			{
				Result = new IntPtr(305397826);
			}
			else
			{
				// For a minimized window, its restored position from the placement is tested. For
				// any other window, GetWindowRect writes into the same rcNormalPosition field, so
				// one MonitorFromRect call covers both cases.
				if (Elrevia.Vcl.Units.Windows.IsIconic(hWnd) != 0)
					Elrevia.Vcl.Units.Windows.GetWindowPlacement(hWnd, ref WindowPlacement);
				else
					Elrevia.Vcl.Units.Windows.GetWindowRect(hWnd, out WindowPlacement.rcNormalPosition);
				Result = MonitorFromRect(WindowPlacement.rcNormalPosition, dwFlags);
			}

			return Result;
		}
		
		[return: THandle()]
		internal static IntPtr MonitorFromPoint(TPoint ptScreenCoords, uint dwFlags)
		{
			IntPtr Result;
			if (MMAvailable())
			{
				Result = _MonitorFromPoint(ptScreenCoords, dwFlags);
			}
			else
			{
				Result = IntPtr.Zero;
				// Unlike the rect overlap test, the point bounds are half-open, X in [0, width)
				// and Y in [0, height). Example: with width 1024, X 1024 yields zero unless a low
				// flag bit is set.
				if (((dwFlags & 3u) != 0u) || (((ptScreenCoords.X >= 0) && (ptScreenCoords.X < GetSystemMetrics(0))) && ((ptScreenCoords.Y >= 0) && (ptScreenCoords.Y < GetSystemMetrics(1)))))
					Result = new IntPtr(305397826);
			}
			
			return Result;
		}
		
		internal static bool GetMonitorInfo([THandle()] IntPtr hMonitor, ref tagMONITORINFO lpMonitorInfo)
		{
			bool Result;
			if (MMAvailable())
			{
				Result = _GetMonitorInfo(hMonitor, ref lpMonitorInfo);
			}
			else
			{
				Result = false;
				TRect WorkArea = new TRect();
				// The struct is filled only for the fixed handle, only when cbSize is at least the
				// marshalled size of tagMONITORINFO, and only if SystemParametersInfo fills
				// WorkArea. In every other case lpMonitorInfo is left untouched and the method
				// returns false.
				if (((hMonitor == new IntPtr(305397826)) && (lpMonitorInfo.cbSize >= (uint)(Marshal.SizeOf(typeof(tagMONITORINFO))))) && (Elrevia.Vcl.Units.Windows.SystemParametersInfo(48u, 0u, ref WorkArea, 0u) != 0))
				{
					// rcMonitor spans the same origin-to-extents rectangle that the fallback
					// MonitorFrom tests accept, and rcWork takes the queried work area.
					lpMonitorInfo.rcMonitor.Left = 0;
					lpMonitorInfo.rcMonitor.Top = 0;
					lpMonitorInfo.rcMonitor.Right = GetSystemMetrics(0);
					lpMonitorInfo.rcMonitor.Bottom = GetSystemMetrics(1);
					lpMonitorInfo.rcWork = WorkArea;
					lpMonitorInfo.dwFlags = 1u;
					Result = true;
				}
			}
			
			return Result;
		}
		
		internal static bool EnumDisplayMonitors([THandle()] IntPtr hdc, IntPtr lprcIntersect, TMonitorEnumProc lpfnEnumProc, [THandle()] IntPtr lData)
		{
			bool Result;
			if (MMAvailable())
			{
				Result = _EnumDisplayMonitors(hdc, lprcIntersect, lpfnEnumProc, lData);
			}
			else
			{
				Result = false;
				// With no callback, the fallback returns false without doing anything.
				if (lpfnEnumProc != null)
				{
					int RegionType;
					TRect rcIntersect = new TRect();
					// The whole emulated screen is then narrowed to the DC clip box and
					// lprcIntersect before the single callback.
					rcIntersect.Left = 0;
					rcIntersect.Top = 0;
					rcIntersect.Right = GetSystemMetrics(0);
					rcIntersect.Bottom = GetSystemMetrics(1);
					if (hdc != IntPtr.Zero)
					{
						TRect ClipBox = new TRect();
						RegionType = Elrevia.Vcl.Units.Windows.GetClipBox(hdc, out ClipBox);
						TPoint HOrigin = new TPoint();
						// Without the DC origin, the screen rect can't be moved into DC
						// coordinates, so the call returns false.
						if (Elrevia.Vcl.Units.Windows.GetDCOrgEx(hdc, out HOrigin) == 0)
							return Result;

						// Shifting by the negated origin puts the screen rect in the same
						// coordinates as ClipBox. Example: origin (100,50) turns (0,0,1024,768)
						// into (-100,-50,924,718).
						Elrevia.Vcl.Units.Windows.OffsetRect(ref rcIntersect, -HOrigin.X, -HOrigin.Y);
						// Each IntersectRect overwrites rcIntersect in place, and the second one
						// runs only when lprcIntersect is given. The final rect is therefore
						// screen ∩ clip box ∩ lprcIntersect.
						if ((Elrevia.Vcl.Units.Windows.IntersectRect(out rcIntersect, ref rcIntersect, ref ClipBox) == 0) || ((lprcIntersect != IntPtr.Zero) && (Elrevia.Vcl.Units.Windows.IntersectRect(out rcIntersect, ref rcIntersect, lprcIntersect) == 0)))
						{
							// An empty intersection is success with no callback, unless the clip box
							// call failed (region type 0).
							if (RegionType != 0)
							{
								Result = true;
							}
							
							return Result;
						}
					}
					else if ((lprcIntersect != IntPtr.Zero) && (Elrevia.Vcl.Units.Windows.IntersectRect(out rcIntersect, ref rcIntersect, lprcIntersect) == 0))
					{
						// Without a DC, an empty overlap with lprcIntersect still counts as
						// success, and the callback is skipped.
						Result = true;
						return Result;
					}
					
					// The callback runs once, with the fixed handle, the caller's hdc and the
					// clipped rect, and its return value becomes the result.
					Result = lpfnEnumProc(new IntPtr(305397826), hdc, ref rcIntersect, lData);
				}
			}
			
			return Result;
		}
		internal static void __InitContainer__()
		{
		}
		private class __ClassFieldsAccessor
		{
			tagMONITORINFO tagMONITORINFO;
			tagMONITORINFO MONITORINFO;
			tagMONITORINFO TMonitorInfo;
			TMonitorEnumProc TMonitorEnumProc;
		};
	}
}
