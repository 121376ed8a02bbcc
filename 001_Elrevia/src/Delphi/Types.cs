/*
 * Declares shared types for a Delphi-style component and control layer: byte-backed enums whose
 * members are consecutive ordinals, delegates for callbacks and events, interfaces for components,
 * designers, help viewers and docking, and small internal structs that each bundle a few related
 * fields. None of it holds behaviour; the types only fix the shapes that other code fills in and
 * passes around. The second namespace uses Elrevia.Delphi types such as ComponentClassRef and
 * LongBool by their full names. Three interfaces are COM imports, and their method order and
 * marshaling attributes must match the native vtables and signatures.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
namespace Elrevia.Delphi
{
	/// <summary>
	/// Takes no arguments and returns nothing, so any state a handler needs must be captured by the
	/// delegate's target.
	/// </summary>
	public delegate void _FinalizeHandler();
	/// <summary>
	/// Backed by byte, so a value fits in one byte wherever it is stored or compared as a number.
	/// </summary>
	public enum TTextLineBreakStyle : byte
	{
		tlbsLF = 0,
		tlbsCRLF = 1
	}
	/// <summary>
	/// MinValue is 0 and MaxValue is -1, which in an sbyte has all eight bits set; the attribute
	/// pairs the full Int32 range with this type.
	/// </summary>
	[TSubrange, TInt32Subrange(System.Int32.MinValue, System.Int32.MaxValue, typeof(Elrevia.Delphi.ByteBool))]
	public enum ByteBool : sbyte
	{
		MinValue = 0,
		/// <summary>
		/// C# enums accept any value of their backing type, so a cast such as (ByteBool)1 still
		/// compiles even though no member is named for it.
		/// </summary>
		MaxValue = -1
	}
	/// <summary>
	/// Same shape as ByteBool but on Int16, so MaxValue of -1 has all sixteen bits set.
	/// </summary>
	[TSubrange, TInt32Subrange(System.Int32.MinValue, System.Int32.MaxValue, typeof(Elrevia.Delphi.WordBool))]
	public enum WordBool : Int16
	{
		MinValue = 0,
		MaxValue = -1
	}
	/// <summary>
	/// Implementers get BeforeFree with no argument, so each must already know which object is
	/// being freed.
	/// </summary>
	public interface IFreeNotify
	{
		void BeforeFree();
	}
	public delegate void TVCLFreeNotify(Object AInstance);
	/// <summary>
	/// Receives the type and a suggested name and returns the name to use.
	/// </summary>
	public delegate string TVCLGetClassName(System.Type AType, string ASuggestedName);
	public delegate void TVCLInitLocaleOverride();
	public interface IProxySystemSupport
	{
		/// <summary>
		/// Reports success through the bool result and hands back the found member through ACode;
		/// because ACode is out, every implementation must assign it, including when it returns
		/// false.
		/// </summary>
		bool GetMethodAddress([TAliasType(typeof(Elrevia.Delphi.ComponentClassRef))] Elrevia.Delphi.ComponentClassRef AClass, [In] string AName, out MemberInfo ACode);
	}
	/// <summary>
	/// Open and Close both return int status codes; Mode is a 16-bit value.
	/// </summary>
	public interface ITextDeviceFactory
	{
		int Open(Elrevia.Delphi.Text t, UInt16 Mode);
		int Close(Elrevia.Delphi.Text t);
	}
}
namespace Elrevia.Vcl
{
	/// <summary>
	/// LayoutKind.Auto lets the runtime reorder fields, so this struct and every other one declared
	/// this way cannot be marshaled to native code, and nothing may rely on their field order. As
	/// value types, copies carry their own field values while the reference fields still point to
	/// the same objects.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct ComponentLookupState
	{
		public Object Instance;
		public MemberInfo PropInfo;
		/// <summary>
		/// AncestorValid is a separate flag; nothing in the struct ties it to Ancestor being
		/// non-null.
		/// </summary>
		public bool AncestorValid;
		public MarshalByRefObject Ancestor;
		public System.ComponentModel.Component RootAncestor;
		public System.ComponentModel.Component Root;
		public TFindMethodNameEvent OnFindMethodName;
		public TWriter Writer;
		public System.ComponentModel.Component LookupRoot;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct FilerAnchor
	{
		public TFiler Filer;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct GroupClassState
	{
		public Elrevia.Delphi.ComponentClassRef AGroupClass;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct ValueHolder
	{
		public Object Value;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct FilerBox
	{
		public TFiler Filer;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct InterfaceComponentPair
	{
		public Object Intf;
		public System.ComponentModel.Component Value;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct ListPartition
	{
		/// <summary>
		/// Two lists side by side; nothing in the struct stops an item from being in both.
		/// </summary>
		public TList FinishedList;
		public TList NotFinishedList;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct WriterHolder
	{
		public TWriter Writer;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct FilerCarrier
	{
		public TFiler Filer;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct PropertyPathRef
	{
		public MarshalByRefObject AInstance;
		public string PropPath;
	}
	/// <summary>
	/// Members are consecutive ordinals 0 to 6, not bit flags, so OR-ing them merges values: ssAlt
	/// | ssCtrl gives 3, which is ssLeft. A set of these states needs each member used as a
	/// position, not OR-ed directly.
	/// </summary>
	public enum ShiftState : byte
	{
		ssShift = 0,
		ssAlt = 1,
		ssCtrl = 2,
		ssLeft = 3,
		ssRight = 4,
		ssMiddle = 5,
		ssDouble = 6
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct RootInstanceInfo
	{
		public Elrevia.Delphi.ComponentClassRef RootAncestor;
		public System.ComponentModel.Component Instance;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct ResourceLookup
	{
		public string BaseName;
		public System.Reflection.Assembly ResourceAssembly;
		public string ResName;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct DataModuleAncestor
	{
		public TDataModule Ancestor;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct FilerScope
	{
		public TFiler Filer;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct RangeAlignment
	{
		public int NewRange;
		public int AlignMargin;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct ScrollBarState
	{
		public bool ControlSB;
		public bool AssumeSB;
		public int BorderAdjust;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct PropertyBinding
	{
		public MarshalByRefObject Instance;
		public MemberInfo PropInfo;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct FilerWrapper
	{
		public TFiler Filer;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct ActionHolder
	{
		public TBasicAction Action;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct ActionSlot
	{
		public TBasicAction Action;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct IteratorState
	{
		/// <summary>
		/// As a byte, IIndex holds only 0 to 255 and wraps past 255 under unchecked arithmetic.
		/// </summary>
		public byte IIndex;
		public TIterator Func;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct CompletionSearch
	{
		public string LAvailable;
		public TStringList LBest;
		public TStringList LDid;
		/// <summary>
		/// LBestCount is an int kept next to the LBest list; no code here keeps it equal to the
		/// list's count.
		/// </summary>
		public int LBestCount;
		public TStringList LDoing;
		public string LBestAvailable;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct ShortCutBinding
	{
		public TMenuItem ShortCutItem;
		public TShortCut ShortCut;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct StringHolder
	{
		public string S;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct DockDragState
	{
		public TPoint MousePos;
		public TControl Client;
		public bool CanDock;
		public TWinControl Site;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct SiteHolder
	{
		public TWinControl ASite;
	}
	/// <summary>
	/// Nine ordinals, 0 to 8, so the same rule as ShiftState applies: they are positions, not
	/// combinable flags.
	/// </summary>
	public enum TCustomDrawStateItem : byte
	{
		cdsSelected = 0,
		cdsGrayed = 1,
		cdsDisabled = 2,
		cdsChecked = 3,
		cdsFocused = 4,
		cdsDefault = 5,
		cdsHot = 6,
		cdsMarked = 7,
		cdsIndeterminate = 8
	}
	/// <summary>
	/// Backed by UInt32 but still ordinals 0 to 12; odReserved1 and odReserved2 hold positions 10
	/// and 11, so odComboBoxEdit keeps 12.
	/// </summary>
	public enum OwnerDrawState : UInt32
	{
		odSelected = 0,
		odGrayed = 1,
		odDisabled = 2,
		odChecked = 3,
		odFocused = 4,
		odDefault = 5,
		odHotLight = 6,
		odInactive = 7,
		odNoAccel = 8,
		odNoFocusRect = 9,
		odReserved1 = 10,
		odReserved2 = 11,
		odComboBoxEdit = 12
	}
	public enum StringDelimitKind : byte
	{
		sdDelimiter = 0,
		sdQuoteChar = 1,
		sdNameValueSeparator = 2,
		sdLineBreak = 3,
		sdStrictDelimiter = 4
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct HitTestState
	{
		public TPoint P;
		public TPoint Pos;
		public bool AllowDisabled;
		public TControl LControl;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct DropFlag
	{
		public bool Drop;
	}
	/// <summary>
	/// Sixteen ordinals, 0 to 15, so a bit mask built as 1 &lt;&lt; value needs sixteen bits even
	/// though the enum itself is byte-backed.
	/// </summary>
	public enum TControlStateItem : byte
	{
		csLButtonDown = 0,
		csClicked = 1,
		csPalette = 2,
		csReadingState = 3,
		csAlignmentNeeded = 4,
		csFocusing = 5,
		csCreating = 6,
		csPaintCopy = 7,
		csCustomPaint = 8,
		csDestroyingHandle = 9,
		csDocking = 10,
		csDesignerHide = 11,
		csPanning = 12,
		csRecreating = 13,
		csAligning = 14,
		csGlassPaint = 15
	}
	public enum TComponentStateItem : byte
	{
		csLoading = 0,
		csReading = 1,
		csWriting = 2,
		csDestroying = 3,
		csDesigning = 4,
		csAncestor = 5,
		csUpdating = 6,
		csFixups = 7,
		csFreeNotification = 8,
		csInline = 9,
		csDesignInstance = 10,
		csNotificationSent = 11
	}
	public delegate void SenderNotifyHandler(Object Sender);
	/// <summary>
	/// Twenty-one ordinals, 0 to 20; a mask built as 1 &lt;&lt; value reaches bit 20, more than a
	/// byte or a 16-bit value holds.
	/// </summary>
	public enum TControlStyleItem : byte
	{
		csAcceptsControls = 0,
		csCaptureMouse = 1,
		csDesignInteractive = 2,
		csClickEvents = 3,
		csFramed = 4,
		csSetCaption = 5,
		csOpaque = 6,
		csDoubleClicks = 7,
		csFixedWidth = 8,
		csFixedHeight = 9,
		csNoDesignVisible = 10,
		csReplicatable = 11,
		csNoStdEvents = 12,
		csDisplayDragImage = 13,
		csReflector = 14,
		csActionClient = 15,
		csMenuEvents = 16,
		csNeedsBorderPaint = 17,
		csParentBackground = 18,
		csPannable = 19,
		csAlignWithMargins = 20
	}
	public enum TComponentStyleItem : byte
	{
		csInheritable = 0,
		csCheckPropAvail = 1,
		csSubComponent = 2,
		csTransient = 3
	}
	public delegate void ExceptionNotifyHandler(System.Exception E);
	/// <summary>
	/// CLSCompliant(false) marks the interface as not guaranteed usable from every CLS language,
	/// and ComVisible(false) keeps it out of COM type export.
	/// </summary>
	[CLSCompliant(false), ComVisible(false)]
	public interface IPersistentObject
	{
		IDesignerNotify GetRootDesigner();
		string GetNamePath();
		void Assign(MarshalByRefObject Source);
		MarshalByRefObject GetOwner();
		void DefineProperties(TFiler Filer);
		void AssignTo(MarshalByRefObject Dest);
	}
	[CLSCompliant(false), ComVisible(false)]
	public interface IComponentCore
	{
		/// <summary>
		/// Both set_Name and SetName take the new name with the TComponentName attribute on the
		/// parameter, so implementers supply two separate methods.
		/// </summary>
		void set_Name([In, TComponentName] string NewName);
		bool UpdateAction(TBasicAction Action);
		void SetParentComponent(System.ComponentModel.Component Value);
		bool HasParent();
		System.ComponentModel.Component GetParentComponent();
		bool ExecuteAction(TBasicAction Action);
		void WriteState(TWriter Writer);
		void ValidateInsert(System.ComponentModel.Component AComponent);
		void ValidateContainer(System.ComponentModel.Component AComponent);
		void ValidateRename(System.ComponentModel.Component AComponent, [In] string CurName, [In] string NewName);
		void Updated();
		void Updating();
		void SetChildOrder(System.ComponentModel.Component Child, int Order);
		void SetName([In, TComponentName] string NewName);
		void ReadState(TReader Reader);
		void PaletteCreated();
		void Notification(System.ComponentModel.Component AComponent, TOperation Operation);
		void Loaded();
		System.ComponentModel.Component GetChildParent();
		System.ComponentModel.Component GetChildOwner();
		/// <summary>
		/// Children are handed out through the TGetChildProc callback, not returned as a
		/// collection.
		/// </summary>
		void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root);
	}
	public enum TFormStateItem : byte
	{
		fsCreating = 0,
		fsVisible = 1,
		fsShowing = 2,
		fsModal = 3,
		fsCreatedMDIChild = 4,
		fsActivated = 5
	}
	public enum FormStoredProperty : byte
	{
		sfLeft = 0,
		sfTop = 1,
		sfWidth = 2,
		sfHeight = 3,
		sfFont = 4,
		sfDesignSize = 5
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct CaptureState
	{
		public TControl CapControl;
		public TControl Control;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct ViewerCache
	{
		public int LastGoodViewer;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct WrapStateHolder
	{
		public TBits WrapStates;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct HandleHolder
	{
		public IntPtr Handle;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct GradientPaint
	{
		public TCanvas Canvas;
		public TColor TopColor;
		public TColor BottomColor;
	}
	public enum GradientDrawOption : byte
	{
		gdoHotTrack = 0,
		gdoGradient = 1
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct RectHolder
	{
		public TRect Rect;
	}
	/// <summary>
	/// The Win98Plus, Win2K, WinXP, WinXPFlatMenus and WinVista flags are independent bools;
	/// nothing here makes them mutually exclusive.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct MenuDrawState
	{
		public bool TopLevel;
		public TOwnerDrawState State;
		public TCanvas ACanvas;
		public TRect ARect;
		public TRect GlyphRect;
		public TCustomImageList ImageList;
		public TMenu ParentMenu;
		public TPopupAlignment Alignment;
		public bool DrawImage;
		public bool Selected;
		public int DrawStyle;
		public TRect SaveRect;
		public bool WinXP;
		public bool WinXPFlatMenus;
		public bool DrawGlyph;
		public TColor OldBrushColor;
		public TBitmap Glyph;
		public bool Win98Plus;
		public bool Win2K;
		public bool WinVista;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct MenuItemPaintState
	{
		public IntPtr LTheme;
		public TCustomImageList ImageList;
		public bool TopLevel;
		public TMenu ParentMenu;
		public TPopupAlignment Alignment;
		public string Text;
		public int DrawStyle;
		public TCanvas ACanvas;
		public TRect R;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct RectWrapper
	{
		public TRect Rect;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct FormAlignState
	{
		public TList AlignList;
		public TCustomForm AForm;
	}
	/// <summary>
	/// Has the same signature as the public SenderNotifyHandler, but delegate types are distinct,
	/// so converting one to the other needs a new delegate wrapping the first.
	/// </summary>
	internal delegate void SenderEventHandler(Object Sender);
	internal delegate void ExceptionHandler(System.Exception E);
	[StructLayout(LayoutKind.Auto)]
	internal struct ControlAlignState
	{
		public TList AlignList;
		public TControl AControl;
		public TList LAlignControlList;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct ComponentReaderState
	{
		public System.ComponentModel.Component[] SubComponents;
		public TFilerFlags Flags;
		public System.ComponentModel.Component Component;
		public string CompClass;
		public System.ComponentModel.Component Result;
		public string CompName;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct FilerCursor
	{
		public TFiler Filer;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct FilerReader
	{
		public TFiler Filer;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct DockSourceHolder
	{
		public TDragDockObject DockSource;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct ZoneEnumerator
	{
		public TForEachZoneProc Proc;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct ControlZonePair
	{
		public TControl Control;
		public TDockZone CtlZone;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct DockHitResult
	{
		public TPoint MousePos;
		public TDockZone ResultZone;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct PropertyTypeInfo
	{
		public MemberInfo PropInfo;
		public Type PropType;
		public MarshalByRefObject Instance;
		public bool AncestorValid;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct ZoneLimitResult
	{
		public TDockZone AZone;
		public int LimitResult;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct StreamHolder
	{
		public TStream Stream;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct CanvasHolder
	{
		public TCanvas Canvas;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct StreamWrapper
	{
		public TStream Stream;
	}
	public enum ToolBarStyle : byte
	{
		tbNoEdges = 0,
		tbHiliteHotTrack = 1,
		tbNoOffset = 2,
		tbNoMark = 3,
		tbNoEtchedEffect = 4
	}
	public delegate void DataModuleEventHandler(TDataModule DataModule);
	public delegate void DataModuleCallback(TDataModule DataModule);
	/// <summary>
	/// Managed delegate shape for a native callback: pszText and prc arrive as raw pointers and
	/// cchText as the character count that goes with the text.
	/// </summary>
	public delegate int DTT_CALLBACK_PROC([THandle] IntPtr hdc, IntPtr pszText, int cchText, IntPtr prc, UInt32 dwFlags, [THandle] IntPtr lParam);
	/// <summary>
	/// Without ComImport the Guid only sets the interface's Type.GUID; it does not bind the type to
	/// a native interface.
	/// </summary>
	[Guid("1FB62321-44A7-11D0-9E93-0020AF3D82DA")]
	public interface IChangeNotifier
	{
		void Changed();
	}
	[Guid("B0FC9366-5F0E-11D3-A3B9-00C04F79AD3A")]
	public interface IExtendedHelpViewer : ICustomHelpViewer
	{
		bool UnderstandsTopic([In] string Topic);
		void DisplayTopic([In] string Topic);
		bool UnderstandsContext([In] int ContextID, [In] string HelpFileName);
		void DisplayHelpByContext([In] int ContextID, [In] string HelpFileName);
	}
	/// <summary>
	/// Adds a two-argument DisplayTopic overload next to the one-argument one from
	/// IExtendedHelpViewer, so implementers must supply both.
	/// </summary>
	[Guid("DD46A379-569A-46AA-89E5-8AACA764304B")]
	public interface IExtendedHelpViewer2 : ICustomHelpViewer, IExtendedHelpViewer
	{
		void DisplayIndex([In] string Topic);
		void DisplaySearch([In] string Topic);
		void DisplayTopic([In] string Topic, [In] string Anchor);
	}
	[Guid("B0FC9364-5F0E-11D3-A3B9-00C04F79AD3A")]
	public interface ICustomHelpViewer
	{
		string GetViewerName();
		/// <summary>
		/// Returns an int, not a bool, unlike UnderstandsTopic in the extended viewer.
		/// </summary>
		int UnderstandsKeyword([In] string HelpString);
		TStringList GetHelpStrings([In] string HelpString);
		bool CanShowTableOfContents();
		void ShowTableOfContents();
		void ShowHelp([In] string HelpString);
		void NotifyID([In] int ViewerID);
		void SoftShutDown();
		void ShutDown();
	}
	[Guid("B971E807-E3A6-11D1-AAB1-00C04FB16FBC")]
	public interface IDesignerNotify : System.IServiceProvider
	{
		void Modified();
		void Notification(MarshalByRefObject AnObject, TOperation Operation);
	}
	/// <summary>
	/// Form and IsControl are read-write properties hidden from property browsers by
	/// Browsable(false).
	/// </summary>
	public interface IDesignerHook : IDesignerNotify, System.IServiceProvider
	{
		[Browsable(false)]
		TCustomForm Form { get; set; }
		[Browsable(false)]
		bool IsControl { get; set; }
		/// <summary>
		/// Message is passed by ref so the hook can change the message the caller sees after the
		/// call.
		/// </summary>
		bool IsDesignMsg(TControl Sender, ref TMessage Message
);
		void PaintGrid();
		void PaintMenu();
		void ValidateRename(System.ComponentModel.Component AComponent, [In] string CurName, [In] string NewName);
		string UniqueName([In] string BaseName);
		System.ComponentModel.Component GetRoot();
	}
	[Guid("8619FD79-C281-11D1-AA60-00C04FA370E8")]
	public interface IDockManager
	{
		void BeginUpdate();
		void EndUpdate();
		/// <summary>
		/// CtlBounds is out, so every implementation must assign it before returning.
		/// </summary>
		void GetControlBounds(TControl Control, out TRect CtlBounds);
		void InsertControl(TControl Control, TAlign InsertAt, TControl DropCtl);
		void LoadFromStream(TStream Stream);
		void PaintSite([THandle] IntPtr DC);
		/// <summary>
		/// DockRect is ref, so the implementation reads the caller's rectangle and may adjust it in
		/// place.
		/// </summary>
		void PositionDockRect(TControl Client, TControl DropCtl, TAlign DropAlign, ref TRect DockRect
);
		void RemoveControl(TControl Control);
		void ResetBounds(bool Force);
		void SaveToStream(TStream Stream);
		void SetReplacingControl(TControl Control);
	}
	/// <summary>
	/// COM import using IEnumString's standard IID; InterfaceIsIUnknown means the methods follow
	/// the three IUnknown slots. Declared order is vtable order, so reordering or inserting members
	/// would call the wrong native slot.
	/// </summary>
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), Guid("00000101-0000-0000-C000-000000000046"), System.Runtime.InteropServices.ComImport]
	public interface IEnumString
	{
		/// <summary>
		/// PreserveSig returns the HRESULT as an int instead of throwing, so callers must check it:
		/// S_OK is 0, and S_FALSE (1) means fewer than celt items were returned.
		/// </summary>
		[PreserveSig]
		[return: HRESULT]
		int Next(int celt, [Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr, SizeParamIndex = 0)] string[] rgelt, out int pceltFetched);
		[PreserveSig]
		[return: HRESULT]
		int Skip(int celt);
		[PreserveSig]
		[return: HRESULT]
		int Reset();
		/// <summary>
		/// Clone returns a second enumerator through enm, starting at the same position as this
		/// one.
		/// </summary>
		[PreserveSig]
		[return: HRESULT]
		int Clone(out IEnumString enm);
	}
	/// <summary>
	/// GetFilter and SetFilter form a getter/setter pair, and ShowTopicHelp takes an Anchor as well
	/// as a topic and help file name.
	/// </summary>
	[Guid("006A65EE-9A5E-4EB1-828F-A7F1D79DD202")]
	public interface IHelpSystem3 : IHelpSystem2
	{
		void ShowIndex([In] string Topic, [In] string HelpFileName);
		void ShowSearch([In] string Topic, [In] string HelpFileName);
		void ShowTopicHelp([In] string Topic, [In] string Anchor, [In] string HelpFileName);
		string GetFilter();
		void SetFilter([In] string Filter);
	}
	/// <summary>
	/// Names IExtendedHelpViewer2's bases again; the filter pair has the same signatures as in
	/// IHelpSystem3.
	/// </summary>
	[Guid("991F8E1A-2E3F-4ACB-91A8-4B9587BBA878")]
	public interface IFilteredHelpViewer : IExtendedHelpViewer2, ICustomHelpViewer, IExtendedHelpViewer
	{
		string GetFilter();
		void SetFilter([In] string Filter);
	}
	[Guid("F65368F4-CA3B-482C-ABD2-3FC23F801D8B")]
	public interface IHelpSelector2 : IHelpSelector
	{
		int SelectContext(TStrings Viewers);
	}
	[Guid("69418F09-5E49-4899-9E13-9FE3C1497566")]
	public interface IHelpSystemFlags : ICustomHelpViewer, IExtendedHelpViewer
	{
		bool GetUseDefaultTopic();
		void SetUseDefaultTopic(bool AValue);
	}
	[Guid("6B0CDB05-C30A-414B-99C4-F11CD195385E")]
	public interface IHelpManager
	{
		/// <summary>
		/// Returns the handle as an int, not an IntPtr.
		/// </summary>
		int GetHandle();
		string GetHelpFile();
		void Release([In] int ViewerID);
	}
	[Guid("B0FC9358-5F0E-11D3-A3B9-00C04F79AD3A")]
	public interface IHelpSelector
	{
		int SelectKeyword(TStrings Keywords);
		int TableOfContents(TStrings Contents);
	}
	public interface IControl
	{
		TFont GetFont();
		[Browsable(false)]
		[System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.LinkDemand, Window=System.Security.Permissions.UIPermissionWindow.AllWindows)] bool GetMouseCapture();
		[System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.LinkDemand, Window=System.Security.Permissions.UIPermissionWindow.AllWindows)] void SetMouseCapture(bool Value);

		[Browsable(false)]
		TPopupMenu GetPopupMenu();
		void SetPopupMenu(TPopupMenu Value);

		void RestoreWndProc();
		/// <summary>
		/// HookDelegate and UnhookDelegate name the event by a string, not a typed member, and take
		/// a MulticastDelegate of any shape.
		/// </summary>
		void UnhookDelegate(string EventName, System.MulticastDelegate Handler);
		void WndProc(ref TMessage Msg);
		void HookDelegate(string EventName, System.MulticastDelegate Handler);
		[Browsable(false)]
		TDragMode GetDragMode();
		void SetDragMode(TDragMode Value);
	}
	public interface IDesignCollection
	{
		/// <summary>
		/// GetAttrCount gives the number of attributes, and GetAttr and GetItemAttr take an
		/// attribute index, with GetItemAttr also taking an item index.
		/// </summary>
		int GetAttrCount();
		string GetAttr(int Index);
		string GetItemAttr(int Index, int ItemIndex);
	}
	public interface IDesignCollectionItem
	{
		MarshalByRefObject GetOwner();
	}
	/// <summary>
	/// COM import of the shell's IAutoComplete. Init takes the edit window handle, an IEnumString
	/// source and two raw pointers passed as IntPtr, so callers own and keep alive any strings
	/// those pointers refer to.
	/// </summary>
	[Guid("00BB2762-6A77-11D0-A535-00C04FD7D062"), System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAutoComplete
	{
		[PreserveSig]
		[return: HRESULT]
		int Init([THandle] IntPtr hwndEdit, IEnumString punkACL, IntPtr pwszRegKeyPath, IntPtr pwszQuickComplete);
		[PreserveSig]
		[return: HRESULT]
		int Enable(Elrevia.Delphi.LongBool fEnable);
	}
	/// <summary>
	/// .NET does not carry vtable slots across ComImport interface inheritance, so IAutoComplete2
	/// repeats Init and Enable first, in IAutoComplete's order, before its own SetOptions and
	/// GetOptions; this keeps each method on its native slot.
	/// </summary>
	[Guid("EAC04BC0-3791-11d2-BB95-0060977B464C"), System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAutoComplete2
	{
		[PreserveSig]
		[return: HRESULT]
		int Init([THandle] System.IntPtr hwndEdit, Elrevia.Vcl.IEnumString punkACL, System.IntPtr pwszRegKeyPath, System.IntPtr pwszQuickComplete);
		[PreserveSig]
		[return: HRESULT]
		int Enable(Elrevia.Delphi.LongBool fEnable);
		[PreserveSig]
		[return: HRESULT]
		int SetOptions(System.UInt32 dwFlag);
		[PreserveSig]
		[return: HRESULT]
		int GetOptions(ref System.UInt32 dwFlag);
	}
}
