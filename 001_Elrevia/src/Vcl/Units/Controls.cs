/*
 * Holds the process-wide state and free functions behind the control framework: a table from
 * window handles to controls, mouse capture, hint splitting, drag-and-drop and dock dragging,
 * release of canvas device contexts, and access to the input method library. The static
 * constructor sets defaults, runs other units' class constructors and then InitControlDefaults,
 * which creates the mouse, screen and application objects. InitWndProc registers each new window
 * in ControlHash, which FindControl and the drag code read. A drag runs DragInitControl, then
 * DragInit, then DragTo on every move, and ends in DragDone or CancelDrag, all sharing DragObject,
 * DragControl, ActiveDrag and the other drag fields.
 */
namespace Elrevia.Vcl.Units
{
	using Elrevia.Delphi;
	using Elrevia.Win32;
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;

	public sealed partial class Controls
	{
		/// <summary>
		/// Created in InitControls and freed and set to null in DoneControls.
		/// </summary>
		public static TMouse Mouse;

		/// <summary>
		/// Bound to the AnimateWindow export of USER32 in InitControls; stays null when that export
		/// is not found.
		/// </summary>
		public static TAnimateWindowProc AnimateWindowProc;

		/// <summary>
		/// True only when InitControls managed to bind AnimateWindowProc.
		/// </summary>
		public static bool SupportsAnimateWindow;

		[Elrevia.Delphi.TAliasType(typeof(TDockTree.DockTreeKind))]
		public static TDockTree.DockTreeKind DefaultDockTreeClass;

		/// <summary>
		/// Must point at the control whose window is being created before that window gets its
		/// first message, because InitWndProc reads it to learn which control owns the new handle.
		/// </summary>
		public static TWinControl CreationControl;

		/// <summary>
		/// Delegate over InitWndProc, kept in a static readonly field so the delegate stays
		/// reachable for as long as native code may call it.
		/// </summary>
		public static readonly TFNWndProc InitProcDelegate;

		/// <summary>
		/// Delegate over DefWindowProc, held for the same reason as InitProcDelegate.
		/// </summary>
		public static readonly TFNWndProc WindowProcDelegate;

		/// <summary>
		/// Seven anchor sets built in the static constructor; the first and the last entry are both
		/// left plus top.
		/// </summary>
		public static TAnchors[] AnchorAlign;

		/// <summary>
		/// A bare window control created by InitControlDefaults after InitControls has run.
		/// </summary>
		public static TWinControl NullDockSite;

		public static bool NewStyleControls;

		/// <summary>
		/// Maps a window handle to its control; created lazily by InitWndProc, so it stays null
		/// until the first window is made and FindControl must allow for that.
		/// </summary>
		internal static Hashtable ControlHash;

		/// <summary>
		/// Name table for the cursor converters; crSizeAll and crSize both carry -22.
		/// </summary>
		internal static readonly TIdentMapEntry[] Cursors;

		/// <summary>
		/// Set only by SetCaptureControl when the capture belongs to a control with no window of
		/// its own; the capture itself sits on that control's parent.
		/// </summary>
		internal static TControl CaptureControl;

		/// <summary>
		/// The control being dragged or docked; set by DragInitControl and cleared by DragDone, by
		/// CancelDrag, or when starting the drag fails.
		/// </summary>
		internal static TControl DragControl;

		/// <summary>
		/// The active drag object; null outside a drag. DragDone sets it to null before sending the
		/// final message, so handlers see the drag as over.
		/// </summary>
		internal static TDragObject DragObject;

		/// <summary>
		/// True when the framework created the drag object because the control's start handler
		/// supplied none.
		/// </summary>
		internal static bool DragInternalObject;

		/// <summary>
		/// The value returned by DragObject.Capture, passed back to ReleaseCapture in DragDone.
		/// </summary>
		internal static IntPtr DragCapture;

		/// <summary>
		/// Screen position of the cursor when DragInit ran; DragTo measures the threshold from
		/// here.
		/// </summary>
		internal static TPoint DragStartPos;

		/// <summary>
		/// Cursor in place before the drag; DragDone restores it when no drag images were shown.
		/// </summary>
		internal static IntPtr DragSaveCursor;

		/// <summary>
		/// Distance in pixels, on either axis, the pointer must move before a non-immediate drag
		/// becomes active.
		/// </summary>
		internal static int DragThreshold;

		/// <summary>
		/// Starts as dopNone in DragInit and becomes dopDrag or dopDock once the drag is active;
		/// DragDone resets it.
		/// </summary>
		internal static DragActionKind ActiveDrag;

		internal static TDragImageList DragImageList;

		/// <summary>
		/// Registered dock sites, kept by RegisterDockSite and searched by GetDockSiteAtPos; null
		/// until the first registration.
		/// </summary>
		internal static TList DockSiteList;

		/// <summary>
		/// Created in DragInit and freed in DragDone, so it only exists during a drag;
		/// GetDockSiteAtPos clears and refills it on every call.
		/// </summary>
		internal static QualifyingSiteList QualifyingSites;

		/// <summary>
		/// Holds the drag object while DragDone runs after DragObject has been set to null.
		/// </summary>
		internal static TDragObject DragSave;

		/// <summary>
		/// The last drag message object sent, kept alive until the next send or until DragDone
		/// frees it.
		/// </summary>
		internal static TCMDrag DragMsgRef;

		/// <summary>
		/// Thread-safe list of control canvases that FreeDeviceContext and FreeDeviceContexts walk
		/// under its lock.
		/// </summary>
		internal static TThreadList CanvasList;

		internal static TControl FlagControl;

		internal static int TreeStreamEndFlag;

		/// <summary>
		/// Module handle of imm32.dll, zero until InitIMM32 loads it; every Imm32 wrapper checks it
		/// before calling through its delegate.
		/// </summary>
		internal static IntPtr IMM32DLL;

		internal static TFNWINNLSEnableIME _WINNLSEnableIME;

		internal static TFNImmGetContext _ImmGetContext;

		internal static TFNImmReleaseContext _ImmReleaseContext;

		internal static TFNImmGetConversionStatus _ImmGetConversionStatus;

		internal static TFNImmSetConversionStatus _ImmSetConversionStatus;

		internal static TFNImmSetOpenStatus _ImmSetOpenStatus;

		internal static TFNImmSetCompositionWindow _ImmSetCompositionWindow;

		internal static TFNImmSetCompositionFont _ImmSetCompositionFont;

		internal static TFNImmGetCompositionString _ImmGetCompositionString;

		internal static TFNImmIsIME _ImmIsIME;

		internal static TFNImmNotifyIME _ImmNotifyIME;

		/// <summary>
		/// Wraps IMM32DLL so DoneControls can close the module.
		/// </summary>
		internal static TSafeModuleHandle IMM32Handle;

		/// <summary>
		/// Eight entries indexed by the IME mode's ordinal minus 4 in SetImeMode.
		/// </summary>
		internal static readonly byte[] ImeModeBits;

