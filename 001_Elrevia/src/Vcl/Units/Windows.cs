/*
 * Gathers the Win32 functions the library calls through platform invoke into one static class,
 * grouped by DLL, along with a few named constants for styles, virtual keys and system metrics.
 * Window, DC, GDI and kernel handles go in and out as IntPtr and stay the caller's to manage,
 * pairing each Create or Get with its Delete, Release, Destroy or Close call. Callbacks for hooks,
 * enumerations, window procedures and threads are marshaled delegates, so keeping them reachable
 * is up to the caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using Elrevia.Delphi;
using Elrevia.Win32;
namespace Elrevia.Vcl.Units
{
	/// <summary>
	/// The Win32 calls of user32, gdi32, kernel32 and advapi32 that the library makes, and the
	/// constants it names through this unit. Strings go as the platform's default characters
	/// (CharSet.Auto), so each call binds the plain name or its A/W form.
	/// </summary>
	public sealed partial class Windows
	{
		/// <summary>
		/// DllImport needs constant names, so the DLLs are spelled once here and shared by every
		/// import.
		/// </summary>
		private const string user32 = "user32.dll", gdi32 = "gdi32.dll", kernel32 = "kernel32.dll", advapi32 = "advapi32.dll";
		/// <summary>
		/// Index for GetWindowLong and SetWindowLong that selects the window procedure.
		/// </summary>
		internal const int GWL_WNDPROC = -4;
		/// <summary>
		/// Indexes for GetSystemMetrics that return the default icon width and height in pixels.
		/// </summary>
		internal const int SM_CXICON = 11;
		internal const int SM_CYICON = 12;
		/// <summary>
		/// Virtual-key codes for GetKeyState, whose short result is negative while the key is down.
		/// </summary>
		internal const int VK_TAB = 9;
		internal const int VK_SHIFT = 16;
		internal const int VK_CONTROL = 17;
		/// <summary>
		/// Declared uint because the top bit is set and the value would not fit in an int.
		/// </summary>
		internal const uint WS_POPUP = 0x80000000;
		/// <summary>
		/// Extended style for CreateWindowEx; such a window gets no taskbar button.
		/// </summary>
		internal const uint WS_EX_TOOLWINDOW = 0x80;

		// user32: windows, classes and messages
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CreateWindowEx(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle, int X, int Y, int nWidth, int nHeight, [THandle] IntPtr hWndParent, [THandle] IntPtr hMenu, [THandle] IntPtr hInstance, IntPtr lpParam);
		/// <summary>
		/// Works only from the thread that created the window, and destroys its child windows as
		/// well.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool DestroyWindow([THandle] IntPtr hWnd);
		/// <summary>
		/// Returns the class atom, or 0 when registration fails, for example because the class name
		/// is already registered.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern ushort RegisterClass(ref tagWNDCLASS lpWndClass);
		/// <summary>
		/// The names come back as pointers, which TWndClassInfo keeps as such.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool GetClassInfo([THandle] IntPtr hInstance, string lpClassName, out TWndClassInfo lpWndClass);
		/// <summary>
		/// The same string always yields the same message id for every process in the session; 0
		/// means failure.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint RegisterWindowMessage(string lpString);
		/// <summary>
		/// wParam and lParam are nint, so they keep full pointer width on 64-bit.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr DefWindowProc([THandle] IntPtr hWnd, uint Msg, [THandle] nint wParam, [THandle] nint lParam);
		/// <summary>
		/// Waits until the target's window procedure has handled the message and returns its
		/// result, even across threads.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr SendMessage([THandle] IntPtr hWnd, uint Msg, [THandle] nint wParam, [THandle] nint lParam);
		/// <summary>
		/// lpPrevWndFunc is the raw pointer SetWindowLong returned for GWL_WNDPROC, so messages
		/// reach the procedure that was replaced.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CallWindowProc(IntPtr lpPrevWndFunc, [THandle] IntPtr hWnd, uint Msg, [THandle] IntPtr wParam, [THandle] IntPtr lParam);
		/// <summary>
		/// Queues the message and returns at once; a zero hWnd posts to the calling thread's queue.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool PostMessage([THandle] IntPtr hWnd, uint Msg, [THandle] nint wParam, [THandle] nint lParam);
		/// <summary>
		/// Returns at once whether or not a message is waiting; with PM_REMOVE the message is taken
		/// off the queue, and a 0, 0 filter takes any message.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool PeekMessage(out tagMSG lpMsg, [THandle] IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg);
		/// <summary>
		/// Waits for a message; false on WM_QUIT.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool GetMessage(out tagMSG lpMsg, [THandle] IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax);
		/// <summary>
		/// Queues WM_QUIT for this thread, ending a GetMessage loop; nExitCode travels in that
		/// message's wParam.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern void PostQuitMessage(int nExitCode);
		/// <summary>
		/// Turns key messages into WM_CHAR messages, so it belongs between GetMessage and
		/// DispatchMessage.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool TranslateMessage(ref tagMSG lpMsg);
		/// <summary>
		/// Calls the window procedure of lpMsg's window and returns what it returns.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr DispatchMessage(ref tagMSG lpMsg);
		/// <summary>
		/// Returns on new input in the queue (QS_ALLINPUT as wake mask) as well as on a handle;
		/// input is reported as the index nCount.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint MsgWaitForMultipleObjectsEx(uint nCount, IntPtr[] pHandles, uint dwMilliseconds, uint dwWakeMask, uint dwFlags);
		/// <summary>
		/// uIDEvent is the id the timer was created with on the same window.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool KillTimer([THandle] IntPtr hWnd, IntPtr uIDEvent);
		/// <summary>
		/// The hook keeps only a pointer to lpfn, so the caller keeps the delegate alive until
		/// UnhookWindowsHookEx.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr SetWindowsHookEx(int idHook, TFNHookProc lpfn, [THandle] IntPtr hmod, uint dwThreadId);
		/// <summary>
		/// After this returns, the delegate given to SetWindowsHookEx may be let go.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool UnhookWindowsHookEx([THandle] IntPtr hhk);
		/// <summary>
		/// Passes the event on to the next hook in the chain; hhk is the handle SetWindowsHookEx
		/// returned.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CallNextHookEx([THandle] IntPtr hhk, int nCode, [THandle] IntPtr wParam, [THandle] IntPtr lParam);
		/// <summary>
		/// Calls lpfn for each top-level window of the thread until it returns false; the delegate
		/// only needs to live for this call.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool EnumThreadWindows(uint dwThreadId, TFNWndEnumProc lpfn, [THandle] IntPtr lParam);
		/// <summary>
		/// lpszWindow is a pointer so that zero matches any title; a zero hWndChildAfter starts at
		/// the first child.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr FindWindowEx([THandle] IntPtr hWndParent, [THandle] IntPtr hWndChildAfter, string lpszClass, IntPtr lpszWindow);
		/// <summary>
		/// This overload passes zero when the process id is not wanted; both return the creating
		/// thread's id.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint GetWindowThreadProcessId([THandle] IntPtr hWnd, IntPtr lpdwProcessId);
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint GetWindowThreadProcessId([THandle] IntPtr hWnd, out uint lpdwProcessId);
		/// <summary>
		/// With no window to show it on here, the text goes to standard error and IDOK comes back.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int MessageBox([THandle] IntPtr hWnd, string lpText, string lpCaption, uint uType);

		// user32: window state
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern IntPtr GetWindowLong([THandle] IntPtr hWnd, int nIndex);
		/// <summary>
		/// Returns the previous value, which for GWL_WNDPROC is the old procedure to hand to
		/// CallWindowProc.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern IntPtr SetWindowLong([THandle] IntPtr hWnd, int nIndex, IntPtr dwNewLong);
		/// <summary>
		/// Installs a window procedure (GWL_WNDPROC); the caller keeps the delegate alive while
		/// the window uses it.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern IntPtr SetWindowLong([THandle] IntPtr hWnd, int nIndex, TFNWndProc dwNewLong);
		/// <summary>
		/// uFlags choose which of position, size and z-order apply; hWndInsertAfter matters only
		/// for z-order.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool SetWindowPos([THandle] IntPtr hWnd, [THandle] IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
		/// <summary>
		/// The result says whether the window was visible before, not whether the call worked.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool ShowWindow([THandle] IntPtr hWnd, int nCmdShow);
		/// <summary>
		/// Shows or hides every pop-up window owned by hWnd.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool ShowOwnedPopups([THandle] IntPtr hWnd, LongBool fShow);
		/// <summary>
		/// Returns true when the window was disabled before the call.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool EnableWindow([THandle] IntPtr hWnd, LongBool bEnable);
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool IsWindow([THandle] IntPtr hWnd);
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool IsWindowEnabled([THandle] IntPtr hWnd);
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool IsWindowVisible([THandle] IntPtr hWnd);
		/// <summary>
		/// True when the window is minimized.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool IsIconic([THandle] IntPtr hWnd);
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool IsChild([THandle] IntPtr hWndParent, [THandle] IntPtr hWnd);
		/// <summary>
		/// For a pop-up window this returns the owner rather than a parent.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetParent([THandle] IntPtr hWnd);
		/// <summary>
		/// uCmd picks the relation, such as next sibling, first child or owner.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetWindow([THandle] IntPtr hWnd, uint uCmd);
		/// <summary>
		/// A zero hWnd gives the topmost window on the desktop.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetTopWindow([THandle] IntPtr hWnd);
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetDesktopWindow();
		/// <summary>
		/// Only windows of the calling thread count; otherwise the result is zero.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetActiveWindow();
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetFocus();
		/// <summary>
		/// Returns the window that had the keyboard focus before, or zero.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr SetFocus([THandle] IntPtr hWnd);
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetCapture();
		/// <summary>
		/// Mouse input goes to hWnd until ReleaseCapture; the previous capture window comes back.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr SetCapture([THandle] IntPtr hWnd);
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool ReleaseCapture();
		/// <summary>
		/// The point is in screen coordinates and is passed by value.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr WindowFromPoint(TPoint Point);
		/// <summary>
		/// Screen coordinates that include the frame, unlike GetClientRect, whose Left and Top are
		/// always 0.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool GetWindowRect([THandle] IntPtr hWnd, out TRect lpRect);
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool GetClientRect([THandle] IntPtr hWnd, out TRect lpRect);
		/// <summary>
		/// The structure's length field must be set before the call.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool GetWindowPlacement([THandle] IntPtr hWnd, ref tagWINDOWPLACEMENT lpwndpl);
		/// <summary>
		/// Converts the point in place from client to screen coordinates.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool ClientToScreen([THandle] IntPtr hWnd, ref TPoint lpPoint);
		/// <summary>
		/// A zero handle stands for the screen; the result packs the horizontal offset in the low
		/// word and the vertical offset in the high word.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int MapWindowPoints([THandle] IntPtr hWndFrom, [THandle] IntPtr hWndTo, ref TPoint lpPoints, uint cPoints);
		/// <summary>
		/// A rectangle maps as its two corner points, so cPoints is 2.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int MapWindowPoints([THandle] IntPtr hWndFrom, [THandle] IntPtr hWndTo, ref TRect lpPoints, uint cPoints);

		// user32: input, cursors, settings
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern short GetKeyState(int nVirtKey);
		/// <summary>
		/// uMapType chooses the direction, such as virtual key to scan code or to character.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint MapVirtualKey(uint uCode, uint uMapType);
		/// <summary>
		/// lParam is laid out as in a key message, with the scan code in bits 16 to 23; nSize is
		/// the buffer's capacity in characters, and the result is the name's length.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int GetKeyNameText(int lParam, StringBuilder lpString, int nSize);
		/// <summary>
		/// Passing 0 gives the layout of the calling thread.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetKeyboardLayout(uint idThread);
		/// <summary>
		/// Called with 0 and null it returns the count, which sizes the array for a second call.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int GetKeyboardLayoutList(int nBuff, [Out] IntPtr[] lpList);
		/// <summary>
		/// The position comes back in screen coordinates.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool GetCursorPos(out TPoint lpPoint);
		/// <summary>
		/// With a zero hInstance, the int picks one of the system's predefined cursors.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr LoadCursor([THandle] IntPtr hInstance, int lpCursorName);
		/// <summary>
		/// Returns the previous cursor; a zero handle hides the cursor.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr SetCursor([THandle] IntPtr hCursor);
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetCursor();
		/// <summary>
		/// Shared cursors, such as those LoadCursor returns, are not to be destroyed this way.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool DestroyCursor([THandle] IntPtr hCursor);
		/// <summary>
		/// Two overloads: a resource name as text, or a numeric resource id.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr LoadIcon([THandle] IntPtr hInstance, string lpIconName);
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr LoadIcon([THandle] IntPtr hInstance, int lpIconName);
		/// <summary>
		/// The copy is a new handle, which its holder destroys separately.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CopyIcon([THandle] IntPtr hIcon);
		/// <summary>
		/// cx and cy of 0 keep the original size unless flags ask for the default size.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CopyImage([THandle] IntPtr h, uint type, int cx, int cy, uint flags);
		/// <summary>
		/// Returns 0 when the index is not known.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int GetSystemMetrics(int nIndex);
		/// <summary>
		/// The color comes back as 0x00BBGGRR, red in the low byte.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint GetSysColor(int nIndex);
		/// <summary>
		/// One overload per pvParam type; uiAction decides which one fits, and fWinIni 0 changes
		/// nothing persistently.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool SystemParametersInfo(uint uiAction, uint uiParam, ref TRect pvParam, uint fWinIni);
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool SystemParametersInfo(uint uiAction, uint uiParam, ref tagLOGFONT pvParam, uint fWinIni);
		/// <summary>
		/// The structure's cbSize must be set before the call, as for the animation info.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool SystemParametersInfo(uint uiAction, uint uiParam, ref tagNONCLIENTMETRICS pvParam, uint fWinIni);
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool SystemParametersInfo(uint uiAction, uint uiParam, ref tagANIMATIONINFO pvParam, uint fWinIni);
		/// <summary>
		/// For settings that are a single integer.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool SystemParametersInfo(uint uiAction, uint uiParam, ref int pvParam, uint fWinIni);

		// user32: menus
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CreateMenu();
		/// <summary>
		/// A pop-up menu can be shown with TrackPopupMenu or attached to another menu through
		/// AppendMenu with MF_POPUP.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CreatePopupMenu();
		/// <summary>
		/// Also destroys every submenu attached to it.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool DestroyMenu([THandle] IntPtr hMenu);
		/// <summary>
		/// With MF_POPUP (0x10) uIDNewItem is the submenu's handle, otherwise the command id.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool AppendMenu([THandle] IntPtr hMenu, uint uFlags, IntPtr uIDNewItem, string lpNewItem);
		/// <summary>
		/// Returns zero when the item at nPos does not open a submenu.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetSubMenu([THandle] IntPtr hMenu, int nPos);
		/// <summary>
		/// The menu it replaces is not destroyed.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool SetMenu([THandle] IntPtr hWnd, [THandle] IntPtr hMenu);
		/// <summary>
		/// Needed after the window's menu bar changes, so the new state is drawn.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool DrawMenuBar([THandle] IntPtr hWnd);
		/// <summary>
		/// With TPM_RETURNCMD (0x100) the chosen command comes back, 0 when nothing was chosen.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int TrackPopupMenu([THandle] IntPtr hMenu, uint uFlags, int x, int y, int nReserved, [THandle] IntPtr hWnd, IntPtr prcRect);

		// user32: painting
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetDC([THandle] IntPtr hWnd);
		/// <summary>
		/// flags decide clipping and caching; the DC is released with ReleaseDC.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetDCEx([THandle] IntPtr hWnd, [THandle] IntPtr hrgnClip, uint flags);
		/// <summary>
		/// The DC covers the whole window, frame and caption included.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetWindowDC([THandle] IntPtr hWnd);
		/// <summary>
		/// Pairs with GetDC, GetDCEx and GetWindowDC, not with CreateCompatibleDC; returns 1 when
		/// the DC was released.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int ReleaseDC([THandle] IntPtr hWnd, [THandle] IntPtr hDC);
		/// <summary>
		/// lpPaint points to a PAINTSTRUCT buffer the caller allocates (72 bytes).
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr BeginPaint([THandle] IntPtr hWnd, IntPtr lpPaint);
		/// <summary>
		/// Must follow BeginPaint with the same buffer, so the caret comes back and the update
		/// region is validated.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool EndPaint([THandle] IntPtr hWnd, IntPtr lpPaint);
		/// <summary>
		/// Sends WM_PAINT straight to the window procedure when the update region is not empty.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool UpdateWindow([THandle] IntPtr hWnd);
		/// <summary>
		/// bErase asks for the background to be erased when the area is next painted.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool InvalidateRect([THandle] IntPtr hWnd, ref TRect lpRect, LongBool bErase);
		/// <summary>
		/// Zero for both lprcUpdate and hrgnUpdate means the whole client area.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool RedrawWindow([THandle] IntPtr hWnd, IntPtr lprcUpdate, [THandle] IntPtr hrgnUpdate, uint flags);
		/// <summary>
		/// The right and bottom edges of the rectangle are not filled.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int FillRect([THandle] IntPtr hDC, ref TRect lprc, [THandle] IntPtr hbr);
		/// <summary>
		/// Draws a border one logical unit wide with the brush.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int FrameRect([THandle] IntPtr hDC, ref TRect lprc, [THandle] IntPtr hbr);
		/// <summary>
		/// Draws with XOR, so drawing the same rectangle twice removes it.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool DrawFocusRect([THandle] IntPtr hDC, ref TRect lprc);
		/// <summary>
		/// edge picks raised or sunken inner and outer lines, and grfFlags which sides to draw.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool DrawEdge([THandle] IntPtr hdc, ref TRect qrc, uint edge, uint grfFlags);
		/// <summary>
		/// A nonzero hbrFlickerFreeDraw draws the icon offscreen first and copies it out.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool DrawIconEx([THandle] IntPtr hdc, int xLeft, int yTop, [THandle] IntPtr hIcon, int cxWidth, int cyWidth, uint istepIfAniCur, [THandle] IntPtr hbrFlickerFreeDraw, uint diFlags);
		/// <summary>
		/// cchText -1 takes the text up to its null; lpdtp zero means no margins or tab settings,
		/// and with DT_CALCRECT only lprc is adjusted and nothing is drawn.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int DrawTextEx([THandle] IntPtr hdc, string lpchText, int cchText, ref TRect lprc, uint format, IntPtr lpdtp);
		/// <summary>
		/// With DT_MODIFYSTRING the text can come back changed, hence the buffer.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int DrawTextEx([THandle] IntPtr hdc, StringBuilder lpchText, int cchText, ref TRect lprc, uint format, IntPtr lpdtp);
		/// <summary>
		/// Moves the rectangle in place by dx and dy.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool OffsetRect(ref TRect lprc, int dx, int dy);
		/// <summary>
		/// Returns false with an empty lprcDst when the rectangles do not overlap.
		/// </summary>
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool IntersectRect(out TRect lprcDst, ref TRect lprcSrc1, ref TRect lprcSrc2);
		[DllImport(user32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool IntersectRect(out TRect lprcDst, ref TRect lprcSrc1, IntPtr lprcSrc2);

		// gdi32
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CreateCompatibleDC([THandle] IntPtr hdc);
		/// <summary>
		/// For DCs from CreateCompatibleDC; window DCs go back through ReleaseDC.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool DeleteDC([THandle] IntPtr hdc);
		/// <summary>
		/// Returns a number that RestoreDC takes; RestoreDC with -1 restores the latest save.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int SaveDC([THandle] IntPtr hdc);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool RestoreDC([THandle] IntPtr hdc, int nSavedDC);
		/// <summary>
		/// index names the capability, such as pixels per logical inch.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int GetDeviceCaps([THandle] IntPtr hdc, int index);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool GetDCOrgEx([THandle] IntPtr hdc, out TPoint lppt);
		/// <summary>
		/// Stock objects are owned by the system and need no DeleteObject.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetStockObject(int i);
		/// <summary>
		/// Returns the object of the same kind it replaced, which goes back into the DC before the
		/// new one is deleted.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr SelectObject([THandle] IntPtr hdc, [THandle] IntPtr h);
		/// <summary>
		/// Fails on an object still selected into a DC.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool DeleteObject([THandle] IntPtr ho);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool UnrealizeObject([THandle] IntPtr h);
		/// <summary>
		/// bForceBkgd true makes the palette act as a background palette.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr SelectPalette([THandle] IntPtr hdc, [THandle] IntPtr hPal, LongBool bForceBkgd);
		/// <summary>
		/// Returns the number of palette entries mapped.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint RealizePalette([THandle] IntPtr hdc);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CreateFontIndirect(ref tagLOGFONT lplf);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CreateBrushIndirect(ref tagLOGBRUSH plbrush);
		/// <summary>
		/// The right and bottom coordinates lie outside the region.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CreateRectRgn(int x1, int y1, int x2, int y2);
		/// <summary>
		/// color is a 0x00BBGGRR value.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CreatePen(int iStyle, int cWidth, uint color);
		/// <summary>
		/// A zero lpBits leaves the pixels undefined.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CreateBitmap(int nWidth, int nHeight, uint nPlanes, uint nBitCount, IntPtr lpBits);
		/// <summary>
		/// Passing a memory DC just created gives a monochrome bitmap, so the window's DC is the
		/// usual choice.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CreateCompatibleBitmap([THandle] IntPtr hdc, int cx, int cy);
		/// <summary>
		/// c is the buffer size in bytes; the result is the number of bytes written, 0 on failure.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int GetObject([THandle] IntPtr h, int c, [Out] byte[] pv);
		/// <summary>
		/// Typed overloads whose c is the structure's size.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int GetObject([THandle] IntPtr h, int c, ref tagLOGFONT pv);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int GetObject([THandle] IntPtr h, int c, ref tagLOGBRUSH pv);
		/// <summary>
		/// lpbmi is the BITMAPINFO as bytes; the bits are read or written a scan line at a time.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int GetDIBits([THandle] IntPtr hdc, [THandle] IntPtr hbm, uint start, uint cLines, [Out] byte[] lpvBits, [In, Out] byte[] lpbmi, uint usage);
		/// <summary>
		/// cLines scan lines starting at start are written from lpBits, laid out as lpbmi
		/// describes.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int SetDIBits([THandle] IntPtr hdc, [THandle] IntPtr hbm, uint start, uint cLines, byte[] lpBits, byte[] lpbmi, uint ColorUse);
		/// <summary>
		/// The callback runs once per font family until it returns 0.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int EnumFontFamiliesEx([THandle] IntPtr hdc, ref tagLOGFONT lpLogfont, TFNOldFontEnumProc lpProc, [THandle] IntPtr lParam, uint dwFlags);
		/// <summary>
		/// c counts characters; the size comes back in logical units.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool GetTextExtentPoint32([THandle] IntPtr hdc, string lpString, int c, out TSize psizl);
		/// <summary>
		/// Returns the previous text color.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint SetTextColor([THandle] IntPtr hdc, uint color);
		/// <summary>
		/// Returns the previous background color.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint SetBkColor([THandle] IntPtr hdc, uint color);
		/// <summary>
		/// Opaque mode fills behind text with the background color, transparent leaves it; the old
		/// mode comes back.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int SetBkMode([THandle] IntPtr hdc, int mode);
		/// <summary>
		/// Chooses how pen strokes mix with the pixels beneath; returns the old mode.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int SetROP2([THandle] IntPtr hdc, int rop2);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool GetWindowOrgEx([THandle] IntPtr hdc, out TPoint lppoint);
		/// <summary>
		/// lppt zero when the old origin is not wanted, as for SetViewportOrgEx.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool SetWindowOrgEx([THandle] IntPtr hdc, int x, int y, IntPtr lppt);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool SetViewportOrgEx([THandle] IntPtr hdc, int x, int y, IntPtr lppt);
		/// <summary>
		/// Returns the region type and the tightest rectangle around the clip area.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int GetClipBox([THandle] IntPtr hdc, out TRect lprect);
		/// <summary>
		/// Narrows the clip region to this rectangle; ExcludeClipRect cuts it out instead.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int IntersectClipRect([THandle] IntPtr hdc, int left, int top, int right, int bottom);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int ExcludeClipRect([THandle] IntPtr hdc, int left, int top, int right, int bottom);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool GetCurrentPositionEx([THandle] IntPtr hdc, out TPoint lppt);
		/// <summary>
		/// Moves the current position that LineTo and PolyBezierTo start from.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool MoveToEx([THandle] IntPtr hdc, int x, int y, IntPtr lppt);
		/// <summary>
		/// The end point itself is not drawn, and it becomes the new current position.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool LineTo([THandle] IntPtr hdc, int x, int y);
		/// <summary>
		/// Returns CLR_INVALID for a point outside the clip region.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint GetPixel([THandle] IntPtr hdc, int x, int y);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint SetPixel([THandle] IntPtr hdc, int x, int y, uint color);
		/// <summary>
		/// The first four coordinates give the bounding rectangle, the last four the radials that
		/// end the curve.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool Arc([THandle] IntPtr hdc, int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool Chord([THandle] IntPtr hdc, int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool Pie([THandle] IntPtr hdc, int left, int top, int right, int bottom, int xr1, int yr1, int xr2, int yr2);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool Ellipse([THandle] IntPtr hdc, int left, int top, int right, int bottom);
		/// <summary>
		/// Drawn with the current pen and filled with the current brush.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool Rectangle([THandle] IntPtr hdc, int left, int top, int right, int bottom);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool RoundRect([THandle] IntPtr hdc, int left, int top, int right, int bottom, int width, int height);
		/// <summary>
		/// Closes the shape back to its first point, which Polyline does not do.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool Polygon([THandle] IntPtr hdc, TPoint[] apt, int cpt);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool Polyline([THandle] IntPtr hdc, TPoint[] apt, int cpt);
		/// <summary>
		/// cpt is 3n+1: a start point, then two control points and an end point per curve, for
		/// example 4 for one curve.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool PolyBezier([THandle] IntPtr hdc, TPoint[] apt, uint cpt);
		/// <summary>
		/// Starts from the current position, so cpt is 3n, and the last point becomes the current
		/// position.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool PolyBezierTo([THandle] IntPtr hdc, TPoint[] apt, uint cpt);
		/// <summary>
		/// type says whether to fill up to a border of color or across the area that has that
		/// color.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool ExtFloodFill([THandle] IntPtr hdc, int x, int y, uint color, uint type);
		/// <summary>
		/// w and h are the border width and height.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool FrameRgn([THandle] IntPtr hdc, [THandle] IntPtr hrgn, [THandle] IntPtr hbr, int w, int h);
		/// <summary>
		/// Combines the current brush with the destination through rop.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool PatBlt([THandle] IntPtr hdc, int x, int y, int w, int h, uint rop);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool BitBlt([THandle] IntPtr hdc, int x, int y, int cx, int cy, [THandle] IntPtr hdcSrc, int x1, int y1, uint rop);
		/// <summary>
		/// Scales the source rectangle to the destination size.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool StretchBlt([THandle] IntPtr hdcDest, int xDest, int yDest, int wDest, int hDest, [THandle] IntPtr hdcSrc, int xSrc, int ySrc, int wSrc, int hSrc, uint rop);
		/// <summary>
		/// lprect zero when there is no clip or opaque rectangle; a null lpDx keeps the font's own
		/// spacing.
		/// </summary>
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool ExtTextOut([THandle] IntPtr hdc, int x, int y, int options, IntPtr lprect, string lpString, int c, int[] lpDx);
		[DllImport(gdi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool ExtTextOut([THandle] IntPtr hdc, int x, int y, int options, ref TRect lprect, string lpString, int c, int[] lpDx);

		// kernel32
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint GetCurrentThreadId();
		/// <summary>
		/// Returns the id of the calling process.
		/// </summary>
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint GetCurrentProcessId();
		/// <summary>
		/// Milliseconds since start-up; it wraps after about 49.7 days, so intervals are taken by
		/// unsigned subtraction.
		/// </summary>
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint GetTickCount();
		/// <summary>
		/// The low byte holds the major version and the next byte the minor version.
		/// </summary>
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint GetVersion();
		/// <summary>
		/// Multiplies into 64 bits, then divides and rounds: MulDiv(10, 96, 72) is 960/72 = 13.33,
		/// giving 13; it returns -1 on overflow or a zero denominator.
		/// </summary>
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int MulDiv(int nNumber, int nNumerator, int nDenominator);
		/// <summary>
		/// Returns the old mode, which callers restore afterwards.
		/// </summary>
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint SetErrorMode(uint uMode);
		/// <summary>
		/// Null gives the running executable; the module's reference count is not raised.
		/// </summary>
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr GetModuleHandle(string lpModuleName);
		/// <summary>
		/// Raises the module's reference count, so each success pairs with FreeLibrary; zero means
		/// failure.
		/// </summary>
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr LoadLibrary(string lpLibFileName);
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool FreeLibrary([THandle] IntPtr hLibModule);
		/// <summary>
		/// Export names are plain bytes, never wide.
		/// </summary>
		[DllImport(kernel32, CharSet = CharSet.Ansi, ExactSpelling = true), SuppressUnmanagedCodeSecurity]
		internal static extern IntPtr GetProcAddress([THandle] IntPtr hModule, string lpProcName);
		/// <summary>
		/// The thread calls lpStartAddress, so the caller keeps the delegate alive while it runs.
		/// </summary>
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CreateThread(IntPtr lpThreadAttributes, uint dwStackSize, TFNThreadStartRoutine lpStartAddress, IntPtr lpParameter, uint dwCreationFlags, out uint lpThreadId);
		/// <summary>
		/// The object itself lives on while other handles to it remain.
		/// </summary>
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool CloseHandle([THandle] IntPtr hObject);
		/// <summary>
		/// Signals the event, releasing threads that wait on it.
		/// </summary>
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern LongBool SetEvent([THandle] IntPtr hEvent);
		/// <summary>
		/// With bManualReset false the event resets itself after releasing one waiter.
		/// </summary>
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		[return: THandle] internal static extern IntPtr CreateEvent(IntPtr lpEventAttributes, LongBool bManualReset, LongBool bInitialState, string lpName);
		/// <summary>
		/// Returns WAIT_OBJECT_0 when signaled or WAIT_TIMEOUT when the wait ran out; INFINITE
		/// waits without limit.
		/// </summary>
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint WaitForSingleObject([THandle] IntPtr hHandle, uint dwMilliseconds);
		/// <summary>
		/// Returns WAIT_OBJECT_0 plus the index of the handle that ended the wait.
		/// </summary>
		[DllImport(kernel32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern uint WaitForMultipleObjectsEx(uint nCount, IntPtr[] lpHandles, LongBool bWaitAll, uint dwMilliseconds, LongBool bAlertable);

		// advapi32
		[DllImport(advapi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int RegOpenKeyEx([THandle] IntPtr hKey, string lpSubKey, uint ulOptions, uint samDesired, [THandle] out IntPtr phkResult);
		/// <summary>
		/// lpcbData counts bytes, not characters, on the way in and out.
		/// </summary>
		[DllImport(advapi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int RegQueryValueEx([THandle] IntPtr hKey, string lpValueName, IntPtr lpReserved, IntPtr lpType, StringBuilder lpData, ref int lpcbData);
		/// <summary>
		/// Closes a key that RegOpenKeyEx opened.
		/// </summary>
		[DllImport(advapi32, CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
		internal static extern int RegCloseKey([THandle] IntPtr hKey);
	}
}
