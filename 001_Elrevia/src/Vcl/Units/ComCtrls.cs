/*
 * Holds the shared static state for the common-controls unit: two conversion formats, message
 * identifiers that depend on the system character size, and two message hooks on the current
 * thread that make a toolbar behave like a menu bar. The static constructor assigns defaults, runs
 * the class constructors of the units it depends on, registers Finalization, and last calls
 * ComCtrlsInitialization, which may replace the message identifiers. While a toolbar menu is open,
 * InitToolMenuHooks installs ToolMenuGetMsgHook, which reacts to keys, menu selection and mouse
 * moves and uses FindNextMenuButton to switch to a neighbouring button. ReleaseToolMenuHooks
 * removes the hook and clears the shared fields, and the key hook pair works the same way around
 * MenuToolBar2.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl;
using Elrevia.Vcl.Units;
namespace Elrevia.Vcl.Units
{
	sealed public  class ComCtrls
	{
		/// <summary>
		/// Lists, as private fields, one entry for each type that belongs to this unit.
		/// </summary>
		sealed class UnitTypes
		{
			private THitTest THitTest;
			private THitTests THitTests;
			private TTabChangingEvent TTabChangingEvent;
			private TTabPosition TTabPosition;
			private TTabStyle TTabStyle;
			private TDrawTabEvent TDrawTabEvent;
			private TTabGetImageEvent TTabGetImageEvent;
			private TCustomTabControl TCustomTabControl;
			private TTabSheet TTabSheet;
			private TPageControl TPageControl;
			private TCustomDrawTarget TCustomDrawTarget;
			private TCustomDrawStage TCustomDrawStage;
			private TCustomDrawState TCustomDrawState;
			private TSortType TSortType;
			private byte[] TConversionBuffer;
			private TConversion TConversion;
			private TConversionFormat TConversionFormat;
			private TListGroupState TListGroupState;
			private TListGroupStateSet TListGroupStateSet;
			private TListGroup TListGroup;
			private TListGroups TListGroups;
			private TListColumn TListColumn;
			private TListColumns TListColumns;
			private TDisplayCode TDisplayCode;
			private TListItem TListItem;
			private TListItems TListItems;
			private TIconArrangement TIconArrangement;
			private TIconOptions TIconOptions;
			private TOwnerDrawState TOwnerDrawState;
			private TListArrangement TListArrangement;
			private TViewStyle TViewStyle;
			private TItemState TItemState;
			private TItemStates TItemStates;
			private TItemChange TItemChange;
			private TItemFind TItemFind;
			private TSearchDirection TSearchDirection;
			private TListHotTrackStyle TListHotTrackStyle;
			private TListHotTrackStyles TListHotTrackStyles;
			private TItemRequests TItemRequests;
			private TItemRequest TItemRequest;
			private TLVDeletedEvent TLVDeletedEvent;
			private TLVEditingEvent TLVEditingEvent;
			private TLVEditedEvent TLVEditedEvent;
			private TLVChangeEvent TLVChangeEvent;
			private TLVChangingEvent TLVChangingEvent;
			private TLVColumnClickEvent TLVColumnClickEvent;
			private TLVColumnRClickEvent TLVColumnRClickEvent;
			private TLVCompareEvent TLVCompareEvent;
			private TLVNotifyEvent TLVNotifyEvent;
			private TLVSelectItemEvent TLVSelectItemEvent;
			private TLVCheckedItemEvent TLVCheckedItemEvent;
			private TLVDrawItemEvent TLVDrawItemEvent;
			private TLVCustomDrawEvent TLVCustomDrawEvent;
			private TLVCustomDrawItemEvent TLVCustomDrawItemEvent;
			private TLVCustomDrawSubItemEvent TLVCustomDrawSubItemEvent;
			private TLVAdvancedCustomDrawEvent TLVAdvancedCustomDrawEvent;
			private TLVAdvancedCustomDrawItemEvent TLVAdvancedCustomDrawItemEvent;
			private TLVAdvancedCustomDrawSubItemEvent TLVAdvancedCustomDrawSubItemEvent;
			private TLVOwnerDataEvent TLVOwnerDataEvent;
			private TLVOwnerDataFindEvent TLVOwnerDataFindEvent;
			private TLVOwnerDataHintEvent TLVOwnerDataHintEvent;
			private TLVOwnerDataStateChangeEvent TLVOwnerDataStateChangeEvent;
			private TLVSubItemImageEvent TLVSubItemImageEvent;
			private TLVInfoTipEvent TLVInfoTipEvent;
			private TLVCreateItemClassEvent TLVCreateItemClassEvent;
			private TLVCompareProc TLVCompareProc;
			private TCustomListView TCustomListView;
			private TListView TListView;
			private System.Object TAnimateResId;
			private TToolButtonStyle TToolButtonStyle;
			private TToolButtonActionLink TToolButtonActionLink;
			private TToolButton TToolButton;
			private TTBCustomDrawFlags TTBCustomDrawFlags;
			private TTBGradientDrawingOptions TTBGradientDrawingOptions;
			private TTBDrawingStyle TTBDrawingStyle;
			private TTBCustomDrawEvent TTBCustomDrawEvent;
			private TTBCustomDrawBtnEvent TTBCustomDrawBtnEvent;
			private TTBAdvancedCustomDrawEvent TTBAdvancedCustomDrawEvent;
			private TTBAdvancedCustomDrawBtnEvent TTBAdvancedCustomDrawBtnEvent;
			private TTBCustomizeQueryEvent TTBCustomizeQueryEvent;
			private TTBNewButtonEvent TTBNewButtonEvent;
			private TTBButtonEvent TTBButtonEvent;
			private TToolBar TToolBar;
			private TComboBoxExStyle TComboBoxExStyle;
			private TComboBoxExStyleEx TComboBoxExStyleEx;
			private TComboBoxExStyles TComboBoxExStyles;
			private TAutoCompleteOption TAutoCompleteOption;
			private TAutoCompleteOptions TAutoCompleteOptions;
		}
		
		/// <summary>
		/// Both formats are filled in the static constructor and then added to
		/// ConversionFormatList.
		/// </summary>
		internal static TConversionFormat RTFConversionFormat;
		internal static TConversionFormat TextConversionFormat;
		/// <summary>
		/// Zero means the version has not been read yet; GetComCtlVersion fills and caches it.
		/// </summary>
		internal static int ComCtlVersion;
		/// <summary>
		/// Built in ComCtrlsInitialization with the text format at index 0 and the RTF format at
		/// index 1.
		/// </summary>
		internal static TList ConversionFormatList;
		/// <summary>
		/// These message identifiers get default values in the static constructor, and
		/// InitializeMessages swaps in a second set when the system character size is 1, so callers
		/// should send these fields rather than fixed numbers.
		/// </summary>
		internal static int _HDM_INSERTITEM;
		internal static int _HDM_SETITEM;
		internal static int _SB_SETTEXT;
		internal static int _TCM_GETITEM;
		internal static int _TCM_SETITEM;
		internal static int _TCM_INSERTITEM;
		internal static int _TB_SAVERESTORE;
		internal static int _TB_ADDSTRING;
		internal static int _TB_SETBUTTONINFO;
		internal static int _TB_INSERTBUTTON;
		internal static int _CBEM_GETITEM;
		internal static int _CBEM_INSERTITEM;
		internal static int _CBEM_SETITEM;
		internal static int _ACM_OPEN;
		internal static int _RB_INSERTBAND;
		internal static int _RB_SETBANDINFO;
		internal static int _RB_GETBANDINFO;
		internal static bool Painting;
		/// <summary>
		/// Each entry is a distinct single bit, so any selection of entries can be ORed into one
		/// mask.
		/// </summary>
		internal static readonly ushort[] ButtonStates = new ushort[] {1, 2, 4, 8, 16, 32, 64, 128};
		internal static readonly ushort[] ButtonStyles = new ushort[] {0, 2, 8, 1, 1, 64};
		internal static IntPtr ToolMenuHook;
		/// <summary>
		/// Makes the message hook post its first message only once per hook session;
		/// ReleaseToolMenuHooks clears it for the next session.
		/// </summary>
		internal static bool InitDone;
		/// <summary>
		/// Toolbar whose menu is open; the message hook and FindNextMenuButton read it, so it must
		/// be set before the hook sees messages.
		/// </summary>
		internal static TToolBar MenuToolBar;
		internal static TToolBar MenuToolBar2;
		/// <summary>
		/// Index of the toolbar button whose menu is open; ReleaseToolMenuHooks resets it to -1.
		/// </summary>
		internal static int MenuButtonIndex;
		/// <summary>
		/// Updated from menu-selection messages; the hook uses it to pick right-to-left key
		/// swapping and to decide whether a key moves to another button.
		/// </summary>
		internal static TMenuItem LastMenuItem;
		/// <summary>
		/// Mouse moves only count when the point differs from this one, so the cursor position
		/// recorded at hook start does not trigger a switch.
		/// </summary>
		internal static TPoint LastMousePos;
		/// <summary>
		/// While true, a menu-close selection does not cancel the toolbar menu; it is set when the
		/// hook switches buttons itself or on key 27.
		/// </summary>
		internal static bool StillModal;
		/// <summary>
		/// Held in a static field and passed to SetWindowsHookEx by InitToolMenuHooks.
		/// </summary>
		internal static TFNMsgHookProc ToolMenuHookProc = new TFNMsgHookProc(ToolMenuGetMsgHook);
		/// <summary>
		/// NormalArrowKeys and ReversedArrowKeys hold the same two key codes in opposite order.
		/// </summary>
		internal static readonly ushort[] NormalArrowKeys = new ushort[] {37, 39};
		internal static readonly ushort[] ReversedArrowKeys = new ushort[] {39, 37};
		internal static IntPtr ToolMenuKeyHook;
		internal static TFNMsgHookProc ToolMenuKeyHookProc = new TFNMsgHookProc(ToolMenuKeyMsgHook);
		/// <summary>
		/// Maps each index to itself.
		/// </summary>
		internal static readonly int[] ColorIndex = new int[] {0, 1, 2, 3, 4, 5};
		static ComCtrls()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(ComCtrls).TypeHandle));
			// The two formats share one conversion class and differ only in their extension.
			TConversionFormat RTFFormat;
			RTFFormat.ConversionClass = TConversion.ConversionClass.Instance;
			RTFFormat.Extension = "rtf";
			RTFConversionFormat = RTFFormat;
			TConversionFormat TextFormat;
			TextFormat.ConversionClass = TConversion.ConversionClass.Instance;
			TextFormat.Extension = "txt";
			TextConversionFormat = TextFormat;
			// Defaults for the message identifiers; they must be set here, before
			// ComCtrlsInitialization runs, because InitializeMessages overwrites them only when
			// the character size is 1 and otherwise leaves these values.
			_HDM_INSERTITEM = 4618;
			_HDM_SETITEM = 4620;
			_SB_SETTEXT = 1035;
			_TCM_GETITEM = 4924;
			_TCM_SETITEM = 4925;
			_TCM_INSERTITEM = 4926;
			_TB_SAVERESTORE = 1100;
			_TB_ADDSTRING = 1101;
			_TB_SETBUTTONINFO = 1088;
			_TB_INSERTBUTTON = 1091;
			_CBEM_GETITEM = 1037;
			_CBEM_INSERTITEM = 1035;
			_CBEM_SETITEM = 1036;
			_ACM_OPEN = 1127;
			_RB_INSERTBAND = 1034;
			_RB_SETBANDINFO = 1035;
			_RB_GETBANDINFO = 1052;
			Painting = false;
			InitDone = false;
			// Runs the class constructors of the units used here, so their static state exists
			// before the initialization below.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Elrevia.Delphi.Units.System).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(ActiveX).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Messages).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Windows).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(SysUtils).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(CommCtrl).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Classes).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Controls).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Forms).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Menus).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Graphics).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(StdCtrls).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(RichEdit).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Elrevia.Vcl.Units.ToolWin).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(ImgList).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(ShlObj).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Types).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Variants).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(ActnList).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(WinUtils).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Consts).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(RTLConsts).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(ComStrs).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(StdActns).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Themes).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(UxTheme).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(StrUtils).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(CommDlg).TypeHandle));

			// Registers the empty Finalization with the runtime unit's finalization list.
			Elrevia.Delphi.Units.System.RegisterFinalization(new Elrevia.Delphi._FinalizeHandler(ComCtrls.Finalization));
			 ComCtrlsInitialization();
		}
		
		/// <summary>
		/// Fills the size and class mask of the INITCOMMONCONTROLSEX structure and asks comctl32 to
		/// load those classes. If that call fails, the older InitCommonControls is still called as
		/// a fallback, but the method still returns false.
		/// </summary>
		public static bool InitCommonControl([In] int CC)
		{
			bool Result;
			tagINITCOMMONCONTROLSEX ICC;
			// The size comes from Marshal.SizeOf so it matches the marshalled layout the native
			// call expects.
			ICC.dwSize = ((uint)(System.Runtime.InteropServices.Marshal.SizeOf(typeof(tagINITCOMMONCONTROLSEX))));
			ICC.dwICC = ((uint)CC);
			Result =  ((uint)(int)Elrevia.Vcl.Units.CommCtrl.InitCommonControlsEx(ref ICC) != 0);
			if ((!Result))
			{
				Elrevia.Vcl.Units.CommCtrl.InitCommonControls();
			}
			return Result;
		}
		
		/// <summary>
		/// Turns a false result from InitCommonControl into an EComponentError carrying the
		/// sInvalidComCtl32 resource string, so it throws even when the fallback call ran.
		/// </summary>
		public static void CheckCommonControl([In] int CC)
		{
			if ((!ComCtrls.InitCommonControl(CC)))
			{
				throw EComponentError.CreateRes(EComponentError.ComponentErrorClass.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(ComStrs), "Elrevia.Vcl.ComStrs:sInvalidComCtl32"));
			}
		}
		
		/// <summary>
		/// Reads the file version of comctl32.dll once and caches it in ComCtlVersion. Because zero
		/// marks an empty cache, a version read of 0 is fetched again on every call.
		/// </summary>
		[FileIOPermission(SecurityAction.LinkDemand, Unrestricted=true)]
		public static int GetComCtlVersion()
		{
			if (ComCtlVersion == 0)
			{
				ComCtlVersion = ((int)SysUtils.GetFileVersion("comctl32.dll"));
			}
			return ComCtlVersion;
		}
		
		/// <summary>
		/// Sets or clears the bits of Value in the window style read through index -16. Nothing
		/// happens when the control has no window handle yet, so the change is not stored for a
		/// later handle. Example: style 0x30 with Value 0x10 gives 0x20 when UseStyle is false and
		/// stays 0x30 when it is true.
		/// </summary>
		internal static void SetComCtlStyle(TWinControl Ctl, int Value, bool UseStyle)
		{
			if (Ctl.HandleAllocated())
			{
				int NewStyle;
				NewStyle = ((int)THandleHelper.op_Implicit(Windows.GetWindowLong(Ctl.Handle, -16)));
				if ((!UseStyle))
				{
					NewStyle = (NewStyle & ~Value);
				}
				else
				{
					NewStyle = (NewStyle | Value);
				}
				Windows.SetWindowLong(Ctl.Handle, -16, THandleHelper.op_Implicit(NewStyle));
			}
		}
		
		/// <summary>
		/// Wraps the message S in an EListError and throws it.
		/// </summary>
		internal static void TabControlError([In] string S)
		{
			throw new EListError(S);
		}
		
		internal static TToolButton FindNextMenuButton([In] bool Forward)
		{
			TToolButton Result;
			int I;
			TToolBar TB;
			TB = MenuToolBar;
			if (TB != null)
			{
				int StartIndex;
				int Count;
				StartIndex = MenuButtonIndex;
				I = StartIndex;
				Count = TB.ButtonCount;
				if (Forward)
				{
					do
					{
						if (I == (Count - 1))
						{
							I = 0;
						}
						else
						{
							I = (I + 1);
						}
						Result = TB[I];
						if (Result.Visible && Result.Enabled && Result.Grouped)
						{
							return Result;
						}
					} while (I != StartIndex);
				}
				else
				{
					do
					{
						if (I == 0)
						{
							I = (Count - 1);
						}
						else
						{
							I = (I - 1);
						}
						Result = TB[I];
						if (Result.Visible && Result.Enabled && Result.Grouped)
						{
							return Result;
						}
					} while (I != StartIndex);
				}
			}
			Result = null;
			return Result;
		}
		
		/// <summary>
		/// Message hook for an open toolbar menu. It first swaps key codes 37 and 39 for
		/// right-to-left menus, then passes the message on, and only when the next hook returns
		/// zero and Code is 2 does it react. It reacts to key, menu-selection and mouse messages by
		/// updating LastMenuItem, StillModal or the menu result, or by choosing a neighbouring
		/// toolbar button to open.
		/// </summary>
		[return : THandle]
		internal static IntPtr ToolMenuGetMsgHook([In] int Code, [THandle, In] IntPtr WParam, [THandle, In] IntPtr lParam)
		{
			IntPtr Result;
			tagMSG Msg;
			TControl HintControl;
			// Copies the message out of the structure lParam points to; changes are written back
			// to that memory explicitly.
			Msg = ((tagMSG)(Marshal.PtrToStructure(THandleHelper.op_Implicit(lParam), typeof(tagMSG))));
			if (LastMenuItem != null)
			{
				TMenu Menu;
				Menu = LastMenuItem.GetParentMenu();
				if (Menu != null)
				{
					// The swap changes both the local copy and the stored wParam, so later hooks
					// and the switch below see the reversed key.
					if (Menu.IsRightToLeft())
					{
						if ((THandleHelper.op_Equality(Msg.wParam, 37)))
						{
							Msg.wParam = ((System.IntPtr)THandleHelper.op_Implicit((Byte)39));
							Marshal.WriteInt32((System.Object)(lParam), (int)Marshal.OffsetOf(typeof(tagMSG), "wParam"), (int)THandleHelper.op_Implicit(Msg.wParam));
						}
						else
						{
							if ((THandleHelper.op_Equality(Msg.wParam, 39)))
							{
								Msg.wParam = ((System.IntPtr)THandleHelper.op_Implicit((Byte)37));
								Marshal.WriteInt32((System.Object)(lParam), (int)Marshal.OffsetOf(typeof(tagMSG), "wParam"), (int)THandleHelper.op_Implicit(Msg.wParam));
							}
						}
					}
				}
			}
			// The next hook is called before any reaction, and its result is what this hook
			// returns on every path.
			Result = Windows.CallNextHookEx(ToolMenuHook, Code, WParam, lParam);
			if ((!THandleHelper.op_Inequality(Result, 0)
						&& Code == 2))
			{
				HintControl = null;
				// Posts one key message with code 40 to the menu window the first time the hook
				// reacts in a session.
				if (InitDone == false)
				{
					InitDone = true;
					Windows.PostMessage(Msg.hwnd, 256, THandleHelper.op_Implicit((Byte)40), System.IntPtr.Zero);
				}
				switch (Msg.message)
				{
					// Key 13 records a menu result and key 27 sets StillModal. Other keys can move
					// to a neighbouring button: 39 moves forward only when the last item has no
					// sub-items, and 37 moves back only when the item belongs to a TPopupMenu.
					case 256:
						if ((THandleHelper.op_Equality(Msg.wParam, 13)))
						{
							MenuToolBar.FMenuResult = true;
						}
						else
						{
							if ((THandleHelper.op_Equality(Msg.wParam, 27)))
							{
								StillModal = true;
							}
							else
							{
								if (LastMenuItem != null)
								{
									if ((THandleHelper.op_Equality(Msg.wParam, 39)
												&& (LastMenuItem.Count == 0)))
									{
										HintControl = FindNextMenuButton(true);
									}
									else
									{
										if ((THandleHelper.op_Equality(Msg.wParam, 37)
													&& LastMenuItem.GetParentComponent() is TPopupMenu))
										{
											HintControl = FindNextMenuButton(false);
										}
										else
										{
											HintControl = null;
										}
									}
									if (HintControl != null)
									{
										TPoint p;
										p = HintControl.ClientToScreen(Types.Point(0, 0));
									}
								}
							}
						}
						break;
					// Key code 18 cancels the toolbar menu at once and returns, skipping the
					// button switch below.
					case 260:
						if ((THandleHelper.op_Equality(Msg.wParam, 18)))
						{
							MenuToolBar.CancelMenu();
							return Result;
						}
						break;
					// A high word of 65535 with a zero lParam closes the menu; it is cancelled
					// unless StillModal is set, and the method returns early. Any other selection
					// clears StillModal and looks up the selected item.
					case 287:
						if (((((ushort)(((uint)THandleHelper.op_Implicit(Msg.wParam)) >> 16)) == 65535)
									&& THandleHelper.op_Equality(Msg.lParam, 0)))
						{
							if (StillModal == false)
							{
								MenuToolBar.CancelMenu();
							}
							return Result;
						}
						else
						{
							StillModal = false;
							TFindItemKind Kind;
							Kind = TFindItemKind.fkCommand;
							// Bit 16 of the high word marks the selection as a submenu, so the
							// item is found by the handle from GetSubMenu at the low-word
							// position; otherwise the low word is the command id.
							if ((((ushort)(((uint)THandleHelper.op_Implicit(Msg.wParam)) >> 16)) & 16) != 0)
							{
								Kind = TFindItemKind.fkHandle;
							}
							int Value;
							if (Kind == TFindItemKind.fkHandle)
							{
								Value = ((int)THandleHelper.op_Implicit(Windows.GetSubMenu(Msg.lParam, ((ushort)THandleHelper.op_Implicit(Msg.wParam)))));
							}
							else
							{
								Value = ((int)((ushort)THandleHelper.op_Implicit(Msg.wParam)));
							}
							LastMenuItem = MenuToolBar.FTempMenu.FindItem(Value, Kind);
						}
						break;
					// Finds the control under the cursor only when the point has changed since the
					// last move.
					case 512:
						TPoint hp;
						hp = Msg.pt;
						if (hp.X != LastMousePos.X
							|| hp.Y != LastMousePos.Y)
						{
							HintControl = Controls.FindDragTarget(hp, false);
							LastMousePos = hp;
						}
						break;
				}
				// Switches to the chosen button only when it is a grouped toolbar button other
				// than the current one and its parent has a window handle. StillModal is set and
				// FCaptureChangeCancels cleared before the two ClickButton calls on that button.
				if ((HintControl != null)
							&& HintControl is TToolButton)
				{
					TToolButton HintButton;
					HintButton = ((TToolButton)HintControl);
					if ((HintButton.Index != MenuButtonIndex)
								&& (HintButton.Grouped
								&& (HintButton.Parent != null
								&& HintButton.Parent.HandleAllocated())))
					{
						StillModal = true;
						MenuToolBar.FCaptureChangeCancels = false;
						MenuToolBar.ClickButton(HintControl as TToolButton);
						MenuToolBar.ClickButton(HintControl as TToolButton);
					}
				}
			}
			return Result;
		}
		
		/// <summary>
		/// Starts a toolbar-menu session: clears StillModal, records the cursor position, and
		/// installs the message hook for the current thread unless one is already installed.
		/// </summary>
		internal static void InitToolMenuHooks()
		{
			StillModal = false;
			Windows.GetCursorPos(out LastMousePos);
			if (THandleHelper.op_Equality(ToolMenuHook, 0))
			{
				ToolMenuHook = Windows.SetWindowsHookEx(-1, (ComCtrls.ToolMenuHookProc == null ? null : new TFNHookProc(ComCtrls.ToolMenuHookProc.Invoke)), System.IntPtr.Zero, Windows.GetCurrentThreadId());
			}
		}
		
		/// <summary>
		/// Removes the message hook if present and resets every field the hook reads, including
		/// MenuButtonIndex to -1 and InitDone to false, so the next session starts fresh.
		/// </summary>
		internal static void ReleaseToolMenuHooks()
		{
			if (THandleHelper.op_Inequality(ToolMenuHook, 0))
			{
				Windows.UnhookWindowsHookEx(ToolMenuHook);
			}
			ToolMenuHook = System.IntPtr.Zero;
			LastMenuItem = null;
			MenuToolBar = null;
			MenuButtonIndex = -1;
			InitDone = false;
		}
		
		/// <summary>
		/// Key hook around MenuToolBar2, acting only when Code is 0. Message 45057 cancels that
		/// toolbar's menu and message 273 removes this hook. Other listed key messages are
		/// redirected to MenuToolBar2's window while the menu message hook is not installed.
		/// </summary>
		[return : THandle]
		internal static IntPtr ToolMenuKeyMsgHook([In] int Code, [THandle, In] IntPtr WParam, [THandle, In] IntPtr lParam)
		{
			tagMSG Msg;
			Msg = ((tagMSG)(Marshal.PtrToStructure(THandleHelper.op_Implicit(lParam), typeof(tagMSG))));
			if (Code == 0)
			{
				// MenuToolBar2 must still be set here, because this branch calls into it without a
				// null check.
				if (Msg.message == 45057)
				{
					MenuToolBar2.CancelMenu();
				}
				else
				{
					if (Msg.message == 273)
					{
						ReleaseToolMenuKeyHooks();
					}
					else
					{
						// Redirection happens only while ToolMenuHook is zero, so the two hooks do
						// not both handle the same keys.
						if (THandleHelper.op_Equality(ToolMenuHook, 0))
						{
							if (Msg.message == 258
										|| (Msg.message == 256
										|| (Msg.message == 257
										|| (Msg.message == 260
										|| Msg.message == 261))))
							{
								Msg.hwnd = MenuToolBar2.Handle;
							}
						}
						// Writes the possibly changed message back into lParam's memory, so the
						// window that later receives it is the one set above.
						Marshal.StructureToPtr((System.Object)(Msg), THandleHelper.op_Implicit(lParam), false);
					}
				}
			}
			// Passes every message on to the next hook, whether or not it was changed.
			return Windows.CallNextHookEx(ToolMenuKeyHook, Code, WParam, lParam);
		}
		
		/// <summary>
		/// Installs the key hook for the current thread once; a second call while it is installed
		/// does nothing.
		/// </summary>
		internal static void InitToolMenuKeyHooks()
		{
			if (THandleHelper.op_Equality(ToolMenuKeyHook, 0))
			{
				ToolMenuKeyHook = Windows.SetWindowsHookEx(3, (ComCtrls.ToolMenuKeyHookProc == null ? null : new TFNHookProc(ComCtrls.ToolMenuKeyHookProc.Invoke)), System.IntPtr.Zero, Windows.GetCurrentThreadId());
			}
		}
		
		/// <summary>
		/// Removes the key hook if present and clears the handle and MenuToolBar2.
		/// </summary>
		internal static void ReleaseToolMenuKeyHooks()
		{
			if (THandleHelper.op_Inequality(ToolMenuKeyHook, 0))
			{
				Windows.UnhookWindowsHookEx(ToolMenuKeyHook);
			}
			ToolMenuKeyHook = System.IntPtr.Zero;
			MenuToolBar2 = null;
		}
		
		/// <summary>
		/// Replaces the default message identifiers with the second set when the system default
		/// character size is 1 byte; otherwise the defaults from the static constructor stay.
		/// </summary>
		internal static void InitializeMessages()
		{
			if (System.Runtime.InteropServices.Marshal.SystemDefaultCharSize == 1)
			{
				_HDM_INSERTITEM = 4609;
				_HDM_SETITEM = 4612;
				_SB_SETTEXT = 1025;
				_TCM_GETITEM = 4869;
				_TCM_SETITEM = 4870;
				_TCM_INSERTITEM = 4871;
				_TB_SAVERESTORE = 1050;
				_TB_ADDSTRING = 1052;
				_TB_SETBUTTONINFO = 1090;
				_TB_INSERTBUTTON = 1045;
				_CBEM_GETITEM = 1028;
				_CBEM_INSERTITEM = 1025;
				_CBEM_SETITEM = 1029;
				_ACM_OPEN = 1124;
				_RB_INSERTBAND = 1025;
				_RB_SETBANDINFO = 1030;
				_RB_GETBANDINFO = 1053;
			}
		}
		
		/// <summary>
		/// Registered from the static constructor; its body is empty.
		/// </summary>
		public static void Finalization()
		{
		}
		
		/// <summary>
		/// Builds the conversion format list and then settles the message identifiers; the static
		/// constructor calls it last.
		/// </summary>
		public static void ComCtrlsInitialization()
		{
			ConversionFormatList = new TList();
			ConversionFormatList.Add(ComCtrls.TextConversionFormat);
			ConversionFormatList.Add(ComCtrls.RTFConversionFormat);
			ComCtrls.InitializeMessages();
		}
	}
}