		static Controls()
		{
			// Field defaults are set next, before the other units' class constructors run and
			// before InitControlDefaults creates any objects that read them.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
			AnimateWindowProc = null;
			SupportsAnimateWindow = false;
			DefaultDockTreeClass = TDockTree.DockTreeKind.Instance;
			InitProcDelegate = new TFNWndProc(InitWndProc);
			WindowProcDelegate = new TFNWndProc(Windows.DefWindowProc);
			// Seven entries, in the order shown.
			AnchorAlign = new TAnchors[]{TAnchors.akLeft | TAnchors.akTop, TAnchors.akLeft | TAnchors.akTop | TAnchors.akRight, TAnchors.akLeft | TAnchors.akRight | TAnchors.akBottom, TAnchors.akLeft | TAnchors.akTop | TAnchors.akBottom, TAnchors.akTop | TAnchors.akRight | TAnchors.akBottom, TAnchors.akLeft | TAnchors.akTop | TAnchors.akRight | TAnchors.akBottom, TAnchors.akLeft | TAnchors.akTop};
			Cursors = new TIdentMapEntry[]
			{
				new TIdentMapEntry { Value = 0, Name = "crDefault" },
				new TIdentMapEntry { Value = -2, Name = "crArrow" },
				new TIdentMapEntry { Value = -3, Name = "crCross" },
				new TIdentMapEntry { Value = -4, Name = "crIBeam" },
				new TIdentMapEntry { Value = -6, Name = "crSizeNESW" },
				new TIdentMapEntry { Value = -7, Name = "crSizeNS" },
				new TIdentMapEntry { Value = -8, Name = "crSizeNWSE" },
				new TIdentMapEntry { Value = -9, Name = "crSizeWE" },
				new TIdentMapEntry { Value = -10, Name = "crUpArrow" },
				new TIdentMapEntry { Value = -11, Name = "crHourGlass" },
				new TIdentMapEntry { Value = -12, Name = "crDrag" },
				new TIdentMapEntry { Value = -13, Name = "crNoDrop" },
				new TIdentMapEntry { Value = -14, Name = "crHSplit" },
				new TIdentMapEntry { Value = -15, Name = "crVSplit" },
				new TIdentMapEntry { Value = -16, Name = "crMultiDrag" },
				new TIdentMapEntry { Value = -17, Name = "crSQLWait" },
				new TIdentMapEntry { Value = -18, Name = "crNo" },
				new TIdentMapEntry { Value = -19, Name = "crAppStart" },
				new TIdentMapEntry { Value = -20, Name = "crHelp" },
				new TIdentMapEntry { Value = -21, Name = "crHandPoint" },
				new TIdentMapEntry { Value = -22, Name = "crSizeAll" },
				new TIdentMapEntry { Value = -22, Name = "crSize" }
			};
			CaptureControl = null;
			TreeStreamEndFlag = -1;
			IMM32DLL = IntPtr.Zero;
			ImeModeBits = new byte[]{0, 8, 9, 3, 11, 9, 1, 9};
			// Makes sure each of these units is initialised before InitControlDefaults builds the
			// application, screen and mouse objects that depend on them.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.Units.System).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MultiMon).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Menus).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CommCtrl).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Imm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ImgList).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ActnList).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SyncObjs).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(WinUtils).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Consts).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Math).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Themes).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(UxTheme).TypeHandle);
			InitControlDefaults();
		}

		/// <summary>
		/// Mirrors an alignment for right-to-left reading: left and right justify swap, and any
		/// other value, such as centered, is left unchanged.
		/// </summary>
		public static void ChangeBiDiModeAlignment(ref TAlignment Alignment)
		{
			{
				TAlignment TAlignment_local = Alignment;
				if (TAlignment_local == TAlignment.taLeftJustify)
				{
					{
						Alignment = TAlignment.taRightJustify;
					}
				}
				else if (TAlignment_local == TAlignment.taRightJustify)
				{
					{
						Alignment = TAlignment.taLeftJustify;
					}
				}
			}
		}

		/// <summary>
		/// Runs as the procedure for the first message a new window gets: it binds the window to
		/// CreationControl, installs the control's FObjInstance with SetWindowLong, registers the
		/// handle in ControlHash, and hands the message to FObjInstance so the control handles it
		/// normally.
		/// </summary>
		[return: THandle]
		public static IntPtr InitWndProc([THandle] IntPtr HWindow, uint Msg, [THandle] IntPtr WParam, [THandle] IntPtr LParam)
		{
			// The handle is known only here, so the control receives it before any other code can
			// look it up.
			CreationControl.WindowHandle = HWindow;
			Windows.SetWindowLong(HWindow, -4, CreationControl.FHandle.FObjInstance);
			// When the style value at index -16 has bit 1073741824 set and the value at index -12
			// is still zero, that value is set to the handle itself.
			if (THandleHelper.op_BitwiseAnd(Windows.GetWindowLong(HWindow, -16), 1073741824L) != 0L && THandleHelper.op_Equality(Windows.GetWindowLong(HWindow, -12), 0L))
			{
				Windows.SetWindowLong(HWindow, -12, HWindow);
			}
			// A handle that is already present is simply overwritten with the new control.
			if (ControlHash == null)
			{
				ControlHash = new Hashtable();
			}
			ControlHash[HWindow] = CreationControl;
			return CreationControl.FHandle.FObjInstance.Invoke(HWindow, Msg, WParam, LParam);
		}

		/// <summary>
		/// Returns the control registered for Handle, or null when the table does not exist yet or
		/// the handle is unknown, because the Hashtable indexer returns null for a missing key.
		/// </summary>
		public static TWinControl FindControl([THandle] IntPtr Handle)
		{
			TWinControl Result;
			if (ControlHash != null)
			{
				Result = ControlHash[Handle] as TWinControl;
			}
			else
			{
				Result = null;
			}
			return Result;
		}

		/// <summary>
		/// True only for handles registered through InitWndProc.
		/// </summary>
		public static bool IsVCLControl([THandle] IntPtr Handle)
		{
			return FindControl(Handle) != null;
		}

		[SecurityPermissionAttribute(SecurityAction.LinkDemand, UnmanagedCode = true)]
		public static int SendAppMessage(uint Msg, int WParam, int LParam)
		{
			int Result;
			if (THandleHelper.op_Inequality(Forms.Application.Handle, 0L))
			{
				Result = (int) THandleHelper.op_Implicit(Windows.SendMessage(Forms.Application.Handle, Msg, THandleHelper.op_Implicit(WParam), THandleHelper.op_Implicit(LParam)));
			}
			else
			{
				Result = 0;
			}
			return Result;
		}

		/// <summary>
		/// Converts a cursor value to its name through the Cursors table; the return value reports
		/// whether a name was found.
		/// </summary>
		public static bool CursorToIdent(int Cursor, ref string Ident)
		{
			return Classes.IntToIdent(Cursor, ref Ident, Cursors);
		}

		/// <summary>
		/// Converts a cursor name to its value through the Cursors table; IdentToCursor and
		/// CursorToIdent are registered as the converters for TCursor in InitControls.
		/// </summary>
		public static bool IdentToCursor([In] string Ident, ref int Cursor)
		{
			return Classes.IdentToInt(Ident, ref Cursor, Cursors);
		}

		/// <summary>
		/// Returns the text before the first bar. Pos is 1-based and gives 0 when there is no bar,
		/// so "Save|Save the file" has the bar at 5 and yields Copy(1, 4) = "Save", while a hint
		/// with no bar comes back whole.
		/// </summary>
		public static string GetShortHint([In] string Hint)
		{
			int I = Elrevia.Delphi.Units.System.Pos("|", Hint);
			string Result;
			if (I == 0)
			{
				Result = Hint;
			}
			else
			{
				Result = Elrevia.Delphi.Units.System.Copy(Hint, 1, I - 1);
			}
			return Result;
		}

		/// <summary>
		/// Returns the text after the first bar: "Save|Save the file" gives Copy(6, ...) = "Save
		/// the file". int.MaxValue as the count takes the rest of the string; a hint with no bar
		/// comes back whole.
		/// </summary>
		public static string GetLongHint([In] string Hint)
		{
			int I = Elrevia.Delphi.Units.System.Pos("|", Hint);
			string Result;
			if (I == 0)
			{
				Result = Hint;
			}
			else
			{
				Result = Elrevia.Delphi.Units.System.Copy(Hint, I + 1, int.MaxValue);
			}
			return Result;
		}

		/// <summary>
		/// Lets the parent paint its background into a child's DC. The DC origin is moved by the
		/// control's Left and Top so the parent's drawing lines up with the child, message 20 is
		/// performed on the parent with the DC, and the origin is restored so later drawing by the
		/// child is not shifted.
		/// </summary>
		public static void PerformEraseBackground(TControl Control, [THandle] IntPtr DC)
		{
			TPoint Position;
			Windows.GetWindowOrgEx(DC, out Position);
			// For example, with the origin at (0, 0) and the control at Left 30, Top 12, the
			// origin becomes (30, 12) while the parent paints.
			Windows.SetWindowOrgEx(DC, Position.X + Control.Left, Position.Y + Control.Top, IntPtr.Zero);
			Control.Parent.Perform(20, DC, DC);
			Windows.SetWindowOrgEx(DC, Position.X, Position.Y, IntPtr.Zero);
		}

		/// <summary>
		/// Has the window paint its client area into a buffered-paint DC and then sets alpha 255
		/// over Rect, so the area ends up fully opaque. The nested finally blocks end the buffered
		/// paint and release the window DC even when the paint throws.
		/// </summary>
		public static void PerformBufferedPrintClient([THandle] IntPtr Handle, [In] TRect Rect)
		{
			IntPtr DC = Windows.GetDC(Handle);
			IntPtr Temp = IntPtr.Zero;
			try
			{
				// Temp receives the DC of the buffer; it is the DC passed to the window in the
				// message below.
				IntPtr BufferedPaintHandle = UxTheme.BeginBufferedPaint(DC, Rect, 2, IntPtr.Zero, ref Temp);
				try
				{
					Windows.SendMessage(Handle, 792, Temp, THandleHelper.op_Implicit((byte) 4));
					UxTheme.BufferedPaintSetAlpha(BufferedPaintHandle, Rect, 255);
				}
				finally
				{
					// The -1 LongBool is true, so EndBufferedPaint copies the buffer to the target
					// DC.
					UxTheme.EndBufferedPaint(BufferedPaintHandle, (Elrevia.Delphi.LongBool) (-1));
				}
			}
			finally
			{
				Windows.ReleaseDC(Handle, DC);
			}
		}

