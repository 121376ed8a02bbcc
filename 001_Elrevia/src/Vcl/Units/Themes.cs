/*
 * Holds static unit-level state and helpers for theming, image lists and action lists; each class
 * runs its static constructor, which sets up any fields and then calls an empty UnitInitialization
 * hook. Themes maps theme elements to class-name strings and lazily builds one shared theme
 * services object from the public ThemeServicesClass field, which callers can reassign. It also
 * decides whether a control is drawn themed, asking a design-time parent through a registered
 * window message. ImgList keeps fixed integer tables and converts colours between TColor and
 * 32-bit values, giving two special colour values their own mappings. ActnList only runs its hook.
 */
using System;
using Elrevia.Delphi;
using Elrevia.Vcl;

namespace Elrevia.Vcl.Units {
	
	public sealed class Themes
	{
		
		static Themes()
		{
			// ThemeServicesClass must be set before anything calls ThemeServices(), which creates
			// its instance from this field.
			ThemeServicesClass = TThemeServices.ThemeServicesClass.Instance;
			UnitInitialization();
		}
		
		internal static readonly string Copyright = "Theme manager © 2001-2006 Sam Example";
		
		[TAliasType(typeof(TThemeServices.ThemeServicesClass))]
		public static TThemeServices.ThemeServicesClass ThemeServicesClass;
		
		internal static string ThemeDataNames(TThemedElement Element)
		{
			// Translates the given element into the name of the theme manager class
			string _result;
			// The lookup is case by case, so teButton gives "button".
			switch (Element)
			{
				case TThemedElement.teButton: _result = @"button"; break;
				case TThemedElement.teClock: _result = @"clock"; break;
				case TThemedElement.teComboBox: _result = @"combobox"; break;
				case TThemedElement.teEdit: _result = @"edit"; break;
				case TThemedElement.teExplorerBar: _result = @"explorerbar"; break;
				case TThemedElement.teHeader: _result = @"header"; break;
				case TThemedElement.teListView: _result = @"listview"; break;
				case TThemedElement.teMenu: _result = @"menu"; break;
				case TThemedElement.tePage: _result = @"page"; break;
				case TThemedElement.teProgress: _result = @"progress"; break;
				case TThemedElement.teRebar: _result = @"rebar"; break;
				case TThemedElement.teScrollBar: _result = @"scrollbar"; break;
				case TThemedElement.teSpin: _result = @"spin"; break;
				case TThemedElement.teStartPanel: _result = @"startpanel"; break;
				case TThemedElement.teStatus: _result = @"status"; break;
				case TThemedElement.teTab: _result = @"tab"; break;
				case TThemedElement.teTaskBand: _result = @"taskband"; break;
				case TThemedElement.teTaskBar: _result = @"taskbar"; break;
				case TThemedElement.teToolBar: _result = @"toolbar"; break;
				case TThemedElement.teToolTip: _result = @"tooltip"; break;
				case TThemedElement.teTrackBar: _result = @"trackbar"; break;
				case TThemedElement.teTrayNotify: _result = @"traynotify"; break;
				case TThemedElement.teTreeview: _result = @"treeview"; break;
				// Any element without its own case falls back to "window", including values
				// outside the listed members.
				default: _result = @"window";
				break;
			}
			return _result;
		}
		
		internal static TThemeServices InternalServices;
		internal static uint RM_UnthemedDesigner;
		
		public static bool UnthemedDesigner(TControl AControl)
		{
			bool _result;
			_result = false;
			// A null control or one not in the designing state returns false at once, so the
			// window message is never registered or sent for running controls.
			if (AControl == null || ((TComponentHelper.get_ComponentState(AControl) & TComponentState.csDesigning) == 0))
			{
				return _result;
			}
			// Zero means the message ID has not been obtained yet, so registration runs on the
			// first design-time query and is retried on later calls while the stored value is
			// still zero.
			if (RM_UnthemedDesigner == 0)
			{
				RM_UnthemedDesigner = Windows.RegisterWindowMessage(@"BDSUnthemedDesigner");
			}
			// The message carries 100 as its first parameter, and the designer counts as unthemed
			// only when the reply is exactly 100; any other reply, including the default 0, yields
			// false.
			_result = (AControl.Perform(RM_UnthemedDesigner, new IntPtr(100), IntPtr.Zero).ToInt64() == 100L);
			return _result;
		}
		
		public static TThemeServices ThemeServices()
		{
			// ThemeServices - Return the themeservices object
			if (InternalServices == null)
			{
				// Because of the `as` cast, an instance that is not a TThemeServices leaves the
				// cache null, so this call returns null and the next call tries again.
				InternalServices = ThemeServicesClass.CreateInstance() as TThemeServices;
			}
			return InternalServices;
		}
		
