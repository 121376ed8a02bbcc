/*
 * Declares the VCL layer's shared value types: enumerations, bit-flag sets, numeric subranges,
 * event and callback delegate signatures, and a few interfaces, with no executable logic. Most set
 * types are paired with an ordinal enum named by TSetElementTypeAttribute, and each set bit is 1
 * shifted left by the matching ordinal, so converting a member to its set bit is a single shift.
 * Subrange enums carry only MinValue and MaxValue, and an attribute restates the same bounds for
 * properties typed with them. Event delegates pass their adjustable outcomes by ref, so the
 * raising code sees a handler's writes after the call returns. Callback delegates and the COM
 * IStream interface follow native signatures so they can be marshalled across the unmanaged
 * boundary.
 */
namespace Elrevia.Vcl {
    using Elrevia.Delphi;
    using Elrevia.Win32;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    
    
    /// <summary>
    /// Has the shape of the common-controls list-view compare callback: two item parameters plus
    /// the sort parameter passed to the sort call. The sign of the returned int orders the pair.
    /// </summary>
    public delegate int PFNLVCOMPARE(int lParam1, int lParam2, int lParamSort);
    
    /// <summary>
    /// Handled is passed by ref, so a handler setting it to true changes the caller's own variable,
    /// not a copy.
    /// </summary>
    public delegate void TActionEvent(Elrevia.Vcl.TBasicAction Action, ref bool Handled);
    
    /// <summary>
    /// A byte-sized ordinal with three states. A zero-initialised field reads as asNormal, because
    /// the default of any enum is its 0 value.
    /// </summary>
    public enum TActionListState : byte {
        
        asNormal = 0,
        
        asSuspended = 1,
        
        asSuspendedEnabled = 2,
    }
    
    public delegate void TAdvancedMenuDrawItemEvent(object Sender, Elrevia.Vcl.TCanvas ACanvas, Elrevia.Vcl.TRect ARect, Elrevia.Vcl.TOwnerDrawState State);
    
    /// <summary>
    /// Values are plain ordinals, not flags, so only one alignment applies at a time. A
    /// zero-initialised field defaults to alNone.
    /// </summary>
    public enum TAlign : byte {
        
        alNone = 0,
        
        alTop = 1,
        
        alBottom = 2,
        
        alLeft = 3,
        
        alRight = 4,
        
        alClient = 5,
        
        alCustom = 6,
    }

    public delegate bool TAlignInsertBeforeEvent(Elrevia.Vcl.TWinControl Sender, Elrevia.Vcl.TControl C1, Elrevia.Vcl.TControl C2);
    
    /// <summary>
    /// Every geometry value and the align rectangle are passed by ref, so a handler can move or
    /// resize the control by assigning to them. AlignInfo is passed by value and is read-only
    /// context.
    /// </summary>
    public delegate void TAlignPositionEvent(Elrevia.Vcl.TWinControl Sender, Elrevia.Vcl.TControl Control, ref int NewLeft, ref int NewTop, ref int NewWidth, ref int NewHeight, ref Elrevia.Vcl.TRect AlignRect, Elrevia.Vcl.TAlignInfo AlignInfo);
    
    public enum TAlignment : byte {
        
        taLeftJustify = 0,
        
        taRightJustify = 1,
        
        taCenter = 2,
    }

    /// <summary>
    /// afIgnored is 0, so an uninitialised value means the alpha channel is ignored.
    /// </summary>
    public enum TAlphaFormat : byte {
        
        afIgnored = 0,
        
        afDefined = 1,
        
        afPremultiplied = 2,
    }

    public delegate void TAncestorNotFoundEvent(Elrevia.Vcl.TReader Reader, string ComponentName, [TAliasType(typeof(TClassType))] TClassType ComponentClass, ref System.ComponentModel.Component Component);
    
    /// <summary>
    /// These ordinals are the bit positions used by TAnchors: akRight is 2, so its set bit is 1
    /// &lt;&lt; 2 = 4.
    /// </summary>
    public enum TAnchorKind : byte {
        
        akLeft = 0,
        
        akTop = 1,
        
        akRight = 2,
        
        akBottom = 3,
    }

    /// <summary>
    /// Set form of TAnchorKind, with one bit per kind. For example, akLeft | akTop is 1 + 2 = 3,
    /// and all four anchors give 15, which fits easily in the byte underlying type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TAnchorKind))]
    public enum TAnchors : byte {
        akLeft = 1,
        akTop = 2,
        akRight = 4,
        akBottom = 8,
    }

    /// <summary>
    /// SuppressUnmanagedCodeSecurity tells the runtime to skip the code-access security stack walk
    /// on calls through this delegate. The result is the 32-bit LongBool rather than a managed
    /// bool.
    /// </summary>
    [SuppressUnmanagedCodeSecurity()]
    public delegate LongBool TAnimateWindowProc([THandle()] IntPtr hWnd, uint dwTime, uint dwFlags);
    
    /// <summary>
    /// Seven ordinals, 0 to 6, one per autocomplete option. They index the bits of
    /// TAutoCompleteOptions.
    /// </summary>
    public enum TAutoCompleteOption : byte {
        
        acoAutoSuggest = 0,
        
        acoAutoAppend = 1,
        
        acoSearch = 2,
        
        acoFilterPrefixes = 3,
        
        acoUseTab = 4,
        
        acoUpDownKeyDropsList = 5,
        
        acoRtlReading = 6,
    }

    /// <summary>
    /// Each option is 1 shifted by its ordinal: acoRtlReading has ordinal 6, so its bit is 64. All
    /// seven together make 127, still inside a byte.
    /// </summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TAutoCompleteOption))]
    public enum TAutoCompleteOptions : byte {
        acoAutoSuggest = 1,
        acoAutoAppend = 2,
        acoSearch = 4,
        acoFilterPrefixes = 8,
        acoUseTab = 16,
        acoUpDownKeyDropsList = 32,
        acoRtlReading = 64,
    }
    
    /// <summary>
    /// A plain ordinal rather than a flag set, so exactly one icon kind is chosen. bfNone is the
    /// zero default.
    /// </summary>
    public enum TBalloonFlags : byte {
        
        bfNone = 0,
        
        bfInfo = 1,
        
        bfWarning = 2,
        
        bfError = 3,
    }

    public enum TBalloonHintStyle : byte {
        
