/*
 * Provides the static helpers behind menus: converting shortcuts between packed 16-bit codes, key
 * messages and display text, handling '&' hotkey markers in captions, walking two menus merged by
 * group index, and colouring and drawing items. A shortcut keeps the virtual-key code in its low
 * byte and Shift, Ctrl and Alt in its top three bits. ShortCutToText and TextToShortCut both take
 * key and modifier names from the MenuKeyCaps table. The static constructor runs Initialize, which
 * creates the shared command-ID pool, popup list and shortcut item stack before other members use
 * them.
 */
using System;
using System.Runtime.InteropServices;
using dword = System.UInt32;

namespace Elrevia.Vcl.Units
{
	using Elrevia.Delphi.Units;
	public sealed class Menus
	{
		static Menus()
		{
			Initialize();
		}
		/// <summary>
		/// Modifier bits sit above the key byte, so they can be OR-ed onto any key code from 0 to
		/// 255.
		/// </summary>
		const TShortCut scShift = (TShortCut)0x2000;
		const TShortCut scCtrl = (TShortCut)0x4000;
		const TShortCut scAlt = (TShortCut)0x8000;
		/// <summary>
		/// Windows virtual-key codes; ShortCutToText maps whole ranges of them to names, so each
		/// range must stay contiguous.
		/// </summary>
		const int VK_BACK = 0x08;
		const int VK_TAB = 0x09;
		const int VK_RETURN = 0x0D;
		const int VK_SHIFT = 0x10;
		const int VK_CONTROL = 0x11;
		const int VK_ESCAPE = 0x1B;
		const int VK_SPACE = 0x20;
		const int VK_DOWN = 0x28;
		const int VK_INSERT = 0x2D;
		const int VK_DELETE = 0x2E;
		const int VK_NUMPAD0 = 0x60;
		const int VK_NUMPAD9 = 0x69;
		const int VK_F1 = 0x70;
		const int VK_F24 = 0x87;
		/// <summary>
		/// Bit 29 of a key message's key data is set when Alt is held.
		/// </summary>
		const long AltDownFlag = 0x20000000L;
		const int DT_LEFT = 0;
		const int DT_RIGHT = 2;
		const int DT_CALCRECT = 0x400;
		const int DT_RTLREADING = 0x20000;
		const uint DTT_TEXTCOLOR = 1;
		const uint DTT_CALCRECT = 0x200;
		const uint DTT_COMPOSITED = 0x2000;
		const int MENU_POPUPITEM = 14;
		const uint MPI_NORMAL = 1;
		const uint MPI_DISABLED = 3;
		const uint MFS_CHECKED = 8;
		const uint MFS_DISABLED = 3;
		const uint MFT_MENUBARBREAK = 0x20;
		const uint MFT_MENUBREAK = 0x40;
		const uint MFT_SEPARATOR = 0x800;
		public static TPopupList PopupList;
		public static TMenuItemStack ShortCutItems;
		public static String ValidMenuHotkeys = "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		/// <summary>
		/// Looks up the VCL window under a screen point, then the child control at that point in
		/// its client coordinates. Falls back to the window itself, or returns null when no VCL
		/// window is there.
		/// </summary>
		internal static TControl FindPopupControl([In] TPoint Pos)
		{
			TWinControl WinControl;
			TControl Result = null;
			WinControl = Controls.FindVCLWindow(Pos);
			if (WinControl != null)
			{
				Result = WinControl.ControlAtPos(WinControl.ScreenToClient(Pos), false, false, false);
				if (Result == null)
					Result = WinControl;
			}
			return Result;
		}
		internal static void Error([In] String Value)
		{
			throw new EMenuError(Value);
		}
		/// <summary>
		/// A key with any bit set in its high byte cannot be packed and yields 0. Example: Key 0x53
		/// with ssCtrl gives 0x4053.
		/// </summary>
		public static TShortCut ShortCut(UInt16 Key, TShiftState Shift)
		{
			TShortCut Result = (TShortCut)(0);
			if (((byte)((Key) >> (8))) == 0)
			{
				Result = (TShortCut)(Key);
				if ((Shift & TShiftState.ssShift) != 0)
					Result |= scShift;
				if ((Shift & TShiftState.ssCtrl) != 0)
					Result |= scCtrl;
				if ((Shift & TShiftState.ssAlt) != 0)
					Result |= scAlt;
			}
			return Result;
		}
		/// <summary>
		/// MapVirtualKey with map type 0 returns the scan code, and the shift moves it into bits
		/// 16-23 where GetKeyNameText expects it. An unmapped key gives an empty name.
		/// </summary>
		internal static string GetSpecialName(TShortCut ShortCut)
		{
			int ScanCode;
			global::System.Text.StringBuilder Name;
			String Result = "";
			ScanCode = (int)(Windows.MapVirtualKey((byte)(ShortCut), 0)) << 16;
			if (ScanCode != 0)
			{
				Name = new global::System.Text.StringBuilder(256);
				Windows.GetKeyNameText(ScanCode, Name, Name.Capacity);
				Result = Name.ToString();
			}
			return Result;
		}
		public static String ShortCutToText(TShortCut ShortCut)
		{
			String Result;
			String Name;
			// Only the low byte selects the name; modifier bits are turned into prefixes
			// afterwards.
			byte Key = (byte)(ShortCut);
			// MenuKeyCaps holds BkSp, Tab, Esc and Enter at 0-3, Space and PgUp to Down at 4-12,
			// Ins and Del at 13-14, and modifiers at 15-17. Numpad keys give the same digits as
			// the top-row keys, and F keys count up from 112, so 0x70 gives "F1".
			if (Key >= VK_BACK && Key <= VK_TAB)
				Result = MenuKeyCaps[Key - VK_BACK];
			else if (Key == VK_RETURN)
				Result = MenuKeyCaps[3];
			else if (Key == VK_ESCAPE)
				Result = MenuKeyCaps[2];
			else if (Key >= VK_SPACE && Key <= VK_DOWN)
				Result = MenuKeyCaps[Key - VK_SPACE + 4];
			else if (Key >= VK_INSERT && Key <= VK_DELETE)
				Result = MenuKeyCaps[Key - VK_INSERT + 13];
			else if (Key >= '0' && Key <= '9')
				Result = ((char)(Key - 48 + 48)).ToString();
			else if (Key >= 'A' && Key <= 'Z')
				Result = ((char)(Key - 65 + 65)).ToString();
			else if (Key >= VK_NUMPAD0 && Key <= VK_NUMPAD9)
				Result = ((char)(Key - VK_NUMPAD0 + 48)).ToString();
			else if (Key >= VK_F1 && Key <= VK_F24)
				Result = "F" + Convert.ToString((int)(Key - 111));
			else
				Result = GetSpecialName(ShortCut);
			// When the key has no name the whole result is empty, so the modifiers are dropped as
			// well.
			if (!String.IsNullOrEmpty(Result))
			{
				Name = "";
				if ((ShortCut & scShift) != 0)
					Name += MenuKeyCaps[15];
				if ((ShortCut & scCtrl) != 0)
					Name += MenuKeyCaps[16];
				if ((ShortCut & scAlt) != 0)
					Name += MenuKeyCaps[17];
				Name += Result;
			}
			else
				Name = "";
			return Name;
		}
		/// <summary>
		/// Case-insensitive prefix test; on a match the prefix is cut from Text in place, so the
		/// caller can strip modifiers one after another.
		/// </summary>
		internal static bool TextToShortCutHelper(ref String Text, [In] String Front)
		{
			bool Result = false;
			int FrontLength = Front != null ? Front.Length : 0;
			if ((Text != null ? Text.Length : 0) >= FrontLength && (StrUtils.StartsText(Front, Text)))
			{
				Result = true;
				Text = Text.Remove(1 - 1, FrontLength);
			}
			return Result;
		}
		/// <summary>
		/// Parses text such as "Ctrl+S" by stripping modifier prefixes in any order, then matching
		/// what is left against ShortCutToText output. Returns 0 for an empty remainder or for no
		/// match.
		/// </summary>
		public static TShortCut TextToShortCut(String Text)
		{
			TShortCut Result;
			int i;
			TShortCut Flags;
			Result = (TShortCut)(0);
			Flags = (TShortCut)0;
			for (; ; )
			{
				if (TextToShortCutHelper(ref Text, MenuKeyCaps[15]))
					Flags |= scShift;
				else if (TextToShortCutHelper(ref Text, "^"))
					Flags |= scCtrl;
				else if (TextToShortCutHelper(ref Text, MenuKeyCaps[16]))
					Flags |= scCtrl;
				else if (TextToShortCutHelper(ref Text, MenuKeyCaps[17]))
					Flags |= scAlt;
				else
					break;
			}
			if (!String.IsNullOrEmpty(Text))
			{
				// Candidate codes are tried in ascending order and the first match wins. Because
				// numpad keys print as plain digits, "0" resolves to the top-row key 0x30 and
				// never to VK_NUMPAD0.
				for (int Key = VK_BACK; Key <= 597; Key++)
				{
					var ts = (TShortCut)(Key);
					String TestKey = ShortCutToText(ts);
					i = SysUtils.WideCompareText(Text, TestKey);
					if (i == 0)
					{
						Result = ts | Flags;
						break;
					}
				}
			}
			return Result;
		}
		/// <summary>
		/// Lookup tables indexed by the ordinal of the source value, for converting auto-flag
		/// settings between menus, items and booleans.
		/// </summary>
		internal static readonly TMenuItemAutoFlag[] cMenuAutoFlagToItem = new TMenuItemAutoFlag[] { TMenuItemAutoFlag.maAutomatic, TMenuItemAutoFlag.maManual };
		internal static readonly TMenuAutoFlag[] cItemAutoFlagToMenu = new TMenuAutoFlag[] { TMenuAutoFlag.maAutomatic, TMenuAutoFlag.maManual, TMenuAutoFlag.maAutomatic };
		internal static readonly TMenuItemAutoFlag[] cBooleanToItemAutoFlag = new TMenuItemAutoFlag[] { TMenuItemAutoFlag.maManual, TMenuItemAutoFlag.maAutomatic };
		internal static readonly bool[] cItemAutoFlagToBoolean = new bool[] { true, false, true };
		/// <summary>
		/// Takes the lowest free bit in CommandPool and marks it used, so the next call returns a
		/// different ID.
		/// </summary>
		internal static ushort UniqueCommand()
		{
			ushort Result;
			Result = (ushort)(CommandPool.OpenBit());
			CommandPool[Result] = true;
			return Result;
		}
		/// <summary>
		/// Visits children of MenuItem from Index while their GroupIndex does not exceed
		/// IterInfo.IIndex, and stops early once Func returns true. Index is advanced through the
		/// ref so the caller resumes after the visited group.
		/// </summary>
		internal static bool IterItems(ref IteratorState IterInfo, ref int Index, TMenuItem MenuItem, TIterator AFunc)
		{
			TMenuItem ChildItem;
			bool Result = false;
			if (MenuItem != null)
			{
				while (!(Result) && Index < MenuItem.Count)
				{
					ChildItem = MenuItem[Index];
					if (ChildItem.GroupIndex > IterInfo.IIndex)
						break;
					Result = IterInfo.Func(ChildItem);
					Index++;
				}
			}
			return Result;
		}
		/// <summary>
		/// Interleaves two item lists by GroupIndex. Each round visits the whole group with the
		/// lower index, ties going to Menu1, then skips both lists past that index, so Menu2 items
		/// sharing a group with Menu1 are never visited. Example: groups [0,0,2] and [0,1,3] visit
		/// Menu1[0], Menu1[1], Menu2[1], Menu1[2] and Menu2[2].
		/// </summary>
		internal static void IterateMenus(TIterator Func, TMenuItem Menu1, TMenuItem Menu2)
		{
			IteratorState IterInfo = default(IteratorState);
			int Count1, Count2;
			int Item1 = 0, Item2 = 0;
			IterInfo.Func = Func;
			Count1 = 0;
			Count2 = 0;
			if (Menu1 != null)
				Count1 = Menu1.Count;
			if (Menu2 != null)
				Count2 = Menu2.Count;
			byte iGroup2;
			bool Quit = false;
			while (!(Quit) && ((Item1 < Count1) || (Item2 < Count2)))
			{
				// 255 marks an exhausted list, so the other list always wins the comparison.
				IterInfo.IIndex = 255;
				iGroup2 = 255;
				if (Item1 < Count1)
					IterInfo.IIndex = Menu1[Item1].GroupIndex;
				if (Item2 < Count2)
					iGroup2 = Menu2[Item2].GroupIndex;
				if (IterInfo.IIndex <= iGroup2)
					Quit = IterItems(ref IterInfo, ref Item1, Menu1, IterInfo.Func);
				else
				{
					IterInfo.IIndex = iGroup2;
					Quit = IterItems(ref IterInfo, ref Item2, Menu2, IterInfo.Func);
				}
				while (Item1 < Count1 && (Menu1[Item1].GroupIndex <= IterInfo.IIndex))
					Item1++;
				while (Item2 < Count2 && (Menu2[Item2].GroupIndex <= IterInfo.IIndex))
					Item2++;
			}
		}
		/// <summary>
		/// Order matters: ShortCutToText and TextToShortCut index this array by fixed positions.
		/// </summary>
		internal static String[] MenuKeyCaps = new String[] { Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcBkSp"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcTab"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcEsc"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcEnter"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcSpace"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcPgUp"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcPgDn"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcEnd"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcHome"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcLeft"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcUp"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcRight"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcDown"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcIns"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcDel"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcShift"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcCtrl"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SmkcAlt") };
		internal static TBits CommandPool;
		/// <summary>
		/// Draws or measures a caption with the theme API. A DT_CALCRECT request is turned into
		/// DTT_CALCRECT so Rect receives the measured size. For right-to-left menus the alignment
		/// is mirrored and RTL reading is added.
		/// </summary>
		internal static void DoDrawVistaText(TMenuItem MenuItem, TCanvas ACanvas, [In] String ACaption, ref TRect Rect, bool Selected, int Flags)
		{
			TMenu Parent;
			String Caption;
			DTTOPTS Details = default(DTTOPTS);
			Details.dwSize = (uint)(Marshal.SizeOf(typeof(DTTOPTS)));
			Details.dwFlags = (uint)(DTT_COMPOSITED | DTT_TEXTCOLOR);
			if ((Flags & DT_CALCRECT) == DT_CALCRECT)
				Details.dwFlags |= DTT_CALCRECT;
			Details.crText = (uint)(Graphics.ColorToRGB(ACanvas.Font.Color));
			Parent = MenuItem.GetParentMenu();
			if (Parent != null && Parent.IsRightToLeft())
			{
				// DT_LEFT is zero, so right alignment is tested first.
				if ((Flags & DT_RIGHT) == DT_RIGHT)
					Flags = (Flags & ~(DT_RIGHT)) | (DT_LEFT);
				else if ((Flags & DT_LEFT) == 0)
					Flags = (Flags & ~(DT_LEFT)) | (DT_RIGHT);
				Flags |= DT_RTLREADING;
			}
			Caption = ACaption;
			// When measuring, an empty caption or a lone "&" is given a trailing space before it
			// is measured.
			if ((Flags & DT_CALCRECT) != 0)
			{
				if (String.IsNullOrEmpty(Caption) || (Caption[0] == '&') && (Caption.Length == 1))
					Caption = Caption + " ";
			}
			ACanvas.Brush.Style = TBrushStyle.bsClear;
			// Bold is applied to the canvas and not restored, so the caller's canvas stays bold
			// after a default item.
			if (MenuItem.Default)
				ACanvas.Font.Style = ACanvas.Font.Style | TFontStyles.fsBold;
			UxTheme.DrawThemeTextEx(Themes.ThemeServices()[TThemedElement.teMenu], ACanvas.Handle, MENU_POPUPITEM, (int)DisabledStates[MenuItem.Enabled ? 1 : 0], Caption, Caption != null ? Caption.Length : 0, (uint)(Flags), ref Rect, ref Details);
		}
		/// <summary>
		/// Tables indexed by a boolean or enum ordinal, with false at 0, giving the Win32 menu
		/// state, type or theme-state flag for each value.
		/// </summary>
		internal static readonly uint[] Checks = new uint[] { 0, MFS_CHECKED };
		internal static readonly uint[] Enables = new uint[] { MFS_DISABLED, 0 };
		internal static readonly uint[] Breaks = new uint[] { 0, MFT_MENUBREAK, MFT_MENUBARBREAK };
		internal static readonly uint[] Separators = new uint[] { 0, MFT_SEPARATOR };
		internal static readonly uint[] DisabledStates = new uint[] { MPI_DISABLED, MPI_NORMAL };
		/// <summary>
		/// Used as its own iterator, so IterateMenus applies it down the tree across this item's
		/// children and its merged menu. Returning false keeps the iteration going.
		/// </summary>
		internal static bool UpdateItem(TMenuItem MenuItem)
		{
			bool Result = false;
			IterateMenus(new TIterator(UpdateItem), MenuItem.FMerged, MenuItem);
			MenuItem.SubItemChanged(MenuItem, MenuItem, true);
			return Result;
		}
		/// <summary>
		/// Only the low byte of the char code is used. Shift and Ctrl come from live key state,
		/// since a negative GetKeyState means the key is down, while Alt comes from the message's
		/// key data. A zero char code returns 0 with no modifiers.
		/// </summary>
		public static TShortCut ShortCutFromMessage(TWMKey Message)
		{
			TShortCut Result;
			Result = (TShortCut)((byte)Message.CharCode);
			if (Result != 0)
			{
				if (Windows.GetKeyState(VK_SHIFT) < 0)
					Result |= scShift;
				if (Windows.GetKeyState(VK_CONTROL) < 0)
					Result |= scCtrl;
				if ((Message.KeyData.ToInt64() & AltDownFlag) != 0L)
					Result |= scAlt;
			}
			return Result;
		}
		/// <summary>
		/// Null is treated as length 0, so a null image and an empty image compare equal.
		/// </summary>
		internal static bool ImageEqual([In] byte[] OldImage, [In] byte[] NewImage)
		{
			int i;
			bool Result = false;
			int OldLength = OldImage != null ? OldImage.Length : 0;
			if (OldLength == (NewImage != null ? NewImage.Length : 0))
			{
				Result = true;
				for (i = 0; i < OldLength; i++)
				{
					if (OldImage[i] != NewImage[i])
					{
						Result = false;
						break;
					}
				}
			}
			return Result;
		}
		public static TMenuItem NewLine()
		{
			TMenuItem Result;
			Result = new TMenuItem(null);
			Result.Caption = "-";
			return Result;
		}
		public static void DrawMenuItem(TMenuItem MenuItem, TCanvas ACanvas, TRect ARect, TOwnerDrawState State)
		{
			bool NewStyle;
			bool IsMenuBar;
			// NewStyle is true for Windows versions after 4.0.
			if (SysUtils.Win32MajorVersion > 4 || (SysUtils.Win32MajorVersion == 4 && SysUtils.Win32MinorVersion > 0))
				NewStyle = true;
			else
				NewStyle = false;
			IsMenuBar = MenuItem.GetParentComponent() is TMainMenu;
			// On newer systems, selected menu-bar items keep menu colours; the highlight applies
			// only to popup items or older systems.
			if (((State & TOwnerDrawState.odSelected) != 0) && (!(IsMenuBar) || !(NewStyle)))
			{
				ACanvas.Brush.Color = Graphics.clHighlight;
				ACanvas.Font.Color = Graphics.clHighlightText;
			}
			else if (NewStyle && ((State & TOwnerDrawState.odInactive) != 0))
			{
				ACanvas.Brush.Color = Graphics.clMenu;
				ACanvas.Font.Color = Graphics.clGrayText;
			}
			else
			{
				ACanvas.Brush.Color = Graphics.clMenu;
				ACanvas.Font.Color = Graphics.clMenuText;
			}
			MenuItem.AdvancedDrawItem(ACanvas, ARect, State, IsMenuBar);
		}
		/// <summary>
		/// Removes each '&amp;'. Because i still advances after a removal, the character that slid
		/// into place is skipped, so "&amp;&amp;A" becomes "&amp;A". On Far East locales a
		/// "(&amp;X)" group is cut whole: "Save(&amp;S)" gives "Save".
		/// </summary>
		public static String StripHotkey([In] String Text)
		{
			int i;
			bool Removed;
			i = 1;
			while (i <= (Text != null ? Text.Length : 0))
			{
				if (Text[i - 1] == '&')
				{
					Removed = false;
					if (SysUtils.SysLocale.FarEast && i > 1)
					{
						if (((((Text).Length) - (i))) >= 2 && ((Text[i - 1 - 1] == '(')) && ((Text[i + 2 - 1] == ')')))
						{
							Text = Text.Remove(i - 2, 4);
							Removed = true;
						}
					}
					if (!Removed)
						Text = Text.Remove(i - 1, 1);
				}
				i++;
			}
			return Text;
		}
		/// <summary>
		/// Returns the character after the last lone '&amp;'. A doubled "&amp;&amp;" is stepped
		/// over as a literal, so "&amp;File" gives "F" and "A&amp;&amp;B" gives "".
		/// </summary>
		public static String GetHotkey([In] String Text)
		{
			String Result = "";
			int i = 1;
			int L = Text != null ? Text.Length : 0;
			if (i <= L)
			{
				do
				{
					if ((Text[i - 1] == '&') && ((L - i) >= 1))
					{
						i++;
						if (Text[i - 1] != '&')
							Result = Text[i - 1].ToString();
					}
					i++;
				}
				 while (!((i > L)));
			}
			return Result;
		}
		/// <summary>
		/// Case-insensitive compare with hotkey markers removed, so "&amp;File" matches "file".
		/// </summary>
		public static bool SameCaption([In] string Text1, [In] string Text2)
		{
			String T1 = StripHotkey(Text1);
			String T2 = StripHotkey(Text2);
			return SysUtils.WideCompareText(T1, T2) == 0;
		}
		/// <summary>
		/// Calling it again replaces the pool, popup list and stack with new empty ones.
		/// </summary>
		public static void Initialize()
		{
			Classes.RegisterClass(TMenuItem.MetaClass.Instance);
			CommandPool = new TBits();
			PopupList = new TPopupList();
			ShortCutItems = new TMenuItemStack();
		}
		class UnitTypes
		{
			EMenuError EMenuError;
			TMenuBreak TMenuBreak;
			TMenuChangeEvent TMenuChangeEvent;
			TMenuDrawItemEvent TMenuDrawItemEvent;
			TAdvancedMenuDrawItemEvent TAdvancedMenuDrawItemEvent;
			TMenuMeasureItemEvent TMenuMeasureItemEvent;
			TMenuItemAutoFlag TMenuItemAutoFlag;
			TMenuAutoFlag TMenuAutoFlag;
			TMenuActionLink TMenuActionLink;
			IMenuItem IMenuItem;
			TMenuItem TMenuItem;
			TFindItemKind TFindItemKind;
			TMenu TMenu;
			TMainMenu TMainMenu;
			TPopupAlignment TPopupAlignment;
			TMenuAnimations TMenuAnimations;
			TMenuAnimation TMenuAnimation;
			TPopupMenu TPopupMenu;
			TPopupList TPopupList;
			TMenuItemStack TMenuItemStack;
		}
	}
}