		public static bool ThemeControl(TControl AControl)
		{
			// ThemeControl - Determine if a control is themed.
			// Returns True if control is themed.
			bool _result;
			int V1;
			int V2;
			_result = false;
			if (AControl == null)
			{
				return _result;
			}
			// V1 is 1 only for a control that is not being designed while themes are enabled; such
			// a control is themed without further checks.
			if (((TComponentHelper.get_ComponentState(AControl) & TComponentState.csDesigning) != 0) || (!ThemeServices().ThemesEnabled))
			{
				V1 = 0;
			}
			else
			{
				V1 = 1;
			}
			if (V1 == 0)
			{
				// A control being designed is themed only if it has a parent, themes are enabled,
				// and the parent does not answer the unthemed-designer message with 100. For
				// example, a designing control with no parent gives V2 = 0 and a false result.
				if (((TComponentHelper.get_ComponentState(AControl) & TComponentState.csDesigning) == 0) || (AControl.Parent == null) || (!ThemeServices().ThemesEnabled) || UnthemedDesigner(AControl.Parent))
				{
					V2 = 0;
				}
				else
				{
					V2 = 1;
				}
			}
			else
			{
				V2 = 1;
			}
			if (V2 != 0)
			{
				_result = true;
			}
			else
			{
				_result = false;
			}
			return _result;
		}
		
		private sealed class TypeReferences
		{
			private TThemedElement TThemedElement;
			private TThemedButton TThemedButton;
			private TThemedClock TThemedClock;
			private TThemedComboBox TThemedComboBox;
			private TThemedEdit TThemedEdit;
			private TThemedExplorerBar TThemedExplorerBar;
			private TThemedHeader TThemedHeader;
			private TThemedListview TThemedListview;
			private TThemedMenu TThemedMenu;
			private TThemedPage TThemedPage;
			private TThemedProgress TThemedProgress;
			private TThemedRebar TThemedRebar;
			private TThemedScrollBar TThemedScrollBar;
			private TThemedSpin TThemedSpin;
			private TThemedStartPanel TThemedStartPanel;
			private TThemedStatus TThemedStatus;
			private TThemedTab TThemedTab;
			private TThemedTaskBand TThemedTaskBand;
			private TThemedTaskBar TThemedTaskBar;
			private TThemedToolBar TThemedToolBar;
			private TThemedToolTip TThemedToolTip;
			private TThemedTrackBar TThemedTrackBar;
			private TThemedTrayNotify TThemedTrayNotify;
			private TThemedTreeview TThemedTreeview;
			private TThemedWindow TThemedWindow;
			private IntPtr[] TThemeData;
			private TThemedElementDetails TThemedElementDetails;
			private TThemeServices TThemeServices;
		}
		public static void UnitInitialization()
		{
		}
	}
	
	public sealed class ImgList
	{
		
		static ImgList()
		{
			Elrevia.Vcl.Units.ImgList.DrawingStyles = new int[] {2, 4, 0, 1};
			Elrevia.Vcl.Units.ImgList.Images = new int[] {0, 16};
			Elrevia.Vcl.Units.ImgList.ColorDepthToILConst = new int[] {0, 254, 4, 8, 16, 24, 32};
			UnitInitialization();
		}
		
		internal static readonly int[] DrawingStyles;
		
		internal static readonly int[] Images;
		
		internal static readonly int[] ColorDepthToILConst;
		
		internal static uint CachedComCtrlVer;
		internal static TImageListWriteExProc ImageListWriteExProc;
		
		internal static uint GetRGBColor(TColor Value)
		{
			uint _result;
			// ColorToRGB turns the colour into a value, and only two results are then remapped.
			_result = (uint)Graphics.ColorToRGB(Value);
			switch (_result)
			{
				// 536870911 becomes 0xFFFFFFFF and 536870912 becomes 0xFF000000; every other value
				// passes through unchanged.
				case 536870911: _result = 0xFFFFFFFF; break;
				case 536870912: _result = 0xFF000000; break;
			}
			return _result;
		}
		
		internal static TColor GetColor(uint Value)
		{
			TColor _result;
			// This reverses GetRGBColor for the two remapped values: 0xFF000000 maps back to
			// 536870912 and 0xFFFFFFFF maps back to 536870911. Any other value is cast straight to
			// TColor.
			if ((Value != 0xFF000000) && (Value != 0xFFFFFFFF))
			{
				_result = (TColor)(int)Value;
			}
			else
			{
				switch (Value)
				{
					case 0xFF000000: _result = (TColor)536870912; break;
					default: _result = (TColor)536870911;
					break;
				}
			}
			return _result;
		}
		
		private sealed class TypeReferences
		{
			private TChangeLink TChangeLink;
			private TImageListHandle TImageListHandle;
			private TDrawingStyle TDrawingStyle;
			private TImageType TImageType;
			private TResType TResType;
			private TOverlay TOverlay;
			private TLoadResource TLoadResource;
			private TLoadResources TLoadResources;
			private TColorDepth TColorDepth;
			private TCustomImageList TCustomImageList;
		}
		public static void UnitInitialization()
		{
		}
	}
	
	public sealed class ActnList
	{
		
		static ActnList()
		{
			// ActnList has no fields to prepare, so its static constructor only runs the
			// initialization hook.
			UnitInitialization();
		}
		
		private sealed class TypeReferences
		{
			private TContainedAction TContainedAction;
			private TActionEvent TActionEvent;
			private TActionListState TActionListState;
			private THintEvent THintEvent;
			private TCustomAction TCustomAction;
			private TActionLink TActionLink;
			private object TEnumActionProcInfo;
		}
		public static void UnitInitialization()
		{
		}
	}
}