        bhsStandard = 0,
        
        bhsBalloon = 1,
    }

    /// <summary>
    /// bvNone is 0, so an unset bevel cut means no bevel is drawn.
    /// </summary>
    public enum TBevelCut : byte {
        
        bvNone = 0,
        
        bvLowered = 1,
        
        bvRaised = 2,
        
        bvSpace = 3,
    }
    
    public enum TBevelEdge : byte {
        
        beLeft = 0,
        
        beTop = 1,
        
        beRight = 2,
        
        beBottom = 3,
    }
    
    /// <summary>
    /// The set of edges a bevel applies to. beLeft | beRight is 1 + 4 = 5, and all four edges give
    /// 15.
    /// </summary>
    [System.SerializableAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TBevelEdge))]
    [System.FlagsAttribute()]
    public enum TBevelEdges : byte {
        
        beLeft = 1,
        
        beTop = 2,
        
        beRight = 4,
        
        beBottom = 8,
    }

    public enum TBevelKind : byte {
        
        bkNone = 0,
        
        bkTile = 1,
        
        bkSoft = 2,
        
        bkFlat = 3,
    }
    
    /// <summary>
    /// The subrange starts at 1, so a bevel width of zero is outside the allowed bounds. The
    /// maximum, 0x7FFFFFFF, is int.MaxValue, so every allowed value also fits in a signed int even
    /// though the underlying type is uint.
    /// </summary>
    [TUInt32SubrangeAttribute(1, 0x7FFFFFFF, typeof(uint))]
    [TSubrangeAttribute()]
    public enum TBevelWidth : uint {
        
        MinValue = 1,
        
        MaxValue = 0x7FFFFFFF,
    }

    /// <summary>
    /// Ordinal reading/alignment modes. bdLeftToRight is 0 and is the default.
    /// </summary>
    public enum TBiDiMode : byte {
        
        bdLeftToRight = 0,
        
        bdRightToLeft = 1,
        
        bdRightToLeftNoAlign = 2,
        
        bdRightToLeftReadingOnly = 3,
    }
    
    public enum TBitmapHandleType : byte {
        
        bmDIB = 0,
        
        bmDDB = 1,
    }

    public enum TBooleanToStringRule : byte {
        
        bsrAsIs = 0,
        
        bsrLower = 1,
        
        bsrUpper = 2,
    }
    
    /// <summary>
    /// Ordinals 0 to 3 that index the bits of TBorderIcons.
    /// </summary>
    public enum TBorderIcon : byte {
        
        biSystemMenu = 0,
        
        biMinimize = 1,
        
        biMaximize = 2,
        
        biHelp = 3,
    }

    /// <summary>
    /// The caption-bar icons as a set. A window showing the system menu and minimise but not
    /// maximise is 1 + 2 = 3; all four icons give 15.
    /// </summary>
    [System.SerializableAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TBorderIcon))]
    [System.FlagsAttribute()]
    public enum TBorderIcons : byte {
        
        biSystemMenu = 1,
        
        biMinimize = 2,
        
        biMaximize = 4,
        
        biHelp = 8,
    }

    /// <summary>
    /// A subrange over TFormBorderStyle limited to 0..1. Its bsNone and bsSingle carry the same
    /// ordinals as TFormBorderStyle's members of those names, so casting between the two types
    /// keeps their meaning. TFormBorderStyle values 2 to 5 fall outside this range.
    /// </summary>
    [TUInt32SubrangeAttribute(0, 1, typeof(TFormBorderStyle))]
    [TSubrangeAttribute()]
    public enum TBorderStyle : byte {
        
        bsNone = 0,
        
        bsSingle = 1,
    }
    
    /// <summary>
    /// Unlike TBevelWidth, zero is inside this range, so a border width may be 0. The top bound is
    /// int.MaxValue.
    /// </summary>
    [TSubrangeAttribute()]
    [TUInt32SubrangeAttribute(0, 0x7FFFFFFF, typeof(uint))]
    public enum TBorderWidth : uint {
        
        MinValue = 0,
        
        MaxValue = 0x7FFFFFFF,
    }

    /// <summary>
    /// Ordinal brush patterns. bsSolid is 0 and so is the default, and bsClear (1) is a distinct
    /// value rather than an absence of style.
    /// </summary>
    public enum TBrushStyle : byte {
        
        bsSolid = 0,
        
        bsClear = 1,
        
        bsHorizontal = 2,
        
        bsVertical = 3,
        
        bsFDiagonal = 4,
        
        bsBDiagonal = 5,
        
        bsCross = 6,
        
        bsDiagCross = 7,
    }

    /// <summary>
    /// Ordinals 0 to 2 whose set form is TCachedDataBits.
    /// </summary>
    public enum TCachedDataBit : byte {
        
        ciMinValue = 0,
        
        ciMaxValue = 1,
        
        ciParams = 2,
    }
    
    /// <summary>
    /// One bit per cached item. For example, ciMinValue | ciParams is 1 + 4 = 5.
    /// </summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TCachedDataBit))]
    public enum TCachedDataBits : byte {
        ciMinValue = 1,
        ciMaxValue = 2,
        ciParams = 4,
    }
    
    /// <summary>
    /// NewWidth and NewHeight are ref, so a handler can change the proposed size. Resize is ref
    /// too, so the handler can also accept or refuse the resize.
    /// </summary>
    public delegate void TCanResizeEvent(object Sender, ref int NewWidth, ref int NewHeight, ref bool Resize);
    
    public enum TCanvasOrientation : byte {
        
        coLeftToRight = 0,
        
        coRightToLeft = 1,
    }
    
    [System.SerializableAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TCanvasStates))]
    [System.FlagsAttribute()]
    public enum TCanvasState : byte {
        csHandleValid = 1,
        csFontValid = 2,
        csPenValid = 4,
        csBrushValid = 8,
    }
    
    public enum TCanvasStates : byte {

        csHandleValid = 0,
        
        csFontValid = 1,
        
        csPenValid = 2,
        
        csBrushValid = 3,
    }

    /// <summary>
    /// caNone is 0, the default before any handler assigns a different action.
    /// </summary>
    public enum TCloseAction : byte {
        
        caNone = 0,
        
        caHide = 1,
        
        caFree = 2,
        
        caMinimize = 3,
    }

    /// <summary>
    /// Action is ref, so the close action a handler assigns is what the caller reads back
    /// afterwards.
    /// </summary>
    public delegate void TCloseEvent(object Sender, ref Elrevia.Vcl.TCloseAction Action);
    
    /// <summary>
    /// CanClose is ref, so a handler can veto the close by assigning false to the caller's
    /// variable.
    /// </summary>
    public delegate void TCloseQueryEvent(object Sender, ref bool CanClose);
    
    /// <summary>
    /// Ordinals describing a collection item event. cnExtracting and cnDeleting are separate
    /// values, so a handler can tell the two apart.
    /// </summary>
    public enum TCollectionNotification : byte {
        
        cnAdded = 0,
        
        cnExtracting = 1,
        
        cnDeleting = 2,
    }
    
    /// <summary>
    /// The values are ordinals, not bit counts: cd8Bit is 3 and cd32Bit is 6. A colour depth must
    /// be mapped, not computed from the number itself.
    /// </summary>
    public enum TColorDepth : byte {
        
        cdDefault = 0,
        
        cdDeviceDependent = 1,
        
        cd4Bit = 2,
        
        cd8Bit = 3,
        
        cd16Bit = 4,
        
        cd24Bit = 5,
        
        cd32Bit = 6,
    }

    public enum TComboBoxExStyle : byte {
        
        csExDropDown = 0,
        
        csExSimple = 1,
        
        csExDropDownList = 2,
    }
    
    /// <summary>
    /// Ordinals 0 to 4 that give the bit positions in TComboBoxExStyles.
    /// </summary>
    public enum TComboBoxExStyleEx : byte {
        csExCaseSensitive = 0,
        csExNoEditImage = 1,
        csExNoEditImageIndent = 2,
        csExNoSizeLimit = 3,
        csExPathWordBreak = 4,
    }
    
    /// <summary>
    /// Set form of TComboBoxExStyleEx. For example, csExCaseSensitive | csExNoSizeLimit is 1 + 8 =
    /// 9, and all five styles give 31.
    /// </summary>
    [System.SerializableAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TComboBoxExStyleEx))]
    [System.FlagsAttribute()]
    public enum TComboBoxExStyles : byte {
        csExCaseSensitive = 1,
        csExNoEditImage = 2,
        csExNoEditImageIndent = 4,
        csExNoSizeLimit = 8,
        csExPathWordBreak = 16,
    }
    
    public delegate bool TCompareTextProc(string AText, string AOther);
    
    /// <summary>
    /// Twelve flags from 1 to 2048, which is more than the eight bits a byte can hold, hence the
    /// ushort underlying type. For example, a component that is both loading and reading is 1 | 2 =
    /// 3.
    /// </summary>
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TComponentStateItem))]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    public enum TComponentState : ushort {
        
        csLoading = 1,
        
        csReading = 2,
        
        csWriting = 4,
        
        csDestroying = 8,
        
        csDesigning = 16,
        
        csAncestor = 32,
        
        csUpdating = 64,
        
        csFixups = 128,
        
        csFreeNotification = 256,
        
        csInline = 512,
        
        csDesignInstance = 1024,
        
        csNotificationSent = 2048,
    }
    
    /// <summary>
    /// Four flags, 1 to 8. Every combination fits below 16 in the byte.
    /// </summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TComponentStyleItem))]
    public enum TComponentStyle : byte {
        
        csInheritable = 1,
        
        csCheckPropAvail = 2,
        
        csSubComponent = 4,
        
        csTransient = 8,
    }
    
    /// <summary>
    /// All four limits are ref, so a handler can tighten or relax the min and max sizes the caller
    /// then applies.
    /// </summary>
    public delegate void TConstrainedResizeEvent(object Sender, ref int MinWidth, ref int MinHeight, ref int MaxWidth, ref int MaxHeight);
    
    /// <summary>
    /// The range 0 to 0x7FFFFFFF includes zero and stops at int.MaxValue.
    /// </summary>
    [TUInt32SubrangeAttribute(0, 0x7FFFFFFF, typeof(uint))]
    [TSubrangeAttribute()]
    public enum TConstraintSize : uint {
        MinValue = 0,
        
        MaxValue = 0x7FFFFFFF,
    }

    public delegate void TContextPopupEvent(object Sender, Elrevia.Vcl.TPoint MousePos, ref bool Handled);
    
    /// <summary>
    /// Sixteen flags, from 1 to 32768 (1 &lt;&lt; 15). They use every bit of the ushort, so one
    /// more state would need a wider underlying type.
    /// </summary>
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TControlStateItem))]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    public enum TControlState : ushort {
        
        csLButtonDown = 1,
        
        csClicked = 2,
        
        csPalette = 4,
        
        csReadingState = 8,
        
        csAlignmentNeeded = 16,
        
        csFocusing = 32,
        
        csCreating = 64,
        
        csPaintCopy = 128,
        
        csCustomPaint = 256,
        
        csDestroyingHandle = 512,
        
        csDocking = 1024,
        
        csDesignerHide = 2048,
        
        csPanning = 4096,
        
        csRecreating = 8192,
        
        csAligning = 16384,
        
        csGlassPaint = 32768,
    }
    
    /// <summary>
    /// Twenty-one flags. The highest, csAlignWithMargins, is 1048576 (1 &lt;&lt; 20), which is past
    /// ushort range, hence uint. Eleven higher bits are still free.
    /// </summary>
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TControlStyleItem))]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    public enum TControlStyle : uint {
        
        csAcceptsControls = 1,
        
        csCaptureMouse = 2,
        
        csDesignInteractive = 4,
        
        csClickEvents = 8,
        
        csFramed = 16,
        
        csSetCaption = 32,
        
        csOpaque = 64,
        
        csDoubleClicks = 128,
        
        csFixedWidth = 256,
        
        csFixedHeight = 512,
        
        csNoDesignVisible = 1024,
        
        csReplicatable = 2048,
        
        csNoStdEvents = 4096,
        
        csDisplayDragImage = 8192,
        
        csReflector = 16384,
        
        csActionClient = 32768,
        
        csMenuEvents = 65536,
        
        csNeedsBorderPaint = 131072,
        
        csParentBackground = 262144,
        
        csPannable = 524288,
        
        csAlignWithMargins = 1048576,
    }
    
    /// <summary>
    /// Component is passed by ref, so a handler can supply the instance the reader then uses.
    /// </summary>
    public delegate void TCreateComponentEvent(Elrevia.Vcl.TReader Reader, [TAliasType(typeof(TClassType))] TClassType ComponentClass, ref System.ComponentModel.Component Component);
    
    /// <summary>
    /// Ordinals for the four custom-draw phases: before and after painting, and before and after
    /// erasing.
    /// </summary>
    public enum TCustomDrawStage : byte {
        
        cdPrePaint = 0,
        
        cdPostPaint = 1,
        
        cdPreErase = 2,
        
        cdPostErase = 3,
    }

    /// <summary>
    /// Nine flags. cdsIndeterminate at 256 needs a ninth bit, which is why the type is ushort. A
    /// selected and focused item is 1 | 16 = 17.
    /// </summary>
    [System.SerializableAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TCustomDrawStateItem))]
    [System.FlagsAttribute()]
    public enum TCustomDrawState : ushort {
        cdsSelected = 1,
        cdsGrayed = 2,
        cdsDisabled = 4,
        cdsChecked = 8,
        cdsFocused = 16,
        cdsDefault = 32,
        cdsHot = 64,
        cdsMarked = 128,
        cdsIndeterminate = 256,
    }
    
    public enum TCustomDrawTarget : byte {
        
        dtControl = 0,
        
        dtItem = 1,
        
        dtSubItem = 2,
    }

    /// <summary>
    /// Ordinal monitor choices. dmDesktop is 0 and is the default.
    /// </summary>
    public enum TDefaultMonitor : byte {
        
        dmDesktop = 0,
        
        dmPrimary = 1,
        
        dmMainForm = 2,
        
        dmActiveForm = 3,
    }

    public enum TDisplayCode : byte {
        
        drBounds = 0,
        
        drIcon = 1,
        
        drLabel = 2,
        
        drSelectBounds = 3,
    }
    
    /// <summary>
    /// Source is typed as a TDragDockObject, so a handler receives docking details rather than an
    /// arbitrary drag source.
    /// </summary>
    public delegate void TDockDropEvent(object Sender, Elrevia.Vcl.TDragDockObject Source, int X, int Y);
    
    public enum TDockOrientation : byte {
        
        doNoOrient = 0,
        
        doHorizontal = 1,
        
        doVertical = 2,
    }

    /// <summary>
    /// Accept is ref, so a handler decides whether the drop is allowed for the current State and
    /// position.
    /// </summary>
    public delegate void TDockOverEvent(object Sender, Elrevia.Vcl.TDragDockObject Source, int X, int Y, Elrevia.Vcl.TDragState State, ref bool Accept);
    
    public delegate void TDragDropEvent(object Sender, object Source, int X, int Y);
    
    public enum TDragKind : byte {
        
        dkDrag = 0,
        
        dkDock = 1,
    }
    
    /// <summary>
    /// Ordinals 0 to 5 naming each drag notification, from enter through cancel plus target lookup.
    /// </summary>
    public enum TDragMessage : byte {
        
        dmDragEnter = 0,
        
        dmDragLeave = 1,
        
        dmDragMove = 2,
        
        dmDragDrop = 3,
        
        dmDragCancel = 4,
        
        dmFindTarget = 5,
    }

    public enum TDragMode : byte {
        
        dmManual = 0,
        
        dmAutomatic = 1,
    }

    /// <summary>
    /// Same member names and values as DragActionKind, but the two are distinct types, so moving a
    /// value from one to the other needs an explicit cast.
    /// </summary>
    internal enum TDragOperation : byte {
        
        dopNone = 0,
        
        dopDrag = 1,
        
        dopDock = 2,
    }
    
    /// <summary>
    /// Accept is ref, so the handler's verdict reaches the caller. Source is plain object, unlike
    /// the docking variant.
    /// </summary>
    public delegate void TDragOverEvent(object Sender, object Source, int X, int Y, Elrevia.Vcl.TDragState State, ref bool Accept);
    
    /// <summary>
    /// Ordinals for where the pointer is relative to a target: entering, leaving or moving inside.
    /// </summary>
    public enum TDragState : byte {
        
        dsDragEnter = 0,
        
        dsDragLeave = 1,
        
        dsDragMove = 2,
    }

    public delegate void TDrawTabEvent(Elrevia.Vcl.TCustomTabControl Control, int TabIndex, Elrevia.Vcl.TRect Rect, bool Active);
    
    public enum TDrawingStyle : byte {
        
        dsFocus = 0,
        
        dsSelected = 1,
        
        dsNormal = 2,
        
        dsTransparent = 3,
    }
    
    /// <summary>
    /// dupIgnore is 0, so a list whose duplicates setting is never assigned ignores duplicates by
    /// default.
    /// </summary>
    public enum TDuplicates : byte {
        
        dupIgnore = 0,
        
        dupAccept = 1,
        
        dupError = 2,
    }
    
    public enum TEdgeBorder : byte {
        
        ebLeft = 0,
        
        ebTop = 1,
        
        ebRight = 2,
        
        ebBottom = 3,
    }
    
    /// <summary>
    /// Set form of TEdgeBorder. For example, top and bottom edges are 2 + 8 = 10.
    /// </summary>
    [System.SerializableAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TEdgeBorder))]
    [System.FlagsAttribute()]
    public enum TEdgeBorders : byte {
        
        ebLeft = 1,
        
        ebTop = 2,
        ebRight = 4,
        ebBottom = 8,
    }
    
    /// <summary>
    /// esNone is 0, the default edge style.
    /// </summary>
    public enum TEdgeStyle : byte {
        
        esNone = 0,
        
        esRaised = 1,
        
        esLowered = 2,
    }

    /// <summary>
    /// epNone is 0, so text is not shortened unless another position is chosen.
    /// </summary>
    public enum TEllipsisPosition : byte {
        epNone = 0,
        epPathEllipsis = 1,
        epEndEllipsis = 2,
        epWordEllipsis = 3,
    }
    
    public delegate void TEndDragEvent(object Sender, object Target, int X, int Y);
    
    public delegate void TExceptionEvent(object Sender, System.Exception E);
    
    /// <summary>
    /// Returns LongBool, the 32-bit native BOOL, so the delegate matches a native callback that
    /// returns a full int-sized boolean.
    /// </summary>
    public delegate LongBool TFNAbortProc([THandle()] IntPtr DC, int p2);
    
    public delegate void TFNDrawText([THandle()] IntPtr DC, string Text, ref Elrevia.Vcl.TRect TextRect, uint TextFlags);
    
    /// <summary>
    /// Has the Win32 hook procedure shape: a hook code plus two pointer-sized parameters, returning
    /// a pointer-sized result.
    /// </summary>
    [return: THandle()]
    public delegate IntPtr TFNHookProc(int code, [THandle()] IntPtr wparam, [THandle()] IntPtr lparam);
    
    /// <summary>
    /// The internal TFNImm delegates from here on match Input Method Manager function signatures.
    /// Each carries SuppressUnmanagedCodeSecurity, so calls through them skip the security stack
    /// walk.
    /// </summary>
    [SuppressUnmanagedCodeSecurity()]
    internal delegate int TFNImmGetCompositionString([THandle()] IntPtr hImc, uint dWord1, IntPtr lpBuf, uint dwBufLen);
    
    [SuppressUnmanagedCodeSecurity()]
    [return: THandle()]
    internal delegate IntPtr TFNImmGetContext([THandle()] IntPtr hWnd);
    
    [SuppressUnmanagedCodeSecurity()]
    internal delegate bool TFNImmGetConversionStatus([THandle()] IntPtr hImc, ref uint Conversion, ref uint Sentence);
    
    [SuppressUnmanagedCodeSecurity()]
    internal delegate bool TFNImmIsIME([THandle()] IntPtr hKl);
    
    [SuppressUnmanagedCodeSecurity()]
    internal delegate bool TFNImmNotifyIME([THandle()] IntPtr hImc, uint dwAction, uint dwIndex, uint dwValue);
    
    [SuppressUnmanagedCodeSecurity()]
    internal delegate bool TFNImmReleaseContext([THandle()] IntPtr hWnd, [THandle()] IntPtr hImc);
    
    [SuppressUnmanagedCodeSecurity()]
    internal delegate bool TFNImmSetCompositionFont([THandle()] IntPtr hImc, ref tagLOGFONT lpLogfont);
    
    [SuppressUnmanagedCodeSecurity()]
    internal delegate bool TFNImmSetCompositionWindow([THandle()] IntPtr hImc, ref tagCOMPOSITIONFORM lpCompForm);
    
    [SuppressUnmanagedCodeSecurity()]
    internal delegate bool TFNImmSetConversionStatus([THandle()] IntPtr hImc, uint Conversion, uint Sentence);
    
    [SuppressUnmanagedCodeSecurity()]
    internal delegate bool TFNImmSetOpenStatus([THandle()] IntPtr hImc, bool fOpen);
    
    [return: THandle()]
    public delegate IntPtr TFNMsgHookProc(int code, [THandle()] IntPtr wparam, [THandle()] IntPtr lparam);
    
    /// <summary>
    /// [In] on the ref structs limits their marshalling to the inward direction, so the callback
    /// reads the font and metric data rather than returning changes to them.
    /// </summary>
    public delegate int TFNOldFontEnumProc([In()] ref Elrevia.Win32.tagLOGFONT logfont, [In()] ref Elrevia.Win32.tagTEXTMETRIC textmetric, uint dword, [THandle()] IntPtr lparam);
    
    /// <summary>
    /// The thread start shape: one pointer parameter and an unsigned exit code.
    /// </summary>
    public delegate uint TFNThreadStartRoutine(IntPtr lpThreadParameter);
    
    public delegate void TFNTimerProc([THandle()] IntPtr p1, uint p2, [THandle()] IntPtr p3, uint p4);
    
    [SuppressUnmanagedCodeSecurity()]
    internal delegate bool TFNWINNLSEnableIME([THandle()] IntPtr hwnd, LongBool @bool);
    
    public delegate LongBool TFNWndEnumProc([THandle()] IntPtr p1, [THandle()] IntPtr p2);
    
    /// <summary>
    /// Has the Win32 window procedure shape: handle, message number and two pointer-sized
    /// parameters, with a pointer-sized result.
    /// </summary>
    [return: THandle()]
    public delegate IntPtr TFNWndProc([THandle()] IntPtr p1, uint p2, [THandle()] IntPtr p3, [THandle()] IntPtr p4);
    
    /// <summary>
    /// Ordinals 0 to 2 whose set form is TFilerFlags.
    /// </summary>
    public enum TFilerFlag : byte {
        
        ffInherited = 0,
        
        ffChildPos = 1,
        
        ffInline = 2,
    }
    
    /// <summary>
    /// For example, an inherited child with a stored position is ffInherited | ffChildPos = 3.
    /// </summary>
    [System.SerializableAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TFilerFlag))]
    [System.FlagsAttribute()]
    public enum TFilerFlags : byte {
        
        ffInherited = 1,
        ffChildPos = 2,
        ffInline = 4,
    }

    public enum TFillStyle : byte {
        
        fsSurface = 0,
        
        fsBorder = 1,
    }
    
    public delegate void TFinalizeHWNDNotify([THandle()] IntPtr Handle);
    
    public delegate void TFindAncestorEvent(Elrevia.Vcl.TWriter Writer, System.ComponentModel.Component Component, string Name, ref System.ComponentModel.Component Ancestor, ref System.ComponentModel.Component RootAncestor);
    
    /// <summary>
    /// ComponentClass is ref, so a handler can supply or replace the class the reader will
    /// instantiate for ClassName.
    /// </summary>
    public delegate void TFindComponentClassEvent(Elrevia.Vcl.TReader Reader, string ClassName, [TAliasType(typeof(TClassType))] ref TClassType ComponentClass);
    
    public delegate void TFindComponentInstanceEvent(Elrevia.Vcl.TReader Reader, string Name, ref object Instance);
    
    public delegate System.ComponentModel.Component TFindGlobalComponent(string Name);
    
    public enum TFindItemKind : byte {
        
        fkCommand = 0,
        
        fkHandle = 1,
        
        fkShortCut = 2,
    }

    /// <summary>
    /// Address and Error are both ref, so a handler can resolve the method and also clear the error
    /// flag in a single call.
    /// </summary>
    public delegate void TFindMethodEvent(Elrevia.Vcl.TReader Reader, string MethodName, ref MemberInfo Address, ref bool Error);
    
    public delegate void TFindMethodInstanceEvent(Elrevia.Vcl.TReader Reader, string MethodName, ref Elrevia.Delphi.TMethod Method, ref bool Error);
    
    public delegate void TFindMethodNameEvent(Elrevia.Vcl.TWriter Writer, Elrevia.Delphi.TMethod Method, ref string MethodName);
    
    /// <summary>
    /// Ordinals selecting a float formatting style. ffGeneral is 0 and is the default.
    /// </summary>
    public enum TFloatFormat : byte {
        
        ffGeneral = 0,
        
        ffExponent = 1,
        
        ffFixed = 2,
        
        ffNumber = 3,
        
        ffCurrency = 4,
    }
    
    /// <summary>
    /// Ordinals naming the float storage kinds, not their byte sizes.
    /// </summary>
    public enum TFloatType : byte {
        
        ftSingle = 0,
        
        ftDouble = 1,
        
        ftExtended = 2,
        
        ftComp = 3,
        
        ftCurr = 4,
    }
    
    public enum TFontPitch : byte {
        
        fpDefault = 0,
        
        fpVariable = 1,
        
        fpFixed = 2,
    }
    
    /// <summary>
    /// Ordinals 0 to 3 that index the bits of TFontStyles.
    /// </summary>
    public enum TFontStyle : byte {
        
        fsBold = 0,
        
        fsItalic = 1,
        
        fsUnderline = 2,
        
        fsStrikeOut = 3,
    }
    
    /// <summary>
    /// Set form of TFontStyle. Bold italic is 1 | 2 = 3, and all four styles give 15.
    /// </summary>
    [System.SerializableAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TFontStyle))]
    [System.FlagsAttribute()]
    public enum TFontStyles : byte {
        fsBold = 1,
        fsItalic = 2,
        fsUnderline = 4,
        fsStrikeOut = 8,
    }
    
    public delegate void TForEachZoneProc(Elrevia.Vcl.TDockZone Zone);
    
    /// <summary>
    /// Ordinal border styles 0 to 5. TBorderStyle reuses the first two, 0 and 1.
    /// </summary>
    public enum TFormBorderStyle : byte {
        
        bsNone = 0,
        
        bsSingle = 1,
        
        bsSizeable = 2,
        
        bsDialog = 3,
        
        bsToolWindow = 4,
        
        bsSizeToolWin = 5,
    }

    /// <summary>
    /// Six flags, 1 to 32. Several can be set at once, for example visible and modal is 2 | 8 = 10.
    /// </summary>
    [System.SerializableAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TFormStateItem))]
    [System.FlagsAttribute()]
    public enum TFormState : byte {
        
        fsCreating = 1,
        
        fsVisible = 2,
        
        fsShowing = 4,
        
        fsModal = 8,
        
        fsCreatedMDIChild = 16,
        
        fsActivated = 32,
    }
    
    /// <summary>
    /// fsNormal is 0, so a form is normal unless another style is assigned.
    /// </summary>
    public enum TFormStyle : byte {
        
        fsNormal = 0,
        
        fsMDIChild = 1,
        
        fsMDIForm = 2,
        
        fsStayOnTop = 3,
    }
    
    public delegate void TGetChildProc(System.ComponentModel.Component Child);
    
    public delegate void TGetClass([TAliasType(typeof(TClassType))] TClassType AClass);
    
    public delegate void TGetHandleEvent([THandle()] ref IntPtr Handle);
    
    /// <summary>
    /// All four component references are ref, so a handler can supply each lookup value for the
    /// caller.
    /// </summary>
    public delegate void TGetLookupInfoEvent(ref System.MarshalByRefObject Ancestor, ref System.ComponentModel.Component Root, ref System.ComponentModel.Component LookupRoot, ref System.ComponentModel.Component RootAncestor);
    
    /// <summary>
    /// InfluenceRect and CanDock are ref. A handler can reshape the docking area and decide whether
    /// DockClient may dock at MousePos.
    /// </summary>
    public delegate void TGetSiteInfoEvent(object Sender, Elrevia.Vcl.TControl DockClient, ref Elrevia.Vcl.TRect InfluenceRect, Elrevia.Vcl.TPoint MousePos, ref bool CanDock);
    
    public enum TGradientDirection : byte {
        
        gdHorizontal = 0,
        
        gdVertical = 1,
    }
    
    /// <summary>
    /// Ordinals 0 to 2 selecting which size is asked for in a theme part-size query.
    /// </summary>
    public enum THEMESIZE : byte {
        
        TS_MIN = 0,
        
        TS_TRUE = 1,
        
        TS_DRAW = 2,
    }
    
    /// <summary>
    /// The bounds are -2147483647 to 2147483647. int.MinValue, -2147483648, lies one below the
    /// lower bound and is outside the range.
    /// </summary>
    [Elrevia.Delphi.TInt32SubrangeAttribute(-2147483647, 0x7FFFFFFF, typeof(int))]
    [Elrevia.Delphi.TSubrangeAttribute()]
    public enum THelpContext : int {
        
        MinValue = -2147483647,
        
        MaxValue = 0x7FFFFFFF,
    }
    
    /// <summary>
    /// Returns a bool and also takes CallHelp by ref, so a handler reports two separate outcomes to
    /// the caller.
    /// </summary>
    public delegate bool THelpEvent(ushort Command, object Data, ref bool CallHelp);
    
    public enum THelpType : byte {
        
        htKeyword = 0,
        
        htContext = 1,
    }

    /// <summary>
    /// HintStr and CanShow are ref, so a handler can rewrite the hint text or suppress the hint
    /// entirely.
    /// </summary>
    public delegate void THintEvent(ref string HintStr, ref bool CanShow);
    
    /// <summary>
    /// Twelve ordinals, 0 to 11, that index the bits of THitTests.
    /// </summary>
    public enum THitTest : byte {
        
        htAbove = 0,
        
        htBelow = 1,
        
        htNowhere = 2,
        
        htOnItem = 3,
        
        htOnButton = 4,
        
        htOnIcon = 5,
        
        htOnIndent = 6,
        
        htOnLabel = 7,
        
        htOnRight = 8,
        
        htOnStateIcon = 9,
        
        htToLeft = 10,
        
        htToRight = 11,
    }
    
    /// <summary>
    /// htToRight has ordinal 11, so its bit is 1 &lt;&lt; 11 = 2048. Twelve bits exceed a byte,
    /// hence ushort. An item hit on its label is htOnItem | htOnLabel = 8 | 128 = 136.
    /// </summary>
    [System.SerializableAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(THitTest))]
    [System.FlagsAttribute()]
    public enum THitTests : ushort {
        htAbove = 1,
        htBelow = 2,
        htNowhere = 4,
        htOnItem = 8,
        htOnButton = 16,
        htOnIcon = 32,
        htOnIndent = 64,
        htOnLabel = 128,
        htOnRight = 256,
        htOnStateIcon = 512,
        htToLeft = 1024,
        htToRight = 2048,
    }
    
    public enum TIconArrangement : byte {
        
        iaTop = 0,
        
        iaLeft = 1,
    }

    public delegate bool TIdentToInt(string Ident, ref int Int);
    
    public delegate void TIdleEvent(object Sender, ref bool Done);
    
    public enum TImageAlignment : byte {
        
        iaLeft = 0,
        
        iaRight = 1,
        
        iaTop = 2,
        
        iaBottom = 3,
        
        iaCenter = 4,
    }
    
    /// <summary>
    /// The return value is a raw HRESULT int rather than an exception, so callers check the code
    /// themselves. SuppressUnmanagedCodeSecurity skips the security stack walk.
    /// </summary>
    [SuppressUnmanagedCodeSecurity()]
    [return: HRESULT()]
    internal delegate int TImageListWriteExProc([THandle()] IntPtr ImageList, uint Flags, IStream Stream);
    
    public enum TImageType : byte {
        
        itImage = 0,
        
        itMask = 1,
    }
    
    /// <summary>
    /// imDisable is 0, so an unset IME mode reads as disabled rather than imDontCare (3).
    /// </summary>
    public enum TImeMode : byte {
        
        imDisable = 0,
        
        imClose = 1,
        
        imOpen = 2,
        
        imDontCare = 3,
        
        imSAlpha = 4,
        
        imAlpha = 5,
        
        imHira = 6,
        
        imSKata = 7,
        
        imKata = 8,
        
        imChinese = 9,
        
        imSHanguel = 10,
        
        imHanguel = 11,
    }

    /// <summary>
    /// Mirrors TIdentToInt in the other direction. The bool result reports success, and the ref
    /// parameter receives the converted value.
    /// </summary>
    public delegate bool TIntToIdent(int Int, ref string Ident);
    
    public delegate bool TIsUniqueGlobalComponentName(string Name);
    
    /// <summary>
    /// Ordinals naming which part of an item changed: text, image or state.
    /// </summary>
    public enum TItemChange : byte {
        
        ctText = 0,
        
        ctImage = 1,
        
        ctState = 2,
    }

    internal enum TImageDataType : byte {
        
        idtDefault = 0,
        
        idt2Default = 1,
        
        idt32bit = 2,
        
        idt64bit = 3,
        
        idt232bit = 4,
        
        idt264bit = 5,
    }
    
    /// <summary>
    /// Ordinals selecting a search mode. ifData (0) is the default.
    /// </summary>
    public enum TItemFind : byte {
        
        ifData = 0,
        
        ifPartialString = 1,
        
        ifExactString = 2,
        
        ifNearest = 3,
    }
    
    [System.SerializableAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TItemRequests))]
    [System.FlagsAttribute()]
    public enum TItemRequest : byte {
        irText = 1,
        irImage = 2,
        irParam = 4,
        irState = 8,
        irIndent = 16,
    }
    
    public enum TItemRequests : byte {

        irText = 0,
        
        irImage = 1,
        
        irParam = 2,
        
        irState = 3,
        
        irIndent = 4,
    }
    
    /// <summary>
    /// Ordinals 0 to 5 that index the bits of TItemStates.
    /// </summary>
    public enum TItemState : byte {
        
        isNone = 0,
        
        isCut = 1,
        
        isDropHilited = 2,
        
        isFocused = 3,
        
        isSelected = 4,
        
        isActivating = 5,
    }

    /// <summary>
    /// isNone has its own bit (1). So the empty set (0) and a set containing only isNone (1) are
    /// different values and must not be treated as the same.
    /// </summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [Elrevia.Delphi.TSetElementTypeAttribute(typeof(TItemState))]
    public enum TItemStates : byte {
        isNone = 1,
        isCut = 2,
        isDropHilited = 4,
        isFocused = 8,
        isSelected = 16,
        isActivating = 32,
    }

    /// <summary>
    /// Receives each menu item in turn. Its bool result lets the callee report back per item.
    /// </summary>
    internal delegate bool TIterator(TMenuItem MenuItem);
    
    /// <summary>
    /// Key is a ref ushort, so a handler can replace or clear the key code the caller then
    /// processes.
    /// </summary>
    public delegate void TKeyEvent(object Sender, ref ushort Key, Elrevia.Vcl.TShiftState Shift);
    
    /// <summary>
    /// Key is a ref char, so a handler can substitute or clear the typed character.
    /// </summary>
    public delegate void TKeyPressEvent(object Sender, ref char Key);
    
    /// <summary>
    /// DefaultDraw is ref, so a handler decides for each Stage whether default drawing still runs.
    /// </summary>
    public delegate void TLVAdvancedCustomDrawEvent(Elrevia.Vcl.TCustomListView Sender, Elrevia.Vcl.TRect ARect, Elrevia.Vcl.TCustomDrawStage Stage, ref bool DefaultDraw);
    
    /// <summary>
    /// Like the control-level event, but per item, with the item's custom-draw State flags also
    /// supplied.
    /// </summary>
    public delegate void TLVAdvancedCustomDrawItemEvent(Elrevia.Vcl.TCustomListView Sender, Elrevia.Vcl.TListItem Item, Elrevia.Vcl.TCustomDrawState State, Elrevia.Vcl.TCustomDrawStage Stage, ref bool DefaultDraw);

    /// <summary>
    /// The GuidAttribute gives the interface a fixed interface id for lookups by GUID.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("4CF9EA88-BD20-4045-B9BE-1F23BA11335C")]
    internal interface IHelpViewerRegistry {
        
        /// <summary>
        /// Takes a viewer and returns an IHelpManager, which links each registered viewer to the
        /// manager it reports to.
        /// </summary>
        IHelpManager RegisterViewer([System.Runtime.InteropServices.InAttribute()] ICustomHelpViewer newViewer);
    }
    
    /// <summary>
    /// A single query for the form's style. See the TFormStyle ordinals.
    /// </summary>
    public interface IMDIForm {
        
        TFormStyle GetFormStyle();
    }
    
    /// <summary>
    /// Width and Height are ref, so an implementation reports the measured size back through the
    /// caller's variables.
    /// </summary>
    public interface IMenuItem {
        
        void MeasureItem(Elrevia.Vcl.TCanvas ACanvas, ref int Width, ref int Height);
    }
    
    public interface IOleForm {
        
        void OnDestroy();
        
        void OnResize();
    }

    /// <summary>
    /// Each method returns a bool for success and delivers its result through an out or in
    /// parameter instead of throwing.
    /// </summary>
    public interface IProxyTypInfoSupport {
        bool GetMethodProp(object AInstance, MemberInfo APropInfo, out Elrevia.Delphi.TMethod AMethod);
        
        bool SetMethodProp(object AInstance, MemberInfo APropInfo, [In()] Elrevia.Delphi.TMethod AMethod);
        
        bool GetUnitName(Type ATypeInfo, out string AUnitName);
    }
    
    /// <summary>
    /// Only BeginWrite returns a value, so callers of the write side get a bool that the read side
    /// does not supply.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("7B108C52-1D8F-4CDB-9CDF-57E071193D3F")]
    public interface IReadWriteSync {
        
        void BeginRead();
        
        void EndRead();
        
        bool BeginWrite();
        
        void EndWrite();
    }

    [System.Runtime.InteropServices.GuidAttribute("1A7B2224-1EAE-4313-BAD6-3C32F8F77085")]
    public interface ISpecialWinHelpViewer : IExtendedHelpViewer, ICustomHelpViewer {
        
        bool CallWinHelp(int Handle, [In()] string HelpFile, ushort Command, int Data);
    }

    /// <summary>
    /// ComImport, the interface-id Guid and InterfaceIsIUnknown bind this declaration to an
    /// existing COM interface. Method order therefore follows the vtable and must not be
    /// rearranged.
    /// </summary>
    [ComImport()]
    [Guid("0000000C-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStream {
        
        /// <summary>
        /// PreserveSig returns the HRESULT as an int instead of throwing. SizeParamIndex=1 tells
        /// the marshaller that cb gives the buffer length, and pcbRead is a raw pointer for the
        /// count actually read.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: HRESULT()]
        int Read([Out()][MarshalAs(UnmanagedType.LPArray, SizeParamIndex=1)] byte[] pv, int cb, IntPtr pcbRead);
        
        /// <summary>
        /// As with Read, cb sizes the marshalled array, and the count written goes through a raw
        /// pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: HRESULT()]
        int Write([In()][MarshalAs(UnmanagedType.LPArray, SizeParamIndex=1)] byte[] pv, int cb, IntPtr pcbWritten);
        
        /// <summary>
        /// dwOrigin selects the reference point for the seek. The new position is written through
        /// the raw pointer rather than returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: HRESULT()]
        int Seek(long dlibMove, int dwOrigin, IntPtr libNewPosition);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: HRESULT()]
        int SetSize(long libNewSize);
        
        /// <summary>
        /// The byte counts come back through raw pointers, and the status comes back as the
        /// HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: HRESULT()]
        int CopyTo(IStream stm, long cb, IntPtr cbRead, IntPtr cbWritten);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: HRESULT()]
        int Commit(int grfCommitFlags);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: HRESULT()]
        int Revert();
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: HRESULT()]
        int LockRegion(long libOffset, long cb, int dwLockType);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: HRESULT()]
        int UnlockRegion(long libOffset, long cb, int dwLockType);
        
        /// <summary>
        /// The statistics structure arrives through an out parameter, and success or failure is in
        /// the returned HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: HRESULT()]
        int Stat(out Elrevia.Win32.tagSTATSTG statstg, int grfStatFlag);
        
        /// <summary>
        /// The new stream comes through the out parameter, with status in the HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: HRESULT()]
        int Clone(out IStream stm);
    }

    /// <summary>
    /// A persistence contract over TStream: one method to load and one to save, both against the
    /// same stream type.
    /// </summary>
    [Guid("B8CD12A3-267A-11D4-83DA-00C04F60B2DD")]
    public interface IStreamPersist {
        
        void LoadFromStream(Elrevia.Vcl.TStream Stream);
        
        void SaveToStream(Elrevia.Vcl.TStream Stream);
    }
    
    /// <summary>
    /// A cursor is a small signed number: the negative ones are the stock cursors named in the
    /// Controls unit's Cursors table, the positive ones are those an application adds to Screen.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public enum TCursor : short { }

    /// <summary>
    /// A control's window procedure: the message is handed on by reference so the handler can
    /// set its Result.
    /// </summary>
    public delegate void TWndMethod(ref Elrevia.Vcl.TMessage Message);

    /// <summary>
    /// Allow is ref, so a handler can block Client from undocking to NewTarget.
    /// </summary>
    public delegate void TUnDockEvent(object Sender, Elrevia.Vcl.TControl Client, Elrevia.Vcl.TWinControl NewTarget, ref bool Allow);

    /// <summary>
    /// What the mouse is doing after DragInitControl: nothing yet, dragging, or docking.
    /// </summary>
    internal enum DragActionKind : byte { dopNone, dopDrag, dopDock }

    /// <summary>
    /// Three members a windowed control exposes through this interface: focus navigation, window
    /// creation parameters and focus-change notification.
    /// </summary>
    public interface IWinControl {
        
        void SelectNext(Elrevia.Vcl.TWinControl CurControl, bool GoForward, bool CheckTabStop);
        
        /// <summary>
        /// Params is ref, so an implementation adjusts the caller's creation parameters in place.
        /// </summary>
        void CreateParams(ref Elrevia.Vcl.TCreateParams Params);
        
        /// <summary>
        /// A LinkDemand is checked when a caller is linked to this method, and requires that caller
        /// to hold UIPermission for all windows.
        /// </summary>
        [UIPermissionAttribute(SecurityAction.LinkDemand, Window=UIPermissionWindow.AllWindows)]
        void FocusChanged(Elrevia.Vcl.TWinControl NewFocusControl);
    }
}
