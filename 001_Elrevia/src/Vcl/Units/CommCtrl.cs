/*
 * Exposes comctl32 image-list functions and list-view, tab-control and button window messages as
 * static methods. Image-list calls go directly to DllImport entry points. Most control wrappers
 * send a fixed message number through Windows.SendMessage and cast the native result to int, uint
 * or LongBool. Structures travel through Messages.SendStructMessage or SendGetStructMessage, and
 * arrays through this class's own SendArrayMessage and SendGetArrayMessage, which copy them into
 * native memory and free it afterwards. Where a message has both an ANSI and a wide form, each
 * such wrapper checks Marshal.SystemDefaultCharSize on every call: a size of 1 selects the ANSI
 * number and anything else the wide one.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace Elrevia.Vcl.Units
{
	internal sealed class CommCtrl
	{
		/// <summary>
		/// Tab-control hit-test message number; TabCtrl_HitTest sends the same value as a literal.
		/// </summary>
		internal const uint TCM_HITTEST = 4877;
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "InitCommonControls")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static void InitCommonControls();
		/// <summary>
		/// Raw entry point; callers go through InitCommonControlsEx, which turns an exception from
		/// the call into a false result.
		/// </summary>
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "InitCommonControlsEx")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool _InitCommonControlsEx(ref tagINITCOMMONCONTROLSEX ICC);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_Create")]
		[SuppressUnmanagedCodeSecurity()]
		[return: THandle()]
		internal extern static nint ImageList_Create(int CX, int CY, uint Flags, int Initial, int Grow);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_Destroy")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_Destroy([THandle()] nint ImageList);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_GetImageCount")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static int ImageList_GetImageCount([THandle()] nint ImageList);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_SetImageCount")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static int ImageList_SetImageCount([THandle()] nint himl, uint uNewCount);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_Add")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static int ImageList_Add([THandle()] nint ImageList, [THandle()] nint Image, [THandle()] nint Mask);
		/// <summary>
		/// Passing -1 as Index appends the icon instead of replacing one, which is how
		/// ImageList_AddIcon is built on this import.
		/// </summary>
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_ReplaceIcon")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static int ImageList_ReplaceIcon([THandle()] nint ImageList, int Index, [THandle()] nint Icon);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_SetBkColor")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static uint ImageList_SetBkColor([THandle()] nint ImageList, uint ClrBk);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_GetBkColor")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static uint ImageList_GetBkColor([THandle()] nint ImageList);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_SetOverlayImage")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_SetOverlayImage([THandle()] nint ImageList, int Image, int Overlay);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_Draw")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_Draw([THandle()] nint ImageList, int Index, [THandle()] nint Dest, int X, int Y, uint Style);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_Replace")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_Replace([THandle()] nint ImageList, int Index, [THandle()] nint Image, [THandle()] nint Mask);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_DrawEx")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_DrawEx([THandle()] nint ImageList, int Index, [THandle()] nint Dest, int X, int Y, int DX, int DY, uint Bk, uint Fg, uint Style);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_Remove")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_Remove([THandle()] nint ImageList, int Index);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_GetIcon")]
		[SuppressUnmanagedCodeSecurity()]
		[return: THandle()]
		internal extern static nint ImageList_GetIcon([THandle()] nint ImageList, int Index, uint Flags);
		/// <summary>
		/// Loads by resource name; the overload below takes a numeric resource identifier. Both
		/// bind to the same export, and CharSet.Auto lets the marshaller pick the export form and
		/// string encoding for the platform.
		/// </summary>
		[DllImport("comctl32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "ImageList_LoadImage")]
		[SuppressUnmanagedCodeSecurity()]
		[return: THandle()]
		internal extern static nint ImageList_LoadImage([THandle()] nint Instance, string Bmp, int CX, int Grow, uint Mask, uint pType, uint Flags);
		[DllImport("comctl32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "ImageList_LoadImage")]
		[SuppressUnmanagedCodeSecurity()]
		[return: THandle()]
		internal extern static nint ImageList_LoadImage([THandle()] nint Instance, uint BmpID, int CX, int Grow, uint Mask, uint pType, uint Flags);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_Copy")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static int ImageList_Copy([THandle()] nint himlDst, int iDst, [THandle()] nint himlSrc, int Src, uint uFlags);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_BeginDrag")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_BeginDrag([THandle()] nint ImageList, int Track, int XHotSpot, int YHotSpot);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_EndDrag")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_EndDrag();
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_DragEnter")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_DragEnter([THandle()] nint LockWnd, int X, int Y);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_DragLeave")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_DragLeave([THandle()] nint LockWnd);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_DragMove")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_DragMove(int X, int Y);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_DragShowNolock")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_DragShowNolock(LongBool Show);
		/// <summary>
		/// Point is taken as a raw pointer-sized value, so the caller can pass zero; HotSpot
		/// receives the drag image's hot spot.
		/// </summary>
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_GetDragImage")]
		[SuppressUnmanagedCodeSecurity()]
		[return: THandle()]
		internal extern static nint ImageList_GetDragImage(nint Point, out TPoint HotSpot);
		/// <summary>
		/// Reads and writes image lists through a COM IStream, so the caller owns the stream and
		/// its position.
		/// </summary>
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_Read")]
		[SuppressUnmanagedCodeSecurity()]
		[return: THandle()]
		internal extern static nint ImageList_Read(System.Runtime.InteropServices.ComTypes.IStream Stream);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_Write")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_Write([THandle()] nint ImageList, System.Runtime.InteropServices.ComTypes.IStream Stream);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_GetIconSize")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_GetIconSize([THandle()] nint ImageList, out int CX, out int CY);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_SetIconSize")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_SetIconSize([THandle()] nint ImageList, int CX, int CY);
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "ImageList_GetImageInfo")]
		[SuppressUnmanagedCodeSecurity()]
		internal extern static LongBool ImageList_GetImageInfo([THandle()] nint ImageList, int Index, out _IMAGEINFO ImageInfo);
		/// <summary>
		/// Second declaration of SendMessage whose lParam is a comparison delegate, so the
		/// marshaller passes a native function pointer the list view can call back into;
		/// ListView_SortItems is its only caller here.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "SendMessage")]
		[SuppressUnmanagedCodeSecurity()]
		[return: THandle()]
		internal extern static nint SendLVSortMessage([THandle()] nint hWnd, uint Msg, [THandle()] nint wParam, PFNLVCOMPARE lParam);
		/// <summary>
		/// Forces static initialisation of the units this one depends on, in the order listed, and
		/// then runs InitSection last.
		/// </summary>
		static CommCtrl()
		{
			// This names the class whose constructor is already running; the runtime does not
			// re-enter a type initializer on the thread running it, so this call returns without
			// effect.
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Units.CommCtrl).TypeHandle);
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Delphi.Units.System).TypeHandle);
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Units.Types).TypeHandle);
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Units.Windows).TypeHandle);
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Units.Messages).TypeHandle);
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Units.ActiveX).TypeHandle);
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Units.WinUtils).TypeHandle);
			InitSection();
		}
		/// <summary>
		/// Wraps the raw import so that any exception during the call, such as a missing entry
		/// point, becomes a false result instead of propagating.
		/// </summary>
		internal static LongBool InitCommonControlsEx(ref tagINITCOMMONCONTROLSEX ICC)
		{
			LongBool Result;
			try
			{
				Result = _InitCommonControlsEx(ref ICC);
			}
			catch (Exception e)
			{
				// A thrown object that is not an Exception arrives wrapped in
				// RuntimeWrappedException; unwrapping it gives the handler the object that was
				// thrown.
				var E = (e is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((e as System.Runtime.CompilerServices.RuntimeWrappedException).WrappedException) : (e);
				// ExceptObject holds the current exception only while the handler runs and is
				// cleared again before returning, so nothing stale remains once the call has
				// failed.
				global::Elrevia.Delphi.Units.System.ExceptObject = E;
				Result = (LongBool)0;
				global::Elrevia.Delphi.Units.System.ExceptObject = null;
			}
			return Result;
		}
		/// <summary>
		/// Copies a managed array into a native buffer, sends the buffer's address as lParam and
		/// returns the raw message result; the control only reads the buffer, and nothing is copied
		/// back.
		/// </summary>
		[return: THandle()]
		internal static nint SendArrayMessage([THandle()] nint Handle, uint Msg, [THandle()] nint WParam, System.Array LParam)
		{
			nint Result;
			nint ParamBuf = WinUtils.ArrayToNativeBuf(LParam, global::System.IntPtr.Zero);
			try
			{
				Result = Windows.SendMessage(Handle, Msg, WParam, ParamBuf);
			}
			finally
			{
				// Runs even if SendMessage throws, so the native copy is released on every path;
				// it is freed with Marshal.FreeHGlobal.
				Marshal.FreeHGlobal(ParamBuf);
			}
			return Result;
		}
		/// <summary>
		/// Sends a native buffer shaped like LParam and returns a new array read back from it, so
		/// the control can fill the buffer in. LParam must be non-null because its length and
		/// element type size the buffer. The raw message result goes to MsgResult, narrowed to int.
		/// </summary>
		internal static System.Array SendGetArrayMessage([THandle()] nint Handle, uint Msg, [THandle()] nint WParam, System.Array LParam, ref int MsgResult, [global::System.Runtime.InteropServices.DefaultParameterValue(false)] bool InitFromLParam)
		{
			System.Array Result;
			// Starts at zero so the finally block can run even if allocation throws;
			// Marshal.FreeHGlobal ignores a zero pointer.
			nint ParamBuf = default;
			try
			{
				// True copies the caller's values in first, for messages that read the buffer
				// before writing it; false allocates uninitialised memory, which suits output-only
				// messages.
				if (InitFromLParam)
				{
					ParamBuf = WinUtils.ArrayToNativeBuf(LParam, global::System.IntPtr.Zero);
				}
				else
				{
					// Buffer size is element count times unmanaged element size; for example an
					// int[4] gives 4 * 4 = 16 bytes.
					ParamBuf = Marshal.AllocHGlobal(LParam.Length * Marshal.SizeOf(LParam.GetType().GetElementType()));
				}
				MsgResult = (int)((nint)(Windows.SendMessage(Handle, Msg, WParam, ParamBuf)));
				// Reads the buffer back using LParam as the shape template; this must happen
				// before the finally block frees the memory.
				Result = WinUtils.NativeBufToArray(ParamBuf, LParam);
			}
			finally
			{
				Marshal.FreeHGlobal(ParamBuf);
			}
			return Result;
		}
		/// <summary>
		/// Appends rather than replaces, because ReplaceIcon treats index -1 as a request to add.
		/// </summary>
		internal static int ImageList_AddIcon([THandle()] nint ImageList, [THandle()] nint Icon)
		{
			int Result = ImageList_ReplaceIcon(ImageList, -1, Icon);
			return Result;
		}
		/// <summary>
		/// Moves an overlay index into bits 8 and up of an item state value; for example index 2
		/// gives 2 &lt;&lt; 8 = 512. No masking is applied.
		/// </summary>
		internal static int IndexToOverlayMask(int Index)
		{
			int Result = (Index << 8);
			return Result;
		}
		internal static LongBool ListView_SetBkColor([THandle()] nint hWnd, uint clrBk)
		{
			// The colour goes in lParam with wParam zero; a non-zero result becomes a true
			// LongBool holding the raw value.
			LongBool Result = ((LongBool)((int)((nint)(Windows.SendMessage(hWnd, 4097/*CommCtrl.LVM_SETBKCOLOR*/, global::System.IntPtr.Zero, (nint)clrBk)))));
			return Result;
		}
		[return: THandle()]
		internal static nint ListView_SetImageList([THandle()] nint hWnd, [THandle()] nint himl, int iImageList)
		{
			// wParam selects which of the view's image lists to replace and lParam is the new
			// list; the result is the handle returned by the control.
			nint Result = Windows.SendMessage(hWnd, 4099/*CommCtrl.LVM_SETIMAGELIST*/, iImageList, himl);
			return Result;
		}
		internal static int ListView_GetItemCount([THandle()] nint hWnd)
		{
			int Result = (int)((nint)(Windows.SendMessage(hWnd, 4100/*CommCtrl.LVM_GETITEMCOUNT*/, global::System.IntPtr.Zero, global::System.IntPtr.Zero)));
			return Result;
		}
		/// <summary>
		/// Moves a state image index into bits 12 to 15, the bits selected by the 61440 (0xF000)
		/// mask used below; for example index 2 gives 8192.
		/// </summary>
		internal static int IndexToStateImageMask(int I)
		{
			int Result = (I << 12);
			return Result;
		}
		/// <summary>
		/// Reads an item's fields back into the caller's structure. What is read is chosen by the
		/// fields already set in pItem, so the caller must fill those in first.
		/// </summary>
		internal static LongBool ListView_GetItem([THandle()] nint hWnd, ref tagLVITEM pItem)
		{
			LongBool Result;
			if (Marshal.SystemDefaultCharSize == 1)
			{
				{
					// SendGetStructMessage takes the structure as a ref object, so the struct is
					// boxed, and the unboxed result then replaces the caller's copy.
					var Item1__1 = (object/*tagLVITEM*/)(pItem);
					Result = ((LongBool)((int)((nint)(Messages.SendGetStructMessage(hWnd, (uint)4101/*CommCtrl.LVM_GETITEMA*/, global::System.IntPtr.Zero, ref Item1__1, true)))));
					pItem = (tagLVITEM)Item1__1;
				}
			}
			else
			{
				{
					var Item1__2 = (object/*tagLVITEM*/)(pItem);
					Result = ((LongBool)((int)((nint)(Messages.SendGetStructMessage(hWnd, (uint)4171/*CommCtrl.LVM_GETITEMW*/, global::System.IntPtr.Zero, ref Item1__2, true)))));
					pItem = (tagLVITEM)Item1__2;
				}
			}
			return Result;
		}
		/// <summary>
		/// The structure is passed by value and marked In; nothing the control writes is copied
		/// back to the caller.
		/// </summary>
		internal static LongBool ListView_SetItem([THandle()] nint hWnd, [In()] tagLVITEM pItem)
		{
			LongBool Result;
			if (Marshal.SystemDefaultCharSize == 1)
			{
				Result = ((LongBool)((int)((nint)(Messages.SendStructMessage(hWnd, (uint)4102/*CommCtrl.LVM_SETITEMA*/, global::System.IntPtr.Zero, (object/*tagLVITEM*/)(pItem))))));
			}
			else
			{
				Result = ((LongBool)((int)((nint)(Messages.SendStructMessage(hWnd, (uint)4172/*CommCtrl.LVM_SETITEMW*/, global::System.IntPtr.Zero, (object/*tagLVITEM*/)(pItem))))));
			}
			return Result;
		}
		internal static int ListView_InsertItem([THandle()] nint hWnd, [In()] tagLVITEM pItem)
		{
			int Result;
			if (Marshal.SystemDefaultCharSize == 1)
			{
				// Returns the index the control assigned to the new item, which can differ from
				// the requested iItem.
				Result = (int)((nint)(Messages.SendStructMessage(hWnd, (uint)4103/*CommCtrl.LVM_INSERTITEMA*/, global::System.IntPtr.Zero, (object/*tagLVITEM*/)(pItem))));
			}
			else
			{
				Result = (int)((nint)(Messages.SendStructMessage(hWnd, (uint)4173/*CommCtrl.LVM_INSERTITEMW*/, global::System.IntPtr.Zero, (object/*tagLVITEM*/)(pItem))));
			}
			return Result;
		}
		internal static LongBool ListView_DeleteItem([THandle()] nint hWnd, int i)
		{
			LongBool Result = ((LongBool)((int)((nint)(Windows.SendMessage(hWnd, 4104/*CommCtrl.LVM_DELETEITEM*/, i, global::System.IntPtr.Zero)))));
			return Result;
		}
		internal static LongBool ListView_DeleteAllItems([THandle()] nint hWnd)
		{
			LongBool Result = ((LongBool)((int)((nint)(Windows.SendMessage(hWnd, 4105/*CommCtrl.LVM_DELETEALLITEMS*/, global::System.IntPtr.Zero, global::System.IntPtr.Zero)))));
			return Result;
		}
		internal static int ListView_GetNextItem([THandle()] nint hWnd, int iStart, uint Flags)
		{
			// Flags are cut to their low 16 bits by the ushort cast; for example 0x10002 is sent
			// as 2.
			int Result = (int)((nint)(Windows.SendMessage(hWnd, 4108/*CommCtrl.LVM_GETNEXTITEM*/, iStart, (nint)((ushort)Flags))));
			return Result;
		}
		internal static int ListView_FindItem([THandle()] nint hWnd, int iStart, [In()] tagLVFINDINFO plvfi)
		{
			int Result;
			if (Marshal.SystemDefaultCharSize == 1)
			{
				Result = (int)((nint)(Messages.SendStructMessage(hWnd, (uint)4109/*CommCtrl.LVM_FINDITEMA*/, iStart, (object/*tagLVFINDINFO*/)(plvfi))));
			}
			else
			{
				Result = (int)((nint)(Messages.SendStructMessage(hWnd, (uint)4179/*CommCtrl.LVM_FINDITEMW*/, iStart, (object/*tagLVFINDINFO*/)(plvfi))));
			}
			return Result;
		}
		/// <summary>
		/// Reads one item's bounding rectangle; Code selects which portion of the item is measured.
		/// </summary>
		internal static LongBool ListView_GetItemRect([THandle()] nint hWnd, int i, ref TRect prc, int Code)
		{
			LongBool Result;
			// The message reads the requested portion from the rectangle's Left member, so Code
			// must be stored there before sending; the control then overwrites the whole
			// rectangle.
			prc.Left = Code;
			{
				var Item1__1 = (object/*TRect*/)(prc);
				Result = ((LongBool)((int)((nint)(Messages.SendGetStructMessage(hWnd, (uint)4110/*CommCtrl.LVM_GETITEMRECT*/, i, ref Item1__1, true)))));
				prc = (TRect)Item1__1;
			}
			return Result;
		}
		/// <summary>
		/// Same boxed round trip as ListView_GetItemRect, but the control only writes the point, so
		/// its incoming value does not matter.
		/// </summary>
		internal static LongBool ListView_GetItemPosition([THandle()] nint hwndLV, int i, ref TPoint ppt)
		{
			LongBool Result;
			{
				var Item1__1 = (object/*TPoint*/)(ppt);
				Result = ((LongBool)((int)((nint)(Messages.SendGetStructMessage(hwndLV, (uint)4112/*CommCtrl.LVM_GETITEMPOSITION*/, i, ref Item1__1, false)))));
				ppt = (TPoint)Item1__1;
			}
			return Result;
		}
		internal static int ListView_GetStringWidth([THandle()] nint hwndLV, string psz)
		{
			int Result;
			if (Marshal.SystemDefaultCharSize == 1)
			{
				Result = (int)((nint)(Messages.SendTextMessage(hwndLV, 4113/*CommCtrl.LVM_GETSTRINGWIDTHA*/, global::System.IntPtr.Zero, psz)));
			}
			else
			{
				Result = (int)((nint)(Messages.SendTextMessage(hwndLV, 4183/*CommCtrl.LVM_GETSTRINGWIDTHW*/, global::System.IntPtr.Zero, psz)));
			}
			return Result;
		}
		internal static int ListView_HitTest([THandle()] nint hwndLV, ref tagLVHITTESTINFO pinfo)
		{
			// The control writes the flags and the item back into the caller's structure.
			var Item1__1 = (object/*tagLVHITTESTINFO*/)(pinfo);
			int Result = (int)((nint)(Messages.SendGetStructMessage(hwndLV, 4114/*CommCtrl.LVM_HITTEST*/, global::System.IntPtr.Zero, ref Item1__1, true)));
			pinfo = (tagLVHITTESTINFO)Item1__1;
			return Result;
		}
		internal static LongBool ListView_EnsureVisible([THandle()] nint hwndLV, int i, LongBool fPartialOK)
		{
			// The result is normalised: any non-zero reply becomes 1 and is negated to -1, the
			// all-bits-set LongBool. fPartialOK goes through a ushort cast, so a true value of -1
			// is sent as 65535, which is still non-zero.
			LongBool Result = (LongBool)(-((nint)(Windows.SendMessage(hwndLV, 4115/*CommCtrl.LVM_ENSUREVISIBLE*/, i, (nint)((ushort)(int)fPartialOK))) != 0 ? 1 : 0/*LongBool*/));
			return Result;
		}
		internal static LongBool ListView_Scroll([THandle()] nint hwndLV, int DX, int DY)
		{
			// DX and DY are sent as wParam and lParam in pixels.
			LongBool Result = ((LongBool)((int)((nint)(Windows.SendMessage(hwndLV, 4116/*CommCtrl.LVM_SCROLL*/, DX, DY)))));
			return Result;
		}
		internal static LongBool ListView_RedrawItems([THandle()] nint hwndLV, int iFirst, int iLast)
		{
			// iFirst and iLast travel as wParam and lParam; the returned value becomes the
			// LongBool result.
			LongBool Result = ((LongBool)((int)((nint)(Windows.SendMessage(hwndLV, 4117/*CommCtrl.LVM_REDRAWITEMS*/, iFirst, iLast)))));
			return Result;
		}
		internal static LongBool ListView_Arrange([THandle()] nint hwndLV, uint Code)
		{
			LongBool Result = ((LongBool)((int)((nint)(Windows.SendMessage(hwndLV, 4118/*CommCtrl.LVM_ARRANGE*/, (nint)Code, global::System.IntPtr.Zero)))));
			return Result;
		}
		[return: THandle()]
		internal static nint ListView_EditLabel([THandle()] nint hwndLV, int i)
		{
			nint Result;
			if (Marshal.SystemDefaultCharSize == 1)
			{
				// Returns the handle of the edit control the list view creates for the label.
				Result = Windows.SendMessage(hwndLV, 4119/*CommCtrl.LVM_EDITLABELA*/, i, global::System.IntPtr.Zero);
			}
			else
			{
				Result = Windows.SendMessage(hwndLV, 4214/*CommCtrl.LVM_EDITLABELW*/, i, global::System.IntPtr.Zero);
			}
			return Result;
		}
		[return: THandle()]
		internal static nint ListView_GetEditControl([THandle()] nint hwndLV)
		{
			nint Result = Windows.SendMessage(hwndLV, 4120/*CommCtrl.LVM_GETEDITCONTROL*/, global::System.IntPtr.Zero, global::System.IntPtr.Zero);
			return Result;
		}
		internal static LongBool ListView_SetColumn([THandle()] nint hwnd, int iCol, [In()] tagLVCOLUMN pcol)
		{
			LongBool Result;
			if (Marshal.SystemDefaultCharSize == 1)
			{
				// iCol goes in wParam and the column structure by value in lParam; nothing is read
				// back.
				Result = ((LongBool)((int)((nint)(Messages.SendStructMessage(hwnd, (uint)4122/*CommCtrl.LVM_SETCOLUMNA*/, iCol, (object/*tagLVCOLUMN*/)(pcol))))));
			}
			else
			{
				Result = ((LongBool)((int)((nint)(Messages.SendStructMessage(hwnd, (uint)4192/*CommCtrl.LVM_SETCOLUMNW*/, iCol, (object/*tagLVCOLUMN*/)(pcol))))));
			}
			return Result;
		}
		internal static int ListView_InsertColumn([THandle()] nint hwnd, int iCol, [In()] tagLVCOLUMN pcol)
		{
			int Result;
			if (Marshal.SystemDefaultCharSize == 1)
			{
				// Returns the index of the inserted column as reported by the control.
				Result = (int)((nint)(Messages.SendStructMessage(hwnd, (uint)4123/*CommCtrl.LVM_INSERTCOLUMNA*/, iCol, (object/*tagLVCOLUMN*/)(pcol))));
			}
			else
			{
				Result = (int)((nint)(Messages.SendStructMessage(hwnd, (uint)4193/*CommCtrl.LVM_INSERTCOLUMNW*/, iCol, (object/*tagLVCOLUMN*/)(pcol))));
			}
			return Result;
		}
		internal static LongBool ListView_DeleteColumn([THandle()] nint hwnd, int iCol)
		{
			LongBool Result = ((LongBool)((int)((nint)(Windows.SendMessage(hwnd, 4124/*CommCtrl.LVM_DELETECOLUMN*/, iCol, global::System.IntPtr.Zero)))));
			return Result;
		}
		internal static int ListView_GetColumnWidth([THandle()] nint hwnd, int iCol)
		{
			int Result = (int)((nint)(Windows.SendMessage(hwnd, 4125/*CommCtrl.LVM_GETCOLUMNWIDTH*/, iCol, global::System.IntPtr.Zero)));
			return Result;
		}
		internal static LongBool ListView_SetColumnWidth([THandle()] nint hwnd, int iCol, int cx)
		{
			// Only the low 16 bits of cx are sent because of the ushort cast, so -1 arrives as
			// 65535 and -2 as 65534.
			LongBool Result = ((LongBool)((int)((nint)(Windows.SendMessage(hwnd, 4126/*CommCtrl.LVM_SETCOLUMNWIDTH*/, iCol, (nint)((ushort)cx))))));
			return Result;
		}
		/// <summary>
		/// Returns an image-list handle for the item's drag image and writes its upper-left corner
		/// into lpptUpLeft.
		/// </summary>
		[return: THandle()]
		internal static nint ListView_CreateDragImage([THandle()] nint hwnd, int i, ref TPoint lpptUpLeft)
		{
			nint Result = default;
			{
				var Item1__1 = (object/*TPoint*/)(lpptUpLeft);
				Result = ((nint)(Messages.SendGetStructMessage(hwnd, (uint)4129/*CommCtrl.LVM_CREATEDRAGIMAGE*/, i, ref Item1__1, false)));
				lpptUpLeft = (TPoint)Item1__1;
			}
			return Result;
		}
		internal static LongBool ListView_GetViewRect([THandle()] nint hwnd, ref TRect prc)
		{
			LongBool Result;
			{
				var Item1__1 = (object/*TRect*/)(prc);
				// Output-only rectangle read back into prc; the false flag marks the same use as
				// the other read-only point and rectangle queries here.
				Result = ((LongBool)((int)((nint)(Messages.SendGetStructMessage(hwnd, (uint)4130/*CommCtrl.LVM_GETVIEWRECT*/, global::System.IntPtr.Zero, ref Item1__1, false)))));
				prc = (TRect)Item1__1;
			}
			return Result;
		}
		internal static LongBool ListView_SetTextColor([THandle()] nint hwnd, uint clrText)
		{
			LongBool Result = ((LongBool)((int)((nint)(Windows.SendMessage(hwnd, 4132/*CommCtrl.LVM_SETTEXTCOLOR*/, global::System.IntPtr.Zero, (nint)clrText)))));
			return Result;
		}
		internal static LongBool ListView_SetTextBkColor([THandle()] nint hwnd, uint clrTextBk)
		{
			LongBool Result = ((LongBool)((int)((nint)(Windows.SendMessage(hwnd, 4134/*CommCtrl.LVM_SETTEXTBKCOLOR*/, global::System.IntPtr.Zero, (nint)clrTextBk)))));
			return Result;
		}
		internal static int ListView_GetTopIndex([THandle()] nint hwndLV)
		{
			int Result = (int)((nint)(Windows.SendMessage(hwndLV, 4135/*CommCtrl.LVM_GETTOPINDEX*/, global::System.IntPtr.Zero, global::System.IntPtr.Zero)));
			return Result;
		}
		internal static int ListView_GetCountPerPage([THandle()] nint hwndLV)
		{
			int Result = (int)((nint)(Windows.SendMessage(hwndLV, 4136/*CommCtrl.LVM_GETCOUNTPERPAGE*/, global::System.IntPtr.Zero, global::System.IntPtr.Zero)));
			return Result;
		}
		internal static LongBool ListView_GetOrigin([THandle()] nint hwndLV, ref TPoint ppt)
		{
			LongBool Result;
			{
				var Item1__1 = (object/*TPoint*/)(ppt);
				Result = ((LongBool)((int)((nint)(Messages.SendGetStructMessage(hwndLV, (uint)4137/*CommCtrl.LVM_GETORIGIN*/, global::System.IntPtr.Zero, ref Item1__1, false)))));
				ppt = (TPoint)Item1__1;
			}
			return Result;
		}
		internal static LongBool ListView_Update([THandle()] nint hwndLV, int i)
		{
			// Normalised like ListView_EnsureVisible: a non-zero reply becomes -1, zero stays
			// zero.
			LongBool Result = (LongBool)(-((nint)(Windows.SendMessage(hwndLV, 4138/*CommCtrl.LVM_UPDATE*/, i, global::System.IntPtr.Zero)) != 0 ? 1 : 0/*LongBool*/));
			return Result;
		}
		/// <summary>
		/// Fills only stateMask and state; the control changes just the state bits named in mask,
		/// and an index of -1 applies the change to every item.
		/// </summary>
		internal static LongBool ListView_SetItemState([THandle()] nint hwndLV, int i, uint data, uint mask)
		{
			LongBool Result;
			var item = new tagLVITEM();
			{
				item.stateMask = mask;
				item.state = data;
			}
			Result = ((LongBool)((int)((nint)(Messages.SendStructMessage(hwndLV, (uint)4139/*CommCtrl.LVM_SETITEMSTATE*/, i, (object/*tagLVITEM*/)(item))))));
			return Result;
		}
		internal static int ListView_GetItemState([THandle()] nint hwndLV, int i, int mask)
		{
			int Result = (int)((nint)(Windows.SendMessage(hwndLV, 4140/*CommCtrl.LVM_GETITEMSTATE*/, i, mask)));
			return Result;
		}
		internal static uint ListView_GetCheckState([THandle()] nint hwndLV, int i)
		{
			// Masks the state-image bits (61440 = 0xF000), shifts them down by 12 and subtracts 1.
			// State image 1 gives 0 and image 2 gives 1. An item with no state image gives 0 - 1 =
			// -1, which becomes 4294967295 after the uint cast.
			uint Result = (uint)((((nint)(Windows.SendMessage(hwndLV, 4140/*CommCtrl.LVM_GETITEMSTATE*/, i, (nint)((ushort)61440/*CommCtrl.LVIS_STATEIMAGEMASK*/)))) >> 12) - 1);
			return Result;
		}
		internal static void ListView_SetCheckState([THandle()] nint hwndLV, int i, bool Checked)
		{
			// Fixed to true, so the state depends only on Checked.
			bool image = true;
			var item = new tagLVITEM();
			{
				item.stateMask = (uint)61440/*CommCtrl.LVIS_STATEIMAGEMASK*/;
				// Checked gives (1 + 1) << 12 = 8192, unchecked gives (0 + 1) << 12 = 4096, the
				// state-image values that ListView_GetCheckState maps back to 1 and 0.
				item.state = (((uint)((Checked && image) ? 1 : 0/*Boolean*/)) + 1) << 12;
			}
			Messages.SendStructMessage(hwndLV, (uint)4139/*CommCtrl.LVM_SETITEMSTATE*/, i, (object/*tagLVITEM*/)(item));
		}
		/// <summary>
		/// Only iSubItem and pszText are filled in. pszText is a native string pointer owned by the
		/// caller, so it must stay valid until the send returns.
		/// </summary>
		internal static LongBool _ListView_SetItemText([THandle()] nint hwndLV, int i, int iSubItem, nint pszText)
		{
			LongBool Result;
			var nm = new tagLVITEM();
			{
				nm.iSubItem = iSubItem;
				nm.pszText = pszText;
			}
			if (Marshal.SystemDefaultCharSize == 1)
			{
				Result = ((LongBool)((int)((nint)(Messages.SendStructMessage(hwndLV, (uint)4142/*CommCtrl.LVM_SETITEMTEXTA*/, i, (object/*tagLVITEM*/)(nm))))));
			}
			else
			{
				Result = ((LongBool)((int)((nint)(Messages.SendStructMessage(hwndLV, (uint)4212/*CommCtrl.LVM_SETITEMTEXTW*/, i, (object/*tagLVITEM*/)(nm))))));
			}
			return Result;
		}
		/// <summary>
		/// Forwards unchanged to _ListView_SetItemText.
		/// </summary>
		internal static LongBool ListView_SetItemText([THandle()] nint hwndLV, int i, int iSubItem, nint pszText)
		{
			LongBool Result = _ListView_SetItemText(hwndLV, i, iSubItem, pszText);
			return Result;
		}
		internal static void ListView_SetItemCount([THandle()] nint hwndLV, int cItems)
		{
			// Sends the count with a zero lParam; ListView_SetItemCountEx below sends the same
			// message with dwFlags in lParam.
			Windows.SendMessage(hwndLV, 4143/*CommCtrl.LVM_SETITEMCOUNT*/, cItems, global::System.IntPtr.Zero);
		}
		internal static void ListView_SetItemCountEx([THandle()] nint hwndLV, int cItems, uint dwFlags)
		{
			Windows.SendMessage(hwndLV, 4143/*CommCtrl.LVM_SETITEMCOUNT*/, cItems, (nint)dwFlags);
		}
		/// <summary>
		/// lPrm goes in wParam and the comparison delegate in lParam, the order LVM_SORTITEMS
		/// expects; SendLVSortMessage turns the delegate into a callable pointer.
		/// </summary>
		internal static LongBool ListView_SortItems([THandle()] nint hwndLV, PFNLVCOMPARE pfnCompare, int lPrm)
		{
			LongBool Result = ((LongBool)((int)((nint)(SendLVSortMessage(hwndLV, 4144/*CommCtrl.LVM_SORTITEMS*/, lPrm, pfnCompare)))));
			return Result;
		}
		internal static void ListView_SetItemPosition32([THandle()] nint hwndLV, int i, int x, int y)
		{
			var ptNewPos = new TPoint();
			{
				ptNewPos.X = x;
				ptNewPos.Y = y;
			}
			// The new position is sent by value; nothing is read back.
			Messages.SendStructMessage(hwndLV, (uint)4145/*CommCtrl.LVM_SETITEMPOSITION32*/, i, (object/*TPoint*/)(ptNewPos));
		}
		internal static uint ListView_GetSelectedCount([THandle()] nint hwndLV)
		{
			uint Result = (uint)((nint)(Windows.SendMessage(hwndLV, 4146/*CommCtrl.LVM_GETSELECTEDCOUNT*/, global::System.IntPtr.Zero, global::System.IntPtr.Zero)));
			return Result;
		}
		/// <summary>
		/// Fetches the list view's incremental search text into lpsz through a 1024-character
		/// buffer; the final false flag is passed through to SendGetTextMessage.
		/// </summary>
		internal static LongBool ListView_GetISearchString([THandle()] nint hwndLV, ref string lpsz)
		{
			LongBool Result;
			if (Marshal.SystemDefaultCharSize == 1)
			{
				Result = ((LongBool)((int)((nint)(Messages.SendGetTextMessage(hwndLV, 4148/*CommCtrl.LVM_GETISEARCHSTRINGA*/, global::System.IntPtr.Zero, ref lpsz, 1024, false)))));
			}
			else
			{
				Result = ((LongBool)((int)((nint)(Messages.SendGetTextMessage(hwndLV, 4213/*CommCtrl.LVM_GETISEARCHSTRINGW*/, global::System.IntPtr.Zero, ref lpsz, 1024, false)))));
			}
			return Result;
		}
		internal static LongBool ListView_SetExtendedListViewStyle([THandle()] nint hwndLV, uint dw)
		{
			LongBool Result = ((LongBool)((int)((nint)(Windows.SendMessage(hwndLV, 4150/*CommCtrl.LVM_SETEXTENDEDLISTVIEWSTYLE*/, global::System.IntPtr.Zero, (nint)dw)))));
			return Result;
		}
		/// <summary>
		/// iCount goes in wParam and the column order array is copied into native memory for the
		/// control to read.
		/// </summary>
		internal static LongBool ListView_SetColumnOrderArray([THandle()] nint hwndLV, int iCount, int[] pi)
		{
			LongBool Result = ((LongBool)((int)((nint)(SendArrayMessage(hwndLV, 4154/*CommCtrl.LVM_SETCOLUMNORDERARRAY*/, iCount, pi)))));
			return Result;
		}
		internal static LongBool ListView_GetColumnOrderArray([THandle()] nint hwndLV, int iCount, ref int[] pi)
		{
			LongBool Result;
			int MsgResult = 0;
			// The buffer is sized from pi's length, not from iCount, so pi must already hold at
			// least iCount elements. The false flag skips copying pi's old contents in, and the
			// array read back replaces pi.
			pi = SendGetArrayMessage(hwndLV, 4155/*CommCtrl.LVM_GETCOLUMNORDERARRAY*/, iCount, pi, ref MsgResult, false/*Boolean*/) as int[];
			// Success is judged only by the message result, normalised to -1 for any non-zero
			// reply.
			Result = (LongBool)(-(MsgResult != 0 ? 1 : 0/*LongBool*/));
			return Result;
		}
		internal static LongBool ListView_SetWorkAreas([THandle()] nint hwndLV, int nWorkAreas, TRect[] prc)
		{
			// Sends nWorkAreas rectangles, copied from prc into native memory, for the control to
			// read.
			LongBool Result = ((LongBool)((int)((nint)(SendArrayMessage(hwndLV, 4161/*CommCtrl.LVM_SETWORKAREAS*/, nWorkAreas, prc)))));
			return Result;
		}
		internal static uint ListView_SetHoverTime([THandle()] nint hwndLV, uint dwHoverTimeMs)
		{
			// The hover time in milliseconds goes in lParam; the control's reply is returned as
			// uint.
			uint Result = (uint)((nint)(Windows.SendMessage(hwndLV, 4167/*CommCtrl.LVM_SETHOVERTIME*/, global::System.IntPtr.Zero, (nint)dwHoverTimeMs)));
			return Result;
		}
		internal static int ListView_GetHoverTime([THandle()] nint hwndLV)
		{
			int Result = (int)((nint)(Windows.SendMessage(hwndLV, 4168/*CommCtrl.LVM_GETHOVERTIME*/, global::System.IntPtr.Zero, global::System.IntPtr.Zero)));
			return Result;
		}
		internal static int ListView_InsertGroup([THandle()] nint hwnd, int index, [In()] tagLVGROUP pgrp)
		{
			// index goes in wParam; the group structure is sent by value and the control's reply
			// is returned as the group index.
			int Result = (int)((nint)(Messages.SendStructMessage(hwnd, (uint)4241/*CommCtrl.LVM_INSERTGROUP*/, index, (object/*tagLVGROUP*/)(pgrp))));
			return Result;
		}
		internal static int TabCtrl_HitTest([THandle()] nint hwndTC, ref tagTCHITTESTINFO pinfo)
		{
			// The control writes the flags back into the structure.
			var Item1__1 = (object/*tagTCHITTESTINFO*/)(pinfo);
			int Result = (int)((nint)(Messages.SendGetStructMessage(hwndTC, (uint)4877/*CommCtrl.TCM_HITTEST*/, global::System.IntPtr.Zero, ref Item1__1, true)));
			pinfo = (tagTCHITTESTINFO)Item1__1;
			return Result;
		}
		internal static int TabCtrl_GetRowCount([THandle()] nint hwnd)
		{
			// No parameters; the result is the row count the control reports.
			int Result = (int)((nint)(Windows.SendMessage(hwnd, 4908/*CommCtrl.TCM_GETROWCOUNT*/, global::System.IntPtr.Zero, global::System.IntPtr.Zero)));
			return Result;
		}
		internal static LongBool TabCtrl_GetItemRect([THandle()] nint hwnd, int i, ref TRect prc)
		{
			LongBool Result;
			{
				var Item1__1 = (object/*TRect*/)(prc);
				// i selects the tab; the rectangle is read back into prc through the boxed round
				// trip.
				Result = ((LongBool)((int)((nint)(Messages.SendGetStructMessage(hwnd, (uint)4874/*CommCtrl.TCM_GETITEMRECT*/, i, ref Item1__1, true)))));
				prc = (TRect)Item1__1;
			}
			return Result;
		}
		internal static LongBool Button_SetImageList([THandle()] nint hwnd, [In()] BUTTON_IMAGELIST pbuttonImagelist)
		{
			// The image-list description is sent by value with wParam zero; nothing is read back.
			LongBool Result = ((LongBool)((int)((nint)(Messages.SendStructMessage(hwnd, (uint)5634/*CommCtrl.BCM_SETIMAGELIST*/, global::System.IntPtr.Zero, (object/*BUTTON_IMAGELIST*/)(pbuttonImagelist))))));
			return Result;
		}
		internal static LongBool Button_SetNote([THandle()] nint hwnd, string psz)
		{
			// Sends one message number whatever the character size, unlike the list-view text
			// wrappers that choose between ANSI and wide forms.
			LongBool Result = ((LongBool)((int)((nint)(Messages.SendTextMessage(hwnd, 5641/*CommCtrl.BCM_SETNOTE*/, global::System.IntPtr.Zero, psz)))));
			return Result;
		}
		/// <summary>
		/// Empty; the static constructor calls it after all dependency initialisation has run.
		/// </summary>
		internal static void InitSection()
		{
		}
	}
}