		/// <summary>
		/// Returns the control that has the mouse captured, mapping from the capture window back to
		/// a windowless child when SetCaptureControl remembered one.
		/// </summary>
		[UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		public static TControl GetCaptureControl()
		{
			TControl Result = FindControl(Windows.GetCapture());
			// The remembered child is only used while its parent is still the window that holds
			// capture; otherwise the window control itself is returned.
			if (Result != null && CaptureControl != null && object.Equals(CaptureControl.Parent, Result))
			{
				Result = CaptureControl;
			}
			return Result;
		}

		/// <summary>
		/// Capture is always released first and CaptureControl cleared. A control with no window of
		/// its own cannot hold capture, so its parent window captures and CaptureControl remembers
		/// the child; such a control with no parent gets no capture at all. A null control just
		/// releases capture.
		/// </summary>
		[UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		public static void SetCaptureControl(TControl Control)
		{
			Windows.ReleaseCapture();
			CaptureControl = null;
			if (Control != null)
			{
				if (!(Control is TWinControl))
				{
					if (Control.Parent == null)
					{
						return;
					}
					CaptureControl = Control;
					Control = Control.Parent;
				}
				Windows.SetCapture(((TWinControl) Control).Handle);
			}
		}

		/// <summary>
		/// Decides whether a dock drop onto Target is blocked by another top-level window of this
		/// thread lying over the mouse. It returns true (clear) when the window under the mouse is
		/// not a control, when it belongs to the same top-level window as Target, or when the
		/// search finds nothing. It returns false when the search's Found is set and the window
		/// under the mouse overlaps the site rectangle reported by Target.GetSiteInfo.
		/// </summary>
		internal static bool IsDropAreaClear([In] ref DockDragState State, TWinControl Target)
		{
			TRect BoundsRect = default;
			TWinControl p;
			bool Result = true;
			DockWindowSearch Search = new DockWindowSearch();
			Search.CurrentWnd = DragFindWindow(State.MousePos);
			// Unless GetWindow with code 4 returns the application handle, the window under the
			// mouse is replaced by the handle of its top-level parent control, so comparisons are
			// made between top-level windows.
			if ((IntPtr) Windows.GetWindow(Search.CurrentWnd, 4) != Forms.Application.Handle)
			{
				p = FindControl(Search.CurrentWnd);
				if (p == null)
				{
					return Result;
				}
				while (p.Parent != null)
				{
					p = p.Parent;
				}
				Search.CurrentWnd = p.Handle;
			}
			if (!THandleHelper.op_Equality(Search.CurrentWnd, 0L))
			{
				p = Target;
				while (p.Parent != null)
				{
					p = p.Parent;
				}
				Search.TargetWnd = p.Handle;
				// Equal top-level windows mean the mouse is over Target's own form, so there is
				// nothing in front of it to check.
				if (!((IntPtr) Search.CurrentWnd == Search.TargetWnd))
				{
					// ClientWnd is the top-level window of the dragged control, the dragged
					// control's own window when it has no parent, or zero for a windowless control
					// without a parent.
					if (State.Client.Parent != null)
					{
						p = State.Client.Parent;
						while (p.Parent != null)
						{
							p = p.Parent;
						}
						Search.ClientWnd = p.Handle;
					}
					else if (State.Client is TWinControl)
					{
						Search.ClientWnd = ((TWinControl) State.Client).Handle;
					}
					else
					{
						Search.ClientWnd = IntPtr.Zero;
					}
					Search.Found = false;
					Search.MousePos = State.MousePos;
					// IsBeforeTargetWindow is called for each window of the thread and sets
					// Search.Found; the state it reads is the CurrentWnd, TargetWnd, ClientWnd and
					// MousePos filled in above.
					Windows.EnumThreadWindows(Windows.GetCurrentThreadId(), new TFNWndEnumProc(Search.IsBeforeTargetWindow), IntPtr.Zero);
					if (Search.Found)
					{
						TRect R;
						Windows.GetWindowRect(Search.CurrentWnd, out R);
						// GetSiteInfo fills BoundsRect with the site rectangle; it also writes
						// State.CanDock, which this method does not read.
						Target.GetSiteInfo(State.Client, ref BoundsRect, State.MousePos, ref State.CanDock);
						// No overlap is reported when the window under the mouse is the host dock
						// site of the control being dragged.
						if (!(DragObject is TDragDockObject) || ((TDragDockObject) DragObject).Control.HostDockSite == null || (IntPtr) ((TDragDockObject) DragObject).Control.HostDockSite.Handle != Search.CurrentWnd)
						{
							// IntersectRect writes into R, so R no longer holds the window
							// rectangle after this test.
							if (Types.IntersectRect(out R, R, BoundsRect))
							{
								Result = false;
							}
						}
					}
				}
			}
			return Result;
		}

		/// <summary>
		/// True when the site's window is a child of the dragged control's window, so a control is
		/// not offered a site inside itself; a windowless client is never a parent and gives false.
		/// </summary>
		internal static bool IsChildOfSite([In] ref DockDragState State)
		{
			bool Result;
			if (State.Client is TWinControl)
			{
				Result = (int) Windows.IsChild(((TWinControl) State.Client).Handle, State.Site.Handle) != 0;
			}
			else
			{
				Result = false;
			}
			return Result;
		}

		/// <summary>
		/// Picks the dock site under MousePos for Client, or null. It scans every registered site,
		/// keeps those that are distinct from the client, showing, enabled, visible, not inside the
		/// client, willing to take it, and whose site rectangle contains the mouse, then asks
		/// QualifyingSites for the top one and drops it if IsDropAreaClear says another window
		/// covers the spot.
		/// </summary>
		internal static TWinControl GetDockSiteAtPos(TPoint MousePos, TControl Client)
		{
			DockDragState SiteInfo = default;
			SiteInfo.Client = Client;
			SiteInfo.MousePos = MousePos;
			int I;
			TWinControl Result = null;
			TRect SiteRect = default;
			// Docking is considered only when AutoDragDocking differs from the state of key 17;
			// the high bit of GetKeyState is set while a key is held. So with AutoDragDocking on,
			// holding the key turns docking off, and with it off, holding the key turns it on.
			if (DockSiteList == null || !(Forms.Application.AutoDragDocking ^ (Windows.GetKeyState(17) & -32768) != 0))
			{
				return Result;
			}
			// QualifyingSites must already exist, which DragInit ensures for the length of a drag.
			QualifyingSites.Clear();
			int Last = DockSiteList.Count - 1;
			for (I = 0; I <= Last; I++)
			{
				SiteInfo.Site = DockSiteList[I] as TWinControl;
				if (!object.Equals(SiteInfo.Site, SiteInfo.Client) && SiteInfo.Site.Showing && SiteInfo.Site.Enabled && (int) Windows.IsWindowVisible(SiteInfo.Site.Handle) != 0 && !IsChildOfSite(ref SiteInfo) && SiteInfo.Site.IsQualifyingSite(SiteInfo.Client))
				{
					// CanDock is reset to true for each site before GetSiteInfo may clear it, so
					// one site's refusal does not carry over to the next.
					SiteInfo.CanDock = true;
					SiteInfo.Site.GetSiteInfo(SiteInfo.Client, ref SiteRect, SiteInfo.MousePos, ref SiteInfo.CanDock);
					if (SiteInfo.CanDock && Types.PtInRect(SiteRect, SiteInfo.MousePos))
					{
						QualifyingSites.AddSite(SiteInfo.Site);
					}
				}
			}
			if (QualifyingSites.Count > 0)
			{
				Result = QualifyingSites.GetTopSite();
			}
			if (Result != null && !IsDropAreaClear(ref SiteInfo, Result))
			{
				Result = null;
			}
			return Result;
		}

		/// <summary>
		/// Adds Site to the dock site list or removes it. Adding a site already listed and removing
		/// one that is not listed both do nothing, and a null site is ignored; the list is created
		/// on first use and kept even when it becomes empty.
		/// </summary>
		internal static void RegisterDockSite(TWinControl Site, bool DoRegister)
		{
			int I;
			if (Site != null)
			{
				if (DockSiteList == null)
				{
					DockSiteList = new TList();
				}
				I = DockSiteList.IndexOf(Site);
				if (DoRegister)
				{
					if (I == -1)
					{
						DockSiteList.Add(Site);
					}
				}
				else if (I != -1)
				{
					DockSiteList.Delete(I);
				}
			}
		}

		/// <summary>
		/// Sends a drag message to a window and returns the send result, or 0 without sending when
		/// Handle is zero. The pieces are packed into a TCMDrag whose WParam and LParam are sent as
		/// message 45359. The message object is kept in DragMsgRef after the previous one is freed,
		/// so at most one is held at a time.
		/// </summary>
		internal static int DragMessage([THandle] IntPtr Handle, TDragMessage Msg, TDragObject Source, object Target, [In] TPoint Pos)
		{
			TDragRec DragRec;
			TCMDrag DragMsg;
			int Result = 0;
			if (THandleHelper.op_Inequality(Handle, 0L))
			{
				DragRec = new TDragRec();
				DragRec.Pos = Pos;
				DragRec.Target = Target;
				DragRec.Source = Source;
				DragRec.Docking = ActiveDrag == DragActionKind.dopDock;
				DragMsg = new TCMDrag();
				DragMsg.DragMessage = Msg;
				DragMsg.DragRec = DragRec;
				Result = (int) THandleHelper.op_Implicit(Windows.SendMessage(Handle, 45359, DragMsg.OriginalMessage.WParam, DragMsg.OriginalMessage.LParam));
				if (DragMsgRef != null)
				{
					DragMsgRef.Free();
				}
				DragMsgRef = DragMsg;
			}
			return Result;
		}

		/// <summary>
		/// Asks a window which object under Pos should receive the drag. It is built like
		/// DragMessage but with no target, and returns DragRec.Target as read after the send, where
		/// the receiver's answer is taken from; a zero handle gives null.
		/// </summary>
		internal static object DragTargetMessage([THandle] IntPtr Handle, TDragMessage Msg, TDragObject Source, [In] TPoint Pos)
		{
			TDragRec DragRec;
			TCMDrag DragMsg;
			object Result = null;
			if (THandleHelper.op_Inequality(Handle, 0L))
			{
				DragRec = new TDragRec();
				DragRec.Pos = Pos;
				DragRec.Target = null;
				DragRec.Source = Source;
				DragRec.Docking = ActiveDrag == DragActionKind.dopDock;
				DragMsg = new TCMDrag();
				DragMsg.DragMessage = Msg;
				DragMsg.DragRec = DragRec;
				Windows.SendMessage(Handle, 45359, DragMsg.OriginalMessage.WParam, DragMsg.OriginalMessage.LParam);
				Result = DragRec.Target;
				if (DragMsgRef != null)
				{
					DragMsgRef.Free();
				}
				DragMsgRef = DragMsg;
			}
			return Result;
		}

		/// <summary>
		/// True only for a nonzero handle whose window belongs to the current process and is
		/// registered in ControlHash.
		/// </summary>
		internal static bool IsDelphiHandle([THandle] IntPtr Handle)
		{
			bool Result = false;
			uint ProcessID;
			if (THandleHelper.op_Inequality(Handle, 0L) && Windows.GetWindowThreadProcessId(Handle, out ProcessID) != 0 && ProcessID == Windows.GetCurrentProcessId())
			{
				Result = FindControl(Handle) != null;
			}
			return Result;
		}

		/// <summary>
		/// Starts from the window under Pos and climbs parents until one is a registered control of
		/// this process; returns zero when the chain ends without one.
		/// </summary>
		[return: THandle]
		internal static IntPtr DragFindWindow([In] TPoint Pos)
		{
			IntPtr Result = Windows.WindowFromPoint(Pos);
			while (THandleHelper.op_Inequality(Result, 0L))
			{
				if (!IsDelphiHandle(Result))
				{
					Result = Windows.GetParent(Result);
				}
				else
				{
					break;
				}
			}
			return Result;
		}

		/// <summary>
		/// For an ordinary drag, Handle becomes the registered window under Pos and that window is
		/// asked for the target. For docking, the target is the dock site under Pos and Handle is
		/// set to its window only when one is found, so on a miss Handle keeps the caller's value.
		/// </summary>
		internal static object DragFindTarget([In] TPoint Pos, [THandle] ref IntPtr Handle, TDragKind DragKind, TControl Client)
		{
			object ResultTarget;
			if (DragKind == TDragKind.dkDrag)
			{
				Handle = DragFindWindow(Pos);
				ResultTarget = DragTargetMessage(Handle, TDragMessage.dmFindTarget, DragObject, Pos);
			}
			else
			{
				ResultTarget = GetDockSiteAtPos(Pos, Client);
				if (ResultTarget != null)
				{
					Handle = ((TWinControl) ResultTarget).Handle;
				}
			}
			return ResultTarget;
		}

		/// <summary>
		/// Sends the message to the current drag target with the last drag position; a nonzero
		/// reply counts as acceptance. With no target it sends nothing and returns false.
		/// </summary>
		internal static bool DoDragOver(TDragMessage DragMsg)
		{
			bool Result = false;
			if (DragObject.DragTarget != null)
			{
				Result = DragMessage(DragObject.DragHandle, DragMsg, DragObject, DragObject.DragTarget, DragObject.DragPos) != 0;
			}
			return Result;
		}

		/// <summary>
		/// Finds which existing dock client of the target the pointer is over, so a drop can align
		/// against it rather than against the site. It returns null when the target is not a window
		/// control using a dock manager, has no dock clients, or its only client is the control
		/// being dragged.
		/// </summary>
		internal static TControl FindDockDropControl()
		{
			TControl Control;
			TWinControl CurrentControl;
			int I;
			TControl DropOnControl = null;
			CurrentControl = DragObject.DragTarget as TWinControl;
			if (!(CurrentControl?.UseDockManager == true) || CurrentControl.FDockClients == null || CurrentControl.DockClientCount == 0 || CurrentControl.DockClientCount == 1 && object.Equals(CurrentControl.FDockClients[0], ((TDragDockObject) DragObject).Control))
			{
				return DropOnControl;
			}
			// Climbs from the control under the pointer towards the target until a control is
			// found in the target's dock client list; reaching the target or the top stops the
			// search with null.
			Control = FindDragTarget(DragObject.DragPos, false);
			while (Control != null && !object.Equals(Control, CurrentControl))
			{
				I = CurrentControl.FDockClients.IndexOf(Control);
				if (I != -1)
				{
					DropOnControl = CurrentControl[I];
					break;
				}
				Control = Control.Parent;
			}
			return DropOnControl;
		}

		/// <summary>
		/// Handles one pointer move during a drag. Until the drag is active, nothing happens unless
		/// the pointer has moved at least DragThreshold from DragStartPos on either axis: with a
		/// threshold of 5 and a start at (100, 100), a move to (103, 104) is ignored while (105,
		/// 100) starts the drag. Once active, every move finds the target, sends leave, enter and
		/// move messages, updates the cursor and drag images, and for docking redraws the dock
		/// outline.
		/// </summary>
		internal static void DragTo([In] TPoint Pos)
		{
			IntPtr TargetWnd = IntPtr.Zero;
			if (ActiveDrag != DragActionKind.dopNone || System.Math.Abs(DragStartPos.X - Pos.X) >= DragThreshold || System.Math.Abs(DragStartPos.Y - Pos.Y) >= DragThreshold)
			{
				TControl Target = DragFindTarget(Pos, ref TargetWnd, DragControl.DragKind, DragControl) as TControl;
				// Drag images begin here only on the move that activates a drag; later moves go
				// through DragMove below.
				if (ActiveDrag == DragActionKind.dopNone && DragImageList != null)
				{
					DragImageList.BeginDrag(Windows.GetDesktopWindow(), DragStartPos.X, DragStartPos.Y);
				}
				TCursor NewDragCursor;
				TDragDockObject DockObject;
				TDragDockObject CurrentDockObject;
				bool WasDocking;
				if (DragControl.DragKind == TDragKind.dkDrag)
				{
					ActiveDrag = DragActionKind.dopDrag;
					WasDocking = false;
				}
				else
				{
					// WasDocking records whether the outline was already drawn on an earlier move,
					// so the old one is erased only if it exists.
					WasDocking = ActiveDrag != DragActionKind.dopNone;
					ActiveDrag = DragActionKind.dopDock;
				}
				if (!object.Equals(Target, DragObject.DragTarget))
				{
					DoDragOver(TDragMessage.dmDragLeave);
					// A leave or enter handler can end the drag, and DragDone sets DragObject to
					// null, so the method stops when that happens.
					if (DragObject == null)
					{
						return;
					}
					DragObject.DragTarget = Target;
					DragObject.DragHandle = TargetWnd;
					DragObject.DragPos = Pos;
					DoDragOver(TDragMessage.dmDragEnter);
					if (DragObject == null)
					{
						return;
					}
				}
				DragObject.DragPos = Pos;
				if (DragObject.DragTarget != null)
				{
					// DragTargetPos is the same point in the target's client coordinates.
					DragObject.DragTargetPos = ((TControl) DragObject.DragTarget).ScreenToClient(Pos);
				}
				NewDragCursor = DragObject.GetDragCursor(DoDragOver(TDragMessage.dmDragMove), Pos.X, Pos.Y);
				if (DragImageList != null)
				{
					// Drag images are hidden over a target without csDisplayDragImage unless the
					// drag object asks to always show them; otherwise they follow the pointer,
					// starting again if they had been hidden.
					if (Target != null && (Target.ControlStyle & TControlStyle.csDisplayDragImage) == 0 && !DragObject.AlwaysShowDragImages)
					{
						DragImageList.EndDrag();
						Windows.SetCursor(Forms.Screen.get_Cursors((short) NewDragCursor));
					}
					else
					{
						DragImageList.DragCursor = NewDragCursor;
						if (!DragImageList.Dragging)
						{
							DragImageList.BeginDrag(Windows.GetDesktopWindow(), Pos.X, Pos.Y);
						}
						else
						{
							DragImageList.DragMove(Pos.X, Pos.Y);
						}
					}
				}
				Windows.SetCursor(Forms.Screen.get_Cursors((short) NewDragCursor));
				if (ActiveDrag == DragActionKind.dopDock)
				{
					DockObject = (TDragDockObject) DragObject;
					if (Target == null)
					{
						DockObject.Control.DockTrackNoTarget(DockObject, Pos.X, Pos.Y);
					}
					else
					{
						// The drop edge is computed against the client under the pointer when
						// there is one, else against the whole site.
						DockObject.FDropOnControl = FindDockDropControl();
						if (DockObject.FDropOnControl == null)
						{
							DockObject.FDropAlign = ((TWinControl) DragObject.DragTarget).GetDockEdge(DragObject.DragTargetPos);
						}
						else
						{
							DockObject.FDropAlign = DockObject.FDropOnControl.GetDockEdge(DockObject.FDropOnControl.ScreenToClient(Pos));
						}
					}
					// The docking handlers above can also end the drag, so DragObject is checked
					// again before the outline is used.
					if (DragObject != null)
					{
						CurrentDockObject = (TDragDockObject) DragObject;
						// The outline is redrawn only when FDockRect differs from the rectangle
						// drawn last time, and FEraseDockRect then records what is on screen for
						// the next erase.
						if (!CurrentDockObject.FDockRect.Equals(CurrentDockObject.FEraseDockRect))
						{
							if (WasDocking && CurrentDockObject.EraseWhenMoving)
							{
								CurrentDockObject.EraseDragDockImage();
							}
							CurrentDockObject.DrawDragDockImage();
							CurrentDockObject.FEraseDockRect = CurrentDockObject.FDockRect;
						}
					}
				}
			}
		}

		/// <summary>
		/// Starts a drag or dock of Control. It sets DragControl first, lets the control supply its
		/// own drag object, creates a default one when it supplies none, and for docking sets the
		/// starting outline to the control's screen rectangle before handing over to DragInit.
		/// </summary>
		internal static void DragInitControl(TControl Control, bool Immediate, int Threshold)
		{
			DragControl = Control;
			try
			{
				// This local hides the static DragObject field; the static field is set only when
				// DragInit receives the object.
				TDragObject DragObject = null;
				TDragDockObject DockObject;
				TPoint P;
				DragInternalObject = false;
				if (Control.FDragKind == TDragKind.dkDrag)
				{
					Control.DoStartDrag(ref DragObject);
					// The start handler can cancel by clearing DragControl, in which case the
					// method returns without starting.
					if (DragControl == null)
					{
						Elrevia.Delphi.Units.System.ExceptObject = null;
						return;
					}
					if (DragObject == null)
					{
						DragObject = new TDragControlObject(Control);
						DragInternalObject = true;
					}
				}
				else
				{
					Control.DoStartDock(ref DragObject);
					if (DragControl == null)
					{
						Elrevia.Delphi.Units.System.ExceptObject = null;
						return;
					}
					if (DragObject == null)
					{
						DragObject = new TDragDockObject(Control);
						DragInternalObject = true;
					}
					DockObject = (TDragDockObject) DragObject;
					if (DockObject.Control is TWinControl)
					{
						// A windowed control's outline is its window rectangle; a windowless one
						// gets a rectangle of its own Width and Height placed at its screen
						// position, or at the cursor when it has no parent.
						Windows.GetWindowRect(((TWinControl) DockObject.Control).Handle, out DockObject.FDockRect);
					}
					else
					{
						if (DockObject.Control.Parent == null && !(DockObject.Control is TWinControl))
						{
							Windows.GetCursorPos(out P);
							DockObject.FDockRect.TopLeft = P;
						}
						else
						{
							DockObject.FDockRect.TopLeft = DockObject.Control.ClientToScreen(Types.Point(0, 0));
						}
						DockObject.FDockRect.BottomRight = Types.Point(DockObject.FDockRect.Left + DockObject.Control.Width, DockObject.FDockRect.Top + DockObject.Control.Height);
					}
					// FEraseDockRect matches FDockRect so DragTo does not redraw until the outline
					// moves.
					DockObject.FEraseDockRect = DockObject.FDockRect;
				}
				DragInit(DragObject, Immediate, Threshold);
			}
			catch (Exception E)
			{
				object ExceptObject = E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E;
				Elrevia.Delphi.Units.System.ExceptObject = ExceptObject;
				DragControl = null;
				throw;
			}
		}

		/// <summary>
		/// Starts the drag with ADragObject: the mouse is captured for it, and a dock drag notes
		/// where in the dock outline the mouse holds it, so the outline follows at that spot. An
		/// immediate drag moves at once; otherwise DragTo waits for the pointer to pass Threshold.
		/// </summary>
		internal static void DragInit(TDragObject ADragObject, bool Immediate, int Threshold)
		{
			DragObject = ADragObject;
			DragObject.DragTarget = null;
			Windows.GetCursorPos(out DragStartPos);
			DragObject.DragPos = DragStartPos;
			DragSaveCursor = Windows.GetCursor();
			DragCapture = DragObject.Capture();
			DragThreshold = Threshold;
			ActiveDrag = DragActionKind.dopNone;
			TDragDockObject DockObject = ADragObject as TDragDockObject;
			if (DockObject != null)
			{
				TRect R = DockObject.FDockRect;
				// Stores the grab point as a fraction of the outline: for an outline from 100 to
				// 300 and a start at X 150 this is 50 / 200 = 0.25. A zero-width or zero-height
				// outline gives 0 instead of dividing by zero.
				DockObject.FMouseDeltaX = R.Right > R.Left ? (double) (DragStartPos.X - R.Left) / (R.Right - R.Left) : 0;
				DockObject.FMouseDeltaY = R.Bottom > R.Top ? (double) (DragStartPos.Y - R.Top) / (R.Bottom - R.Top) : 0;
				if (Immediate)
				{
					ActiveDrag = DragActionKind.dopDock;
					DockObject.DrawDragDockImage();
				}
			}
			else if (Immediate)
			{
				ActiveDrag = DragActionKind.dopDrag;
			}
			DragImageList = DragObject.GetDragImages();
			if (DragImageList != null)
			{
				DragImageList.BeginDrag(Windows.GetDesktopWindow(), DragStartPos.X, DragStartPos.Y);
			}
			// DragDone frees this list, and GetDockSiteAtPos relies on it existing while the drag
			// runs.
			QualifyingSites = new QualifyingSiteList();
			if (ActiveDrag != DragActionKind.dopNone)
			{
				DragTo(DragStartPos);
			}
		}

		/// <summary>
		/// Reports whether the drag may finish: by default, whether there is a target. For a dock
		/// drop, a floating control or one with no host site may always finish, and otherwise the
		/// host site's DoUnDock decides whether it lets the control go.
		/// </summary>
		internal static bool ShouldFinishUndock([In] ref DropFlag Flag)
		{
			bool PropOK = DragObject.DragTarget != null;
			if (Flag.Drop && ActiveDrag == DragActionKind.dopDock)
			{
				if (DragControl.Floating || DragControl.FHostDockSite == null)
				{
					PropOK = true;
				}
				else if (DragControl.FHostDockSite != null)
				{
					PropOK = DragControl.FHostDockSite.DoUnDock(DragObject.DragTarget as TWinControl, DragControl);
				}
			}
			return PropOK;
		}

		/// <summary>
		/// Ends the current drag; Drop says whether it is a drop or a cancel. Cancelling is set at
		/// once, so a call made while DragDone is already running returns at the first check. The
		/// drop counts as accepted only if ShouldFinishUndock agrees, Drop is true, and either a
		/// dock drag ended with no target or an active drag's leave message was accepted. State is
		/// cleared before the final drop or cancel message goes out, and Finished always reports
		/// the outcome.
		/// </summary>
		public static void DragDone(bool Drop)
		{
			DropFlag Flag = new DropFlag();
			Flag.Drop = Drop;
			TDragDockObject DockObject = null;
			bool Accepted = false;
			TDragMessage Message;
			TDragObject Save;
			TPoint DragPosition = default;
			if (DragObject == null || DragObject.Cancelling)
			{
				return;
			}
			try
			{
				DragSave = DragObject;
				try
				{
					DragObject.Cancelling = true;
					DragObject.FDropped = Flag.Drop;
					DragObject.ReleaseCapture(DragCapture);
					if (ActiveDrag == DragActionKind.dopDock)
					{
						DockObject = (TDragDockObject) DragObject;
						DockObject.EraseDragDockImage();
						// A dock drag with no target means the control will float.
						DockObject.Floating = DockObject.DragTarget == null;
					}
					if (DragObject.DragTarget != null && DragObject.DragTarget is TControl)
					{
						DragPosition = DragObject.DragTargetPos;
					}
					else
					{
						DragPosition = DragObject.DragPos;
					}
					// For a plain drag onto a target that answers the leave message with nonzero
					// and Drop true, all parts hold and Accepted is true. For a dock drag with no
					// target, Floating is true, so the leave message is not sent.
					Accepted = ShouldFinishUndock(ref Flag) && ((ActiveDrag == DragActionKind.dopDock && DockObject.Floating) || (ActiveDrag != DragActionKind.dopNone && DoDragOver(TDragMessage.dmDragLeave))) && Flag.Drop;
					if (ActiveDrag == DragActionKind.dopDock)
					{
						if (Accepted && DockObject.Floating)
						{
							TCustomForm ParentForm = Forms.GetParentForm(DockObject.Control, true);
							// Focus is taken off the control first when it is the active control
							// of its form, before the control floats.
							if (ParentForm != null && object.Equals(ParentForm.ActiveControl, DockObject.Control))
							{
								ParentForm.ActiveControl = null;
							}
							DragControl.FloatControl((TDragDockObject) DragObject);
						}
					}
					else if (DragImageList != null)
					{
						DragImageList.EndDrag();
					}
					else
					{
						Windows.SetCursor(DragSaveCursor);
					}
					// DragControl and DragObject are cleared before the final message, so handlers
					// run with no drag in progress; DragSave still refers to the object.
					DragControl = null;
					if (DragMsgRef != null)
					{
						DragMsgRef.Free();
						DragMsgRef = null;
					}
					DragObject = null;
					if (DragSave != null && DragSave.DragTarget != null)
					{
						Message = TDragMessage.dmDragDrop;
						// A cancel sends dmDragCancel and zeros the positions passed to the
						// message and to Finished.
						if (!Accepted)
						{
							Message = TDragMessage.dmDragCancel;
							DragSave.FDragPos.X = 0;
							DragSave.FDragPos.Y = 0;
							DragPosition.X = 0;
							DragPosition.Y = 0;
						}
						Save = DragSave;
						try
						{
							DragMessage(DragSave.DragHandle, Message, DragSave, DragSave.DragTarget, DragSave.DragPos);
						}
						finally
						{
							// A handler may clear DragSave; it is restored from Save so Finished
							// below can still run.
							if (DragSave == null)
							{
								DragSave = Save;
							}
						}
					}
				}
				finally
				{
					// Runs even when sending the final message throws: the qualifying site list is
					// freed, Cancelling is cleared, and the drag object's Finished gets the
					// target, position and result.
					QualifyingSites.Free();
					QualifyingSites = null;
					if (DragSave != null)
					{
						DragSave.Cancelling = false;
						DragSave.Finished(DragSave.DragTarget, DragPosition.X, DragPosition.Y, Accepted);
					}
					if (DragMsgRef != null)
					{
						DragMsgRef.Free();
						DragMsgRef = null;
					}
					DragObject = null;
				}
			}
			finally
			{
				// Resets the remaining drag state whatever happened above.
				DragControl = null;
				DragSave = null;
				ActiveDrag = DragActionKind.dopNone;
			}
		}

		/// <summary>
		/// Cancels a running drag as a non-drop; DragControl is cleared even when no drag object
		/// exists.
		/// </summary>
		public static void CancelDrag()
		{
			if (DragObject != null)
			{
				DragDone(false);
			}
			DragControl = null;
		}

		/// <summary>
		/// Returns the innermost registered window control under Pos by climbing from the window at
		/// that point through its parents, or null if none is registered. Unlike DragFindWindow it
		/// does not check which process owns the window.
		/// </summary>
		public static TWinControl FindVCLWindow([In] TPoint Pos)
		{
			TWinControl Result;
			IntPtr Handle = Windows.WindowFromPoint(Pos);
			Result = null;
			while (THandleHelper.op_Inequality(Handle, 0L))
			{
				Result = FindControl(Handle);
				if (Result != null)
				{
					break;
				}
				Handle = Windows.GetParent(Handle);
			}
			return Result;
		}

		/// <summary>
		/// Returns the child control under Pos inside the window control found there, or that
		/// window control itself when no child is hit; AllowDisabled decides whether disabled
		/// children count. Null when no registered window is under Pos.
		/// </summary>
		public static TControl FindDragTarget([In] TPoint Pos, bool AllowDisabled)
		{
			TWinControl CurrentControl;
			TControl Result = null;
			CurrentControl = FindVCLWindow(Pos);
			if (CurrentControl != null)
			{
				Result = CurrentControl;
				TControl C = CurrentControl.ControlAtPos(CurrentControl.ScreenToClient(Pos), AllowDisabled, false, false);
				if (C != null)
				{
					Result = C;
				}
			}
			return Result;
		}

		/// <summary>
		/// Appends Item, creating the list on first use.
		/// </summary>
		internal static void ListAdd(ref TList List, object Item)
		{
			if (List == null)
			{
				List = new TList();
			}
			List.Add(Item);
		}

		/// <summary>
		/// Removes Item and frees the list once it is empty, leaving the reference null so the next
		/// ListAdd creates a new one. List must not be null when called.
		/// </summary>
		internal static void ListRemove(ref TList List, object Item)
		{
			List.Remove(Item);
			if (List.Count == 0)
			{
				List.Free();
				List = null;
			}
		}

		/// <summary>
		/// Subtracting DX and DY from the origin moves later drawing by +DX, +DY: with the origin
		/// at (0, 0) and DX 10, the origin becomes (-10, 0) and a point drawn at x 0 lands at x 10.
		/// </summary>
		public static void MoveWindowOrg([THandle] IntPtr DC, int DX, int DY)
		{
			TPoint P;
			Windows.GetWindowOrgEx(DC, out P);
			Windows.SetWindowOrgEx(DC, P.X - DX, P.Y - DY, IntPtr.Zero);
		}

		/// <summary>
		/// Frees the device context of the first canvas in the list that can be locked, then stops.
		/// Canvases locked elsewhere are skipped. Unlock and the list unlock both still run through
		/// the finally blocks when the method returns from inside the loop.
		/// </summary>
		internal static void FreeDeviceContext()
		{
			TControlCanvas Canvas;
			int I;
			TList List = CanvasList.LockList();
			try
			{
				int Last = List.Count - 1;
				for (I = 0; I <= Last; I++)
				{
					Canvas = List[I] as TControlCanvas;
					if (Canvas.TryLock())
					{
						try
						{
							Canvas.FreeHandle();
							Elrevia.Delphi.Units.System.ExceptObject = null;
							return;
						}
						finally
						{
							Canvas.Unlock();
						}
					}
				}
			}
			finally
			{
				CanvasList.UnlockList();
			}
		}

		/// <summary>
		/// Frees the device context of every canvas that can be locked at the moment, walking from
		/// the end of the list while holding the list lock; canvases in use elsewhere keep their
		/// handles.
		/// </summary>
		internal static void FreeDeviceContexts()
		{
			int I;
			TControlCanvas Canvas;
			TList List = CanvasList.LockList();
			try
			{
				for (I = List.Count - 1; I >= 0; I--)
				{
					Canvas = List[I] as TControlCanvas;
					if (Canvas.TryLock())
					{
						try
						{
							Canvas.FreeHandle();
						}
						finally
						{
							Canvas.Unlock();
						}
					}
				}
			}
			finally
			{
				CanvasList.UnlockList();
			}
		}

		/// <summary>
		/// Wraps a native window procedure pointer in a managed delegate bound to a WndProcWrapper
		/// instance, which stays alive as long as the returned delegate.
		/// </summary>
		internal static TFNWndProc IntPtrToWndProc(IntPtr WndProc)
		{
			WndProcWrapper delegateHolder = new WndProcWrapper(WndProc);
			return new TFNWndProc(delegateHolder.WndProc);
		}

		/// <summary>
		/// Copies the class fields listed here; the menu name pointer is turned into a managed
		/// string, and fields not copied keep their default values.
		/// </summary>
		internal static tagWNDCLASS WndClassFromWndClassInfo(TWndClassInfo WndClassInfo)
		{
			tagWNDCLASS WndClass = default;
			WndClass.style = WndClassInfo.style;
			WndClass.cbClsExtra = WndClassInfo.cbClsExtra;
			WndClass.cbWndExtra = WndClassInfo.cbWndExtra;
			WndClass.hInstance = WndClassInfo.hInstance;
			WndClass.hIcon = WndClassInfo.hIcon;
			WndClass.hCursor = WndClassInfo.hCursor;
			WndClass.hbrBackground = WndClassInfo.hbrBackground;
			WndClass.lpszMenuName = Marshal.PtrToStringAuto(WndClassInfo.lpszMenuName);
			return WndClass;
		}

		/// <summary>
		/// Forwards a message to the control registered for ControlHandle, with 48128 added to the
		/// message number; for example message 273 is performed as 48401. Returns false without
		/// forwarding when the handle has no control.
		/// </summary>
		internal static bool DoControlMsg([THandle] IntPtr ControlHandle, ref object Message)
		{
			TMessage Msg;
			TWinControl Control;
			bool Result = false;
			Control = FindControl(ControlHandle);
			if (Control != null)
			{
				Msg = Messages.UnwrapMessage(Message);
				Msg.Result = Control.Perform((uint) (Msg.Msg + 48128), Msg.WParam, Msg.LParam);
				Result = true;
			}
			return Result;
		}

		/// <summary>
		/// Converts a client point to one relative to the window's top-left corner, including the
		/// frame: if client (0, 0) is at screen (108, 131) and the window rectangle starts at (100,
		/// 100), the result is (8, 31).
		/// </summary>
		internal static TPoint ClientToWindow([THandle] IntPtr Handle, int X, int Y)
		{
			TPoint Result;
			TRect R;
			TPoint P = new TPoint();
			P.X = X;
			P.Y = Y;
			Windows.ClientToScreen(Handle, ref P);
			Windows.GetWindowRect(Handle, out R);
			Result.X = P.X - R.Left;
			Result.Y = P.Y - R.Top;
			return Result;
		}

		/// <summary>
		/// Returns StartZone or the first following sibling whose Visible is true; null when the
		/// siblings run out, and null for a null start.
		/// </summary>
		internal static TDockZone NextVisibleZone(TDockZone StartZone)
		{
			TDockZone Result = StartZone;
			while (Result?.Visible == false)
			{
				Result = Result.FNextSibling;
			}
			return Result;
		}

		/// <summary>
		/// True when the parent zone has an orientation, or when the zone is the tree's top zone
		/// and has one itself.
		/// </summary>
		internal static bool IsOrientationSet(TDockZone Zone)
		{
			int I;
			if ((Zone.FParentZone == null || Zone.FParentZone.FOrientation == TDockOrientation.doNoOrient) && (!object.Equals(Zone.FTree.FTopZone, Zone) || Zone.FOrientation == TDockOrientation.doNoOrient))
			{
				I = 0;
			}
			else
			{
				I = 1;
			}
			return I != 0;
		}

		/// <summary>
		/// Runs only for Far East locales. It binds WINNLSEnableIME from USER32 once and loads
		/// imm32.dll once, binding the functions that SetImeMode and the Imm32 wrappers call. If
		/// the load fails IMM32DLL stays zero, and every wrapper then returns false or zero instead
		/// of calling. The process error mode is changed around the loading and restored in the
		/// finally block.
		/// </summary>
		internal static void InitIMM32()
		{
			if (SysUtils.SysLocale.FarEast)
			{
				int ErrMode = (int) Windows.SetErrorMode(32768);
				try
				{
					if (_WINNLSEnableIME == null)
					{
						IntPtr User32 = Windows.GetModuleHandle("USER32");
						object EnableIMEProc = _WINNLSEnableIME;
						WinUtils.BindProcAddress(ref EnableIMEProc, typeof(TFNWINNLSEnableIME), User32, "WINNLSEnableIME");
						_WINNLSEnableIME = EnableIMEProc as TFNWINNLSEnableIME;
					}
					if (THandleHelper.op_Equality(IMM32DLL, 0L))
					{
						IMM32DLL = Windows.LoadLibrary("imm32.dll");
						if (THandleHelper.op_Inequality(IMM32DLL, 0L))
						{
							// The safe handle lets DoneControls close the module.
							IMM32Handle = new TSafeModuleHandle(IMM32DLL);
							object GetContextProc = _ImmGetContext;
							WinUtils.BindProcAddress(ref GetContextProc, typeof(TFNImmGetContext), IMM32DLL, "ImmGetContext");
							_ImmGetContext = GetContextProc as TFNImmGetContext;
							object ReleaseContextProc = _ImmReleaseContext;
							WinUtils.BindProcAddress(ref ReleaseContextProc, typeof(TFNImmReleaseContext), IMM32DLL, "ImmReleaseContext");
							_ImmReleaseContext = ReleaseContextProc as TFNImmReleaseContext;
							object GetConversionStatusProc = _ImmGetConversionStatus;
							WinUtils.BindProcAddress(ref GetConversionStatusProc, typeof(TFNImmGetConversionStatus), IMM32DLL, "ImmGetConversionStatus");
							_ImmGetConversionStatus = GetConversionStatusProc as TFNImmGetConversionStatus;
							object SetConversionStatusProc = _ImmSetConversionStatus;
							WinUtils.BindProcAddress(ref SetConversionStatusProc, typeof(TFNImmSetConversionStatus), IMM32DLL, "ImmSetConversionStatus");
							_ImmSetConversionStatus = SetConversionStatusProc as TFNImmSetConversionStatus;
							object SetOpenStatusProc = _ImmSetOpenStatus;
							WinUtils.BindProcAddress(ref SetOpenStatusProc, typeof(TFNImmSetOpenStatus), IMM32DLL, "ImmSetOpenStatus");
							_ImmSetOpenStatus = SetOpenStatusProc as TFNImmSetOpenStatus;
							object SetCompositionWindowProc = _ImmSetCompositionWindow;
							WinUtils.BindProcAddress(ref SetCompositionWindowProc, typeof(TFNImmSetCompositionWindow), IMM32DLL, "ImmSetCompositionWindow");
							_ImmSetCompositionWindow = SetCompositionWindowProc as TFNImmSetCompositionWindow;
							object SetCompositionFontProc = _ImmSetCompositionFont;
							// The composition font and composition string functions are bound by
							// their W export names.
							WinUtils.BindProcAddress(ref SetCompositionFontProc, typeof(TFNImmSetCompositionFont), IMM32DLL, "ImmSetCompositionFontW");
							_ImmSetCompositionFont = SetCompositionFontProc as TFNImmSetCompositionFont;
							object GetCompositionStringProc = _ImmGetCompositionString;
							WinUtils.BindProcAddress(ref GetCompositionStringProc, typeof(TFNImmGetCompositionString), IMM32DLL, "ImmGetCompositionStringW");
							_ImmGetCompositionString = GetCompositionStringProc as TFNImmGetCompositionString;
							object IsIMEProc = _ImmIsIME;
							WinUtils.BindProcAddress(ref IsIMEProc, typeof(TFNImmIsIME), IMM32DLL, "ImmIsIME");
							_ImmIsIME = IsIMEProc as TFNImmIsIME;
							object NotifyIMEProc = _ImmNotifyIME;
							WinUtils.BindProcAddress(ref NotifyIMEProc, typeof(TFNImmNotifyIME), IMM32DLL, "ImmNotifyIME");
							_ImmNotifyIME = NotifyIMEProc as TFNImmNotifyIME;
						}
					}
				}
				finally
				{
					Windows.SetErrorMode((uint) ErrMode);
				}
			}
		}

		/// <summary>
		/// Returns false when WINNLSEnableIME was never bound; otherwise passes Enable as a
		/// LongBool of -1 or 0.
		/// </summary>
		public static bool Win32NLSEnableIME([THandle] IntPtr hWnd, bool Enable)
		{
			bool Result;
			if (_WINNLSEnableIME != null)
			{
				Result = _WINNLSEnableIME.Invoke(hWnd, (Elrevia.Delphi.LongBool) (Enable ? -1 : 0));
			}
			else
			{
				Result = false;
			}
			return Result;
		}

		/// <summary>
		/// Sets the input method state of a window. Nothing happens outside Far East locales or for
		/// imDontCare; imDisable only turns the IME off for the window. Other modes enable it, and
		/// when the library and an input context are available they set the open state and, for the
		/// remaining modes, the conversion bits, then write the status back and release the
		/// context.
		/// </summary>
		public static void SetImeMode([THandle] IntPtr hWnd, TImeMode Mode)
		{
			IntPtr ImmContext;
			uint Conversion = 0;
			uint Sentence = 0;
			if (!SysUtils.SysLocale.FarEast || Mode == TImeMode.imDontCare)
			{
				return;
			}
			if (Mode == TImeMode.imDisable)
			{
				Win32NLSEnableIME(hWnd, false);
				return;
			}
			Win32NLSEnableIME(hWnd, true);
			if (THandleHelper.op_Equality(IMM32DLL, 0L))
			{
				return;
			}
			ImmContext = _ImmGetContext.Invoke(hWnd);
			if (THandleHelper.op_Equality(ImmContext, 0L))
			{
				return;
			}
			// Reads the current conversion and sentence values so they are written back unchanged
			// for imClose and imOpen.
			_ImmGetConversionStatus.Invoke(ImmContext, ref Conversion, ref Sentence);
			switch (Mode)
			{
			case TImeMode.imClose:
				{
					_ImmSetOpenStatus.Invoke(ImmContext, false);
					break;
				}
			case TImeMode.imOpen:
				{
					_ImmSetOpenStatus.Invoke(ImmContext, true);
					break;
				}
			default:
				{
					_ImmSetOpenStatus.Invoke(ImmContext, true);
					_ImmGetConversionStatus.Invoke(ImmContext, ref Conversion, ref Sentence);
					// The mask 4294967284 clears the bits worth 1, 2 and 8 and keeps the rest,
					// then the table entry is ORed in. Mode ordinal 4 uses ImeModeBits[0] and
					// ordinal 11 the last entry.
					Conversion = Conversion & 4294967284u | ImeModeBits[(int) Mode - 4];
					break;
				}
			}
			_ImmSetConversionStatus.Invoke(ImmContext, Conversion, Sentence);
			_ImmReleaseContext.Invoke(hWnd, ImmContext);
		}

		/// <summary>
		/// Returns the window's input context, or zero when imm32.dll is not loaded.
		/// </summary>
		[return: THandle]
		public static IntPtr Imm32GetContext([THandle] IntPtr hWnd)
		{
			IntPtr Result;
			if (THandleHelper.op_Inequality(IMM32DLL, 0L))
			{
				Result = _ImmGetContext.Invoke(hWnd);
			}
			else
			{
				Result = IntPtr.Zero;
			}
			return Result;
		}

		/// <summary>
		/// Returns false without calling when imm32.dll is not loaded; the same guard applies to
		/// each wrapper below.
		/// </summary>
		public static bool Imm32ReleaseContext([THandle] IntPtr hWnd, [THandle] IntPtr hImc)
		{
			bool Result;
			if (THandleHelper.op_Inequality(IMM32DLL, 0L))
			{
				Result = _ImmReleaseContext.Invoke(hWnd, hImc);
			}
			else
			{
				Result = false;
			}
			return Result;
		}

		public static bool Imm32SetCompositionWindow([THandle] IntPtr hImc, tagCOMPOSITIONFORM lpCompForm)
		{
			bool Result;
			if (THandleHelper.op_Inequality(IMM32DLL, 0L))
			{
				Result = _ImmSetCompositionWindow.Invoke(hImc, ref lpCompForm);
			}
			else
			{
				Result = false;
			}
			return Result;
		}

		public static bool Imm32SetCompositionFont([THandle] IntPtr hImc, ref tagLOGFONT lpLogfont)
		{
			bool Result;
			if (THandleHelper.op_Inequality(IMM32DLL, 0L))
			{
				Result = _ImmSetCompositionFont.Invoke(hImc, ref lpLogfont);
			}
			else
			{
				Result = false;
			}
			return Result;
		}

		public static bool Imm32IsIME([THandle] IntPtr hKl)
		{
			bool Result;
			if (THandleHelper.op_Inequality(IMM32DLL, 0L))
			{
				Result = _ImmIsIME.Invoke(hKl);
			}
			else
			{
				Result = false;
			}
			return Result;
		}

		public static bool Imm32NotifyIME([THandle] IntPtr hImc, uint dwAction, uint dwIndex, uint dwValue)
		{
			bool Result;
			if (THandleHelper.op_Inequality(IMM32DLL, 0L))
			{
				Result = _ImmNotifyIME.Invoke(hImc, dwAction, dwIndex, dwValue);
			}
			else
			{
				Result = false;
			}
			return Result;
		}

		/// <summary>
		/// Frees what InitControls created, setting each reference to null, and closes the imm32
		/// module handle if one was made. FreeAndNil needs an object reference, so FlagControl goes
		/// through a local and is then cast back.
		/// </summary>
		internal static void DoneControls()
		{
			object FlagObject = FlagControl;
			SysUtils.FreeAndNil(ref FlagObject);
			FlagControl = FlagObject as TControl;
			Forms.Application.Free();
			Forms.Application = null;
			Forms.Screen.Free();
			Forms.Screen = null;
			Mouse.Free();
			Mouse = null;
			CanvasList.Free();
			CanvasList = null;
			if (IMM32Handle != null)
			{
				IMM32Handle.Close();
			}
		}

		/// <summary>
		/// Registered on the current AppDomain's DomainUnload event in InitControls, so teardown
		/// runs when the domain unloads.
		/// </summary>
		internal static void AppDomainUnload(object Sender, EventArgs E)
		{
			DoneControls();
		}

		/// <summary>
		/// Creates the shared objects in order: the canvas list, the IME bindings, the mouse, the
		/// screen, the application with hints on, and FlagControl. It then registers the unload
		/// handler and the cursor name converters, and binds AnimateWindow when USER32 is loaded.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.Assert, UnmanagedCode = true)]
		internal static void InitControls()
		{
			CanvasList = new TThreadList();
			InitIMM32();
			Mouse = new TMouse();
			Forms.Screen = new TScreen(null);
			Forms.Application = new TApplication(null);
			Forms.Application.ShowHint = true;
			FlagControl = new TControl(null);
			IntPtr User32 = Windows.GetModuleHandle("USER32");
			AppDomain.CurrentDomain.DomainUnload += new EventHandler(AppDomainUnload);
			Classes.RegisterIntegerConsts(typeof(TCursor), new TIdentToInt(IdentToCursor), new TIntToIdent(CursorToIdent));
			if (THandleHelper.op_Inequality(User32, 0L))
			{
				object AnimateProc = AnimateWindowProc;
				WinUtils.BindProcAddress(ref AnimateProc, typeof(TAnimateWindowProc), User32, "AnimateWindow");
				AnimateWindowProc = AnimateProc as TAnimateWindowProc;
				// SupportsAnimateWindow lets callers test for the function before calling
				// AnimateWindowProc.
				SupportsAnimateWindow = AnimateWindowProc != null;
			}
		}

		/// <summary>
		/// The low byte of GetVersion, the major version, being at least 4 turns NewStyleControls
		/// on; then the shared objects are created and NullDockSite last.
		/// </summary>
		public static void InitControlDefaults()
		{
			NewStyleControls = (byte) Windows.GetVersion() >= 4;
			InitControls();
			NullDockSite = new TWinControl(null);
		}
	}
}
