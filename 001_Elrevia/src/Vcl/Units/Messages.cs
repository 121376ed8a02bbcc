/*
 * Helpers that send Windows messages whose parameters have to live in unmanaged memory, such as
 * strings, structures and integers the receiver writes back. Each helper copies managed data into
 * a native block, passes its address through SendMessage, reads back any output, and then frees
 * the block in a finally clause. Because SendMessage waits for the receiver, the memory stays
 * valid for the whole call. UnwrapMessage gives back the plain TMessage behind either a cracker
 * object or a raw message.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
namespace Elrevia.Vcl.Units
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1039:ListsAreStronglyTyped", Justification = "Delphi code conversion")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", Justification = "Delphi code conversion")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validatearguments" +
	    "ofpubliclyvisiblemethods")]
	public sealed class Messages
	{
		private static class TypeReferences
		{
			private static TMessageBase TMessageBase;
			private static TMessage TMessage;
			private static TMessageCracker TMessageCracker;
			private static TWMNoParams TWMNoParams;
			private static TWMKey TWMKey;
			private static TWMPosition TWMPosition;
			private static TWMMouse TWMMouse;
			private static TWMMouseWheel TWMMouseWheel;
			private static TWMWindowPosMsg TWMWindowPosMsg;
			private static TWMScroll TWMScroll;
			private static TWMActivate TWMActivate;
			private static TWMActivateApp TWMActivateApp;
			private static TWMNoParams TWMCancelMode;
			private static TWMKey TWMChar;
			private static TWMCharToItem TWMCharToItem;
			private static TWMNoParams TWMChildActivate;
			private static TWMNoParams TWMClear;
			private static TWMNoParams TWMClose;
			private static TWMCommand TWMCommand;
			private static TWMCompareItem TWMCompareItem;
			private static TWMNoParams TWMCopy;
			private static TWMCreate TWMCreate;
			private static TWMCtlColor TWMCtlColor;
			private static TWMCtlColor TWMCtlColorBtn;
			private static TWMCtlColor TWMCtlColorDlg;
			private static TWMCtlColor TWMCtlColorEdit;
			private static TWMCtlColor TWMCtlColorListbox;
			private static TWMCtlColor TWMCtlColorMsgbox;
			private static TWMCtlColor TWMCtlColorScrollbar;
			private static TWMCtlColor TWMCtlColorStatic;
			private static TWMNoParams TWMCut;
			private static TWMKey TWMDeadChar;
			private static TWMDeleteItem TWMDeleteItem;
			private static TWMNoParams TWMDestroy;
			private static TWMNoParams TWMDestroyClipboard;
			private static TWMNoParams TWMDrawClipboard;
			private static TWMDrawItem TWMDrawItem;
			private static TWMEnable TWMEnable;
			private static TWMEndSession TWMEndSession;
			private static TWMEraseBkgnd TWMEraseBkgnd;
			private static TWMNoParams TWMFontChange;
			private static TWMNoParams TWMGetDlgCode;
			private static TWMNoParams TWMGetFont;
			private static TWMNoParams TWMGetHotKey;
			private static TWMGetMinMaxInfo TWMGetMinMaxInfo;
			private static TWMGetText TWMGetText;
			private static TWMNoParams TWMGetTextLength;
			private static TWMScroll TWMHScroll;
			private static TWMEraseBkgnd TWMIconEraseBkgnd;
			private static TWMInitMenu TWMInitMenu;
			private static TWMInitMenuPopup TWMInitMenuPopup;
			private static TWMKey TWMKeyDown;
			private static TWMKey TWMKeyUp;
			private static TWMKillFocus TWMKillFocus;
			private static TWMMouse TWMLButtonDblClk;
			private static TWMMouse TWMLButtonDown;
			private static TWMMouse TWMLButtonUp;
			private static TWMMouse TWMMButtonDblClk;
			private static TWMMouse TWMMButtonDown;
			private static TWMMouse TWMMButtonUp;
			private static TWMMDIActivate TWMMDIActivate;
			private static TWMNoParams TWMMDIGetActive;
			private static TWMNoParams TWMMDIIconArrange;
			private static TWMNoParams TWMMDIRefreshMenu;
			private static TWMMeasureItem TWMMeasureItem;
			private static TWMMenuChar TWMMenuChar;
			private static TWMMenuSelect TWMMenuSelect;
			private static TWMMouseActivate TWMMouseActivate;
			private static TWMMouse TWMMouseMove;
			private static TWMPosition TWMMove;
			private static TWMNCCalcSize TWMNCCalcSize;
			private static TWMNCCreate TWMNCCreate;
			private static TWMNoParams TWMNCDestroy;
			private static TWMPosition TWMNCHitTest;
			private static TWMNCHitMessage TWMNCHitMessage;
			private static TWMNCHitMessage TWMNCLButtonDblClk;
			private static TWMNCHitMessage TWMNCLButtonDown;
			private static TWMNCHitMessage TWMNCLButtonUp;
			private static TWMNCHitMessage TWMNCMButtonDblClk;
			private static TWMNCHitMessage TWMNCMButtonDown;
			private static TWMNCHitMessage TWMNCMButtonUp;
			private static TWMNCHitMessage TWMNCMouseMove;
			private static TWMNCPaint TWMNCPaint;
			private static TWMNCHitMessage TWMNCRButtonDblClk;
			private static TWMNCHitMessage TWMNCRButtonDown;
			private static TWMNCHitMessage TWMNCRButtonUp;
			private static TWMNextDlgCtl TWMNextDlgCtl;
			private static TWMNotify TWMNotify;
			private static TWMNotifyFormat TWMNotifyFormat;
			private static TWMPaint TWMPaint;
			private static TWMNoParams TWMPaintIcon;
			private static TWMParentNotify TWMParentNotify;
			private static TWMNoParams TWMPaste;
			private static TWMNoParams TWMQueryDragIcon;
			private static TWMQueryEndSession TWMQueryEndSession;
			private static TWMNoParams TWMQueryNewPalette;
			private static TWMNoParams TWMQueryOpen;
			private static TWMNoParams TWMQueueSync;
			private static TWMMouse TWMRButtonDblClk;
			private static TWMMouse TWMRButtonDown;
			private static TWMMouse TWMRButtonUp;
			private static TWMNoParams TWMRenderAllFormats;
			private static TWMSetCursor TWMSetCursor;
			private static TWMSetFocus TWMSetFocus;
			private static TWMSetText TWMSetText;
			private static TWMShowWindow TWMShowWindow;
			private static TWMSize TWMSize;
			private static TWMKey TWMSysChar;
			private static TWMNoParams TWMSysColorChange;
			private static TWMSysCommand TWMSysCommand;
			private static TWMKey TWMSysKeyDown;
			private static TWMKey TWMSysKeyUp;
			private static TWMNoParams TWMTimeChange;
			private static TWMNoParams TWMQueryUIState;
			private static TWMNoParams TWMUndo;
			private static TWMCharToItem TWMVKeyToItem;
			private static TWMScroll TWMVScroll;
			private static TWMWindowPosMsg TWMWindowPosChanged;
			private static TWMWindowPosMsg TWMWindowPosChanging;
			private static TWMWinIniChange TWMWinIniChange;
			private static TWMSettingChange TWMSettingChange;
			private static TWMHelp TWMHelp;
			private static TWMContextMenu TWMContextMenu;
			private static TWMPrint TWMPrint;
			private static TWMPrint TWMPrintClient;
		}
		public const int WM_SETTEXT = 12;
		public const int WM_ERASEBKGND = 20;
		public const int WM_LBUTTONDOWN = 513;
		public const int WM_LBUTTONDBLCLK = 515;
		/// <summary>
		/// Both parameters are passed by ref, so the receiver gets the addresses of two
		/// pointer-sized slots rather than their values, and can write results into them.
		/// </summary>
		[DllImportAttribute("user32.dll", CharSet=CharSet.Auto, EntryPoint="SendMessage"), System.Security.SuppressUnmanagedCodeSecurity]
		[return: THandle]
		internal static extern IntPtr _SendGetIntMessage([THandle] IntPtr Handle, uint Msg, [THandle] ref IntPtr WParam, [THandle] ref IntPtr LParam);
		#region Methods
		/// <summary>
		/// A cracker yields its OriginalMessage. Any other object goes through an 'as' cast, so
		/// null or a non-TMessage argument returns null rather than throwing.
		/// </summary>
		public static TMessage UnwrapMessage(object Message)
		{
			TMessage Result;

			if (Message is TMessageCracker)
				Result = (Message as TMessageCracker).OriginalMessage;
			else
				Result = Message as TMessage;
			return Result;
		}

		[return: THandle]
		public static IntPtr SendTextMessage([THandle] IntPtr hWnd, uint Msg, [THandle] nint wParam, string lParam)
		{
			IntPtr Result;
	
			// StringToHGlobalAuto makes a null-terminated copy in the platform's default character
			// set. The receiver sees that copy, never the managed string.
			IntPtr H = Marshal.StringToHGlobalAuto(lParam);
			try {
				Result = Windows.SendMessage(hWnd, Msg, wParam, H);
			}
			finally {
				// Freed only after SendMessage has returned, so the receiver never reads released
				// memory.
				Marshal.FreeHGlobal(H);
			}
			return Result;
		}

		[return: THandle]
		public static IntPtr SendGetTextMessage([THandle] IntPtr hWnd, uint Msg, [THandle] nint wParam, ref string lParam, [DefaultParameterValue(1024)] Int32 BufferSize, [DefaultParameterValue(true)] bool ResultIsLen)
		{
			IntPtr Result;
	
			// One character more than BufferSize leaves room for a terminator. With the default of
			// 1024, this allocates 1025 characters of system-default size.
			IntPtr H = Marshal.AllocHGlobal((BufferSize + 1) * Marshal.SystemDefaultCharSize);
			try {
				// Puts the capacity in the buffer's first 16 bits for receivers that read it from
				// there. The unchecked cast wraps sizes above 32767 to negative values.
				Marshal.WriteInt16(H, 0, unchecked((Int16)BufferSize));
				Result = Windows.SendMessage(hWnd, Msg, wParam, H);
				// When ResultIsLen is set, the message's return value is taken as the character
				// count. For example, a return of 5 makes lParam a 5-character string. Otherwise
				// exactly BufferSize characters are read.
				if (ResultIsLen)
					BufferSize = unchecked((Int32)Result);
				lParam = Marshal.PtrToStringAuto(H, BufferSize);
			}
			finally {
				Marshal.FreeHGlobal(H);
			}
			return Result;
		}

		[return: THandle]
		public static IntPtr SendStructMessage([THandle] IntPtr Handle, uint Msg, [THandle] nint WParam, [In] object LParam)
		{
			IntPtr Result;
	
			// A null LParam throws at GetType before anything is allocated. The block's size is
			// the marshaled size of LParam's runtime type.
			IntPtr Ptr = Marshal.AllocHGlobal(Marshal.SizeOf(LParam.GetType()));
			try {
				// fDeleteOld is false because the block is fresh, so there is no earlier contents
				// to release.
				Marshal.StructureToPtr(LParam, Ptr, false);
				Result = Windows.SendMessage(Handle, Msg, WParam, Ptr);
			}
			finally {
				// Releases any memory that marshaling allocated for reference fields, such as
				// strings, before the block itself is freed.
				Marshal.DestroyStructure(Ptr, LParam.GetType());
				Marshal.FreeHGlobal(Ptr);
			}
			return Result;
		}

		/// <summary>
		/// The structure is marshaled in only when InitFromLParam is true; otherwise the receiver
		/// gets zeroed memory, so the reference fields it leaves unwritten are null when released.
		/// </summary>
		[return: THandle]
		public static IntPtr SendGetStructMessage([THandle] IntPtr Handle, uint Msg, [THandle] nint WParam, ref object LParam, [DefaultParameterValue(false)] bool InitFromLParam)
		{
			IntPtr Result;
	
			// The size and the later read-back both use LParam's runtime type. PtrToStructure
			// builds an object of that same type, so DestroyStructure in the finally clause uses a
			// matching layout.
			uint S = unchecked((uint)Marshal.SizeOf(LParam.GetType()));
			IntPtr Ptr = Marshal.AllocHGlobal((System.Int32)S);
			try {
				if (InitFromLParam)
					Marshal.StructureToPtr(LParam, Ptr, false);
				else
					Marshal.Copy(new byte[S], 0, Ptr, (System.Int32)S);
				Result = Windows.SendMessage(Handle, Msg, WParam, Ptr);
				// Replaces the caller's object with a new one built from whatever the receiver
				// left in the block.
				LParam = Marshal.PtrToStructure(Ptr, LParam.GetType());
			}
			finally {
				Marshal.DestroyStructure(Ptr, LParam.GetType());
				Marshal.FreeHGlobal(Ptr);
			}
			return Result;
		}

		[return: THandle]
		public static IntPtr SendGetIntMessage([THandle] IntPtr Handle, uint Msg, ref Int32 WParam, ref Int32 LParam)
		{
			IntPtr Result;
	
			// Widens the two integers into pointer-sized slots that the ref import can expose to
			// the receiver.
			IntPtr wPm = new IntPtr(WParam);
			IntPtr lPm = new IntPtr(LParam);
			Result = _SendGetIntMessage(Handle, Msg, ref wPm, ref lPm);
			// Narrows the possibly updated slots back to Int32 for the caller's ref parameters.
			WParam = unchecked((Int32)wPm);
			LParam = unchecked((Int32)lPm);
			return Result;
		}
		#endregion
	}
}
