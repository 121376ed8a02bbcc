/*
 * Declares the event and callback delegate signatures, plain ordinal enums, [Flags] set enums and
 * bounded subrange enums for the Vcl namespace. Nothing here holds state or runs logic; the types
 * are tied together only by attributes. Each [Flags] enum names its element enum through
 * TSetElementType, and where that element enum is declared here, bit n of the set stands for the
 * element whose ordinal is n. Subrange enums carry their bounds in a TUInt32Subrange or
 * TInt32Subrange attribute, most also as MinValue and MaxValue members. Delegates with ref
 * parameters let a handler pass a value back to whoever raised the event.
 */
using Elrevia.Delphi;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Elrevia {
	namespace Vcl {
		/// <summary>
		/// Advanced custom-draw hook for a list view subitem; unlike TLVCustomDrawSubItemEvent it
		/// also receives the drawing Stage. Because DefaultDraw is ref, whatever the handler
		/// assigns is what the raising code sees after the call returns.
		/// </summary>
		public delegate void TLVAdvancedCustomDrawSubItemEvent(TCustomListView Sender, TListItem Item, int SubItem, TCustomDrawState State, TCustomDrawStage Stage, ref bool DefaultDraw);
		public delegate void TLVChangeEvent(object Sender, TListItem Item, TItemChange Change);
		/// <summary>
		/// Pre-change counterpart of TLVChangeEvent: AllowChange is ref, so the handler can answer
		/// whether the change may go ahead; that is its only way to return a result.
		/// </summary>
		public delegate void TLVChangingEvent(object Sender, TListItem Item, TItemChange Change, ref bool AllowChange);
		public delegate void TLVCheckedItemEvent(object Sender, TListItem Item);
		public delegate void TLVColumnClickEvent(object Sender, TListColumn Column);
		public delegate void TLVColumnRClickEvent(object Sender, TListColumn Column, TPoint Point);
		/// <summary>
		/// Comparison as an event: the result goes back through ref Compare rather than as a return
		/// value, whereas TLVCompareProc below returns it directly. Both also take an extra object
		/// supplied by the caller alongside the two items.
		/// </summary>
		public delegate void TLVCompareEvent(object Sender, TListItem Item1, TListItem Item2, [Variant] object Data, ref int Compare);
		public delegate int TLVCompareProc(TListItem lParam1, TListItem lParam2, [Variant] object lParamSort);
		/// <summary>
		/// The class reference is passed by ref, so the handler may replace it, and the value seen
		/// after the call is the handler's choice.
		/// </summary>
		public delegate void TLVCreateItemClassEvent(TCustomListView Sender, [Elrevia.Delphi.TAliasType(typeof(TListItem.ListItemClass))]ref TListItem.ListItemClass ItemClass);
		/// <summary>
		/// Whole-control custom draw, given the area as ARect; DefaultDraw is ref here just as in
		/// the item and subitem variants.
		/// </summary>
		public delegate void TLVCustomDrawEvent(TCustomListView Sender, TRect ARect, ref bool DefaultDraw);
		public delegate void TLVCustomDrawItemEvent(TCustomListView Sender, TListItem Item, TCustomDrawState State, ref bool DefaultDraw);
		public delegate void TLVCustomDrawSubItemEvent(TCustomListView Sender, TListItem Item, int SubItem, TCustomDrawState State, ref bool DefaultDraw);
		public delegate void TLVDeletedEvent(object Sender, TListItem Item);
		/// <summary>
		/// Owner-draw handler. State is a TOwnerDrawState flag set, so an item that is both
		/// selected and focused arrives as odSelected | odFocused = 1 + 16 = 17.
		/// </summary>
		public delegate void TLVDrawItemEvent(TCustomListView Sender, TListItem Item, TRect Rect, TOwnerDrawState State);
		/// <summary>
		/// The edited text arrives in S, and because S is ref, any rewrite by the handler replaces
		/// it for the caller.
		/// </summary>
		public delegate void TLVEditedEvent(object Sender, TListItem Item, ref string S);
		public delegate void TLVEditingEvent(object Sender, TListItem Item, ref bool AllowEdit);
		/// <summary>
		/// InfoTip is ref, so the handler writes or changes the tip text shown for Item.
		/// </summary>
		public delegate void TLVInfoTipEvent(object Sender, TListItem Item, ref string InfoTip);
		public delegate void TLVNotifyEvent(object Sender, TListItem Item);
		public delegate void TLVOwnerDataEvent(object Sender, TListItem Item);
		/// <summary>
		/// Lookup for owner-data list views: the search inputs all come in by value, and the found
		/// position goes back through ref Index.
		/// </summary>
		public delegate void TLVOwnerDataFindEvent(object Sender, TItemFind Find, string FindString, TPoint FindPosition, object FindData, int StartIndex, TSearchDirection Direction, bool Wrap, ref int Index);
		public delegate void TLVOwnerDataHintEvent(object Sender, int StartIndex, int EndIndex);
		/// <summary>
		/// Reports a whole range StartIndex..EndIndex with its old and new TItemStates, so a single
		/// call can cover many items.
		/// </summary>
		public delegate void TLVOwnerDataStateChangeEvent(object Sender, int StartIndex, int EndIndex, TItemStates OldState, TItemStates NewState);
		/// <summary>
		/// Selected is passed by value, so the handler learns the new selection state but cannot
		/// change it through this call.
		/// </summary>
		public delegate void TLVSelectItemEvent(object Sender, TListItem Item, bool Selected);
		public delegate void TLVSubItemImageEvent(object Sender, TListItem Item, int SubItem, ref int ImageIndex);

		/// <summary>
		/// Plain ordinal enum: members take 0, 1, 2 ... in declaration order, so arAlignBottom = 0
		/// and arSnapToGrid = 5. Inserting or reordering a member shifts every later value.
		/// </summary>
		public enum TListArrangement : byte {
			arAlignBottom,
			arAlignLeft,
			arAlignRight,
			arAlignTop,
			arDefault,
			arSnapToGrid
		}
		public enum TListAssignOp : byte {
			laCopy,
			laAnd,
			laOr,
			laXor,
			laSrcUnique,
			laDestUnique
		}
		/// <summary>
		/// Element enum for TListGroupStateSet. Each member's ordinal is the bit position it takes
		/// in that set, so lgsCollapsed (2) maps to 1 &lt;&lt; 2 = 4.
		/// </summary>
		public enum TListGroupState : byte {
			lgsNormal,
			lgsHidden,
			lgsCollapsed,
			lgsNoHeader,
			lgsCollapsible,
			lgsFocused,
			lgsSelected,
			lgsSubseted,
			lgsSubSetLinkFocused
		}
		/// <summary>
		/// Bit set over TListGroupState. Nine elements need bits up to 256, which is why the
		/// underlying type is ushort rather than byte. Combine members with |, e.g. lgsHidden |
		/// lgsCollapsed = 2 + 4 = 6.
		/// </summary>
		[Flags]
		[Serializable]
		[Elrevia.Delphi.TSetElementType(typeof(TListGroupState))]
		public enum TListGroupStateSet : ushort {
			/// <summary>
			/// Unlike in the element enum, lgsNormal here is 1, not 0, so the empty set is the
			/// value 0 and has no named member.
			/// </summary>
			lgsNormal = 1,
			lgsHidden = 2,
			lgsCollapsed = 4,
			lgsNoHeader = 8,
			lgsCollapsible = 16,
			lgsFocused = 32,
			lgsSelected = 64,
			lgsSubseted = 128,
			lgsSubSetLinkFocused = 256
		}
		public enum TListHotTrackStyle : byte {
			htHandPoint,
			htUnderlineCold,
			htUnderlineHot
		}
		/// <summary>
		/// Three hot-track styles fit in a byte: htUnderlineHot, ordinal 2, becomes 1 &lt;&lt; 2 =
		/// 4, and all three together make 7.
		/// </summary>
		[Flags]
		[Serializable]
		[Elrevia.Delphi.TSetElementType(typeof(TListHotTrackStyle))]
		public enum TListHotTrackStyles : byte {
			htHandPoint = 1,
			htUnderlineCold = 2,
			htUnderlineHot = 4
		}
		/// <summary>
		/// Same member names and ordinals as TSortType below, but the two are distinct types, so
		/// converting between them needs an explicit cast.
		/// </summary>
		public enum TListItemsSortType : byte {
			stNone,
			stData,
			stText,
			stBoth
		}
		public enum TListNotification : byte {
			lnAdded,
			lnExtracted,
			lnDeleted
		}
		/// <summary>
		/// Returns the comparison result directly and takes both items as object, so it can compare
		/// any reference type.
		/// </summary>
		public delegate int TListSortCompare(object Item1, object Item2);
		public enum TLoadResource : byte {
			lrDefaultColor,
			lrDefaultSize,
			lrFromFile,
			lrMap3DColors,
			lrTransparent,
			lrMonoChrome
		}
		/// <summary>
		/// Flag set over TLoadResource. It has six elements, and the highest bit is 32, for
		/// lrMonoChrome (ordinal 5).
		/// </summary>
		[Flags]
		[Serializable]
		[Elrevia.Delphi.TSetElementType(typeof(TLoadResource))]
		public enum TLoadResources : byte {
			lrDefaultColor = 1,
			lrDefaultSize = 2,
			lrFromFile = 4,
			lrMap3DColors = 8,
			lrTransparent = 16,
			lrMonoChrome = 32
		}
		public enum TLocaleOptions : byte {
			loInvariantLocale,
			loUserLocale
		}
		/// <summary>
		/// Subrange of uint bounded 0..2147483647, so the largest allowed value equals int.MaxValue
		/// and converts to int without overflow. The bounds appear twice, in the attribute and as
		/// MinValue/MaxValue; change both together.
		/// </summary>
		[TUInt32Subrange(0u, 2147483647u, typeof(uint))]
		[TSubrange]
		public enum TMarginSize : uint {
			MinValue = 0u,
			MaxValue = 2147483647u
		}
		/// <summary>
		/// Here the singular name is the [Flags] set and the plural TMenuAnimations below is the
		/// element enum, the reverse of pairs such as TParamFlag/TParamFlags. The bits still follow
		/// the element ordinals, e.g. maNone, ordinal 4, is 16.
		/// </summary>
		[Serializable]
		[Flags]
		[Elrevia.Delphi.TSetElementType(typeof(TMenuAnimations))]
		public enum TMenuAnimation : byte {
			maLeftToRight = 1,
			maRightToLeft = 2,
			maTopToBottom = 4,
			maBottomToTop = 8,
			maNone = 16
		}
		/// <summary>
		/// Element enum for TMenuAnimation, running from maLeftToRight = 0 to maNone = 4; each
		/// ordinal is that member's bit position in the set.
		/// </summary>
		public enum TMenuAnimations : byte {
			maLeftToRight,
			maRightToLeft,
			maTopToBottom,
			maBottomToTop,
			maNone
		}
		/// <summary>
		/// Subrange 0..1 over TMenuItemAutoFlag, so maParent (2) lies outside it. Instead of
		/// MinValue/MaxValue, the members repeat maAutomatic = 0 and maManual = 1, so their values
		/// match that enum when cast.
		/// </summary>
		[TUInt32Subrange(0u, 1u, typeof(TMenuItemAutoFlag))]
		[TSubrange]
		public enum TMenuAutoFlag : byte {
			maAutomatic = 0,
			maManual = 1
		}
		public enum TMenuBreak : byte {
			mbNone,
			mbBreak,
			mbBarBreak
		}
		public delegate void TMenuChangeEvent(object Sender, TMenuItem Source, bool Rebuild);
		public delegate void TMenuDrawItemEvent(object Sender, TCanvas ACanvas, TRect ARect, bool Selected);
		public enum TMenuItemAutoFlag : byte {
			maAutomatic,
			maManual,
			maParent
		}
		/// <summary>
		/// Width and Height are ref, so the handler reports the measured size back through them.
		/// </summary>
		public delegate void TMenuMeasureItemEvent(object Sender, TCanvas ACanvas, ref int Width, ref int Height);
		/// <summary>
		/// Both parameters are ref: the handler may alter the message itself as well as set
		/// Handled.
		/// </summary>
		public delegate void TMessageEvent(ref tagMSG Msg, ref bool Handled);
		public enum TMethodKind : byte {
			mkProcedure,
			mkFunction,
			mkConstructor,
			mkDestructor,
			mkClassProcedure,
			mkClassFunction,
			mkClassConstructor,
			mkOperatorOverload,
			mkSafeProcedure,
			mkSafeFunction
		}
		/// <summary>
		/// Callback with a bool result. Handles are passed as IntPtr, and the rectangle goes by
		/// reference but is marked [In], which declares it input-only to the marshaller.
		/// </summary>
		public delegate bool TMonitorEnumProc([Elrevia.Delphi.THandle] IntPtr hm, [Elrevia.Delphi.THandle] IntPtr dc, [In] ref TRect r, [Elrevia.Delphi.THandle] IntPtr l);
		public enum TMouseActivate : byte {
			maDefault,
			maActivate,
			maActivateAndEat,
			maNoActivate,
			maNoActivateAndEat
		}
		/// <summary>
		/// The hit-test and mouse details come in by value; the chosen TMouseActivate goes back
		/// through the ref parameter.
		/// </summary>
		public delegate void TMouseActivateEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y, int HitTest, ref TMouseActivate MouseActivate);
		/// <summary>
		/// Ordinal enum with mbLeft = 0, mbRight = 1 and mbMiddle = 2. It is not a flag set;
		/// buttons held together appear as ssLeft, ssRight and ssMiddle in TShiftState.
		/// </summary>
		public enum TMouseButton : byte {
			mbLeft,
			mbRight,
			mbMiddle
		}
		public delegate void TMouseEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y);
		public delegate void TMouseMoveEvent(object Sender, TShiftState Shift, int X, int Y);
		/// <summary>
		/// WheelDelta carries the wheel amount, and Handled is ref, so the handler can report back
		/// that it dealt with the wheel.
		/// </summary>
		public delegate void TMouseWheelEvent(object Sender, TShiftState Shift, int WheelDelta, TPoint MousePos, ref bool Handled);
		public delegate void TMouseWheelUpDownEvent(object Sender, TShiftState Shift, TPoint MousePos, ref bool Handled);
		public delegate void TNotifyEvent(object Sender);
		public enum TNullCompareRule : byte {
			ncrError,
			ncrStrict,
			ncrLoose
		}
		public enum TOperation : byte {
			opInsert,
			opRemove
		}
		public enum TOrdType : byte {
			otSByte,
			otUByte,
			otSWord,
			otUWord,
			otSLong,
			otULong
		}
		/// <summary>
		/// Subrange 0..3 of byte, allowing only four overlay values, with MinValue 0 and MaxValue
		/// 3.
		/// </summary>
		[TSubrange]
		[TUInt32Subrange(0u, 3u, typeof(byte))]
		public enum TOverlay : byte {
			MinValue = 0,
			MaxValue = 3
		}
		/// <summary>
		/// Thirteen flags need bit 4096 (1 &lt;&lt; 12), which is past a byte, hence ushort. A
		/// selected and checked item is odSelected | odChecked = 9.
		/// </summary>
		[Serializable]
		[Flags]
		[Elrevia.Delphi.TSetElementType(typeof(OwnerDrawState))]
		public enum TOwnerDrawState : ushort {
			odSelected = 1,
			odGrayed = 2,
			odDisabled = 4,
			odChecked = 8,
			odFocused = 16,
			odDefault = 32,
			odHotLight = 64,
			odInactive = 128,
			odNoAccel = 256,
			odNoFocusRect = 512,
			odReserved1 = 1024,
			odReserved2 = 2048,
			odComboBoxEdit = 4096
		}
		public enum TParamFlag : byte {
			pfVar,
			pfConst,
			pfArray,
			pfAddress,
			pfReference,
			pfOut
		}
		/// <summary>
		/// Flag set over TParamFlag. pfOut, ordinal 5, is 1 &lt;&lt; 5 = 32, so all six flags
		/// together make 63, still within a byte.
		/// </summary>
		[Serializable]
		[Flags]
		[Elrevia.Delphi.TSetElementType(typeof(TParamFlag))]
		public enum TParamFlags : byte {
			pfVar = 1,
			pfConst = 2,
			pfArray = 4,
			pfAddress = 8,
			pfReference = 16,
			pfOut = 32
		}
		/// <summary>
		/// Sixteen ordinals, from pmBlack = 0 through pmNotXor = 15. Anything that treats these as
		/// numbers depends on this exact order.
		/// </summary>
		public enum TPenMode : byte {
			pmBlack,
			pmWhite,
			pmNop,
			pmNot,
			pmCopy,
			pmNotCopy,
			pmMergePenNot,
			pmMaskPenNot,
			pmMergeNotPen,
			pmMaskNotPen,
			pmMerge,
			pmNotMerge,
			pmMask,
			pmNotMask,
			pmXor,
			pmNotXor
		}
		public enum TPenStyle : byte {
			psSolid,
			psDash,
			psDot,
			psDashDot,
			psDashDotDot,
			psClear,
			psInsideFrame,
			psUserStyle,
			psAlternate
		}
		/// <summary>
		/// pfDevice = 0 and pfCustom = 8 bracket the fixed bit depths. The numeric value is a
		/// position, not a bit count, so pf8bit is 3.
		/// </summary>
		public enum TPixelFormat : byte {
			pfDevice,
			pf1bit,
			pf4bit,
			pf8bit,
			pf15bit,
			pf16bit,
			pf24bit,
			pf32bit,
			pfCustom
		}
		public enum TPopupAlignment : byte {
			paLeft,
			paRight,
			paCenter
		}
		public enum TPopupMode : byte {
			pmNone,
			pmAuto,
			pmExplicit
		}
		public enum TPosition : byte {
			poDesigned,
			poDefault,
			poDefaultPosOnly,
			poDefaultSizeOnly,
			poScreenCenter,
			poDesktopCenter,
			poMainFormCenter,
			poOwnerFormCenter
		}
		/// <summary>
		/// TPosition, TPrintScale and TPrinterOrientation all use the po prefix; they are separate
		/// types, so their members do not clash, and TPrintScale.poNone and TPosition.poDesigned
		/// are both 0.
		/// </summary>
		public enum TPrintScale : byte {
			poNone,
			poProportional,
			poPrintToFit
		}
		/// <summary>
		/// Set over TPrinterCapability. pcCollation, ordinal 2, is bit 4, so all three capabilities
		/// together are 7.
		/// </summary>
		[Serializable]
		[Flags]
		[Elrevia.Delphi.TSetElementType(typeof(TPrinterCapability))]
		public enum TPrinterCapabilities : byte {
			pcCopies = 1,
			pcOrientation = 2,
			pcCollation = 4
		}
		public enum TPrinterCapability : byte {
			pcCopies,
			pcOrientation,
			pcCollation
		}
		public enum TPrinterOrientation : byte {
			poPortrait,
			poLandscape
		}
		/// <summary>
		/// These share the ps prefix with TPenStyle and TProgressStage, so TPrinterState.psNoHandle
		/// and TPenStyle.psSolid are both 0 but unrelated.
		/// </summary>
		public enum TPrinterState : byte {
			psNoHandle,
			psHandleIC,
			psHandleDC
		}
		/// <summary>
		/// PercentDone is a byte, so its type allows 0..255; Stage tells the handler where in the
		/// TProgressStage sequence the call falls.
		/// </summary>
		public delegate void TProgressEvent(object Sender, TProgressStage Stage, byte PercentDone, bool RedrawNow, TRect R, string Msg);
		public enum TProgressStage : byte {
			psStarting,
			psRunning,
			psEnding
		}
		public delegate void TReadComponentsProc(System.ComponentModel.Component Component);
		/// <summary>
		/// Handled is ref, so the handler can report that it dealt with the reading error.
		/// </summary>
		public delegate void TReaderError(TReader Reader, string Message, ref bool Handled);
		public delegate void TReaderProc(TReader Reader);
		/// <summary>
		/// Name is ref, so the handler may substitute the name that was read.
		/// </summary>
		public delegate void TReferenceNameEvent(TReader Reader, ref string Name);
		public enum TResType : byte {
			rtBitmap,
			rtCursor,
			rtIcon
		}
		/// <summary>
		/// Six scaling flags, with sfDesignSize the highest at 32; combine them with |, e.g. sfLeft
		/// | sfTop = 3.
		/// </summary>
		[Serializable]
		[Flags]
		[Elrevia.Delphi.TSetElementType(typeof(FormStoredProperty))]
		public enum TScalingFlags : byte {
			sfLeft = 1,
			sfTop = 2,
			sfWidth = 4,
			sfHeight = 8,
			sfFont = 16,
			sfDesignSize = 32
		}
		/// <summary>
		/// Subrange 1..32767 of ushort: zero is excluded, and the top stays within short.MaxValue.
		/// </summary>
		[TUInt32Subrange(1u, 32767u, typeof(ushort))]
		[TSubrange]
		public enum TScrollBarInc : ushort {
			MinValue = 1,
			MaxValue = 32767
		}
		public enum TScrollBarKind : byte {
			sbHorizontal,
			sbVertical
		}
		public enum TScrollBarStyle : byte {
			ssRegular,
			ssFlat,
			ssHotTrack
		}
		public enum TScrollDirection : byte {
			sdLeft,
			sdRight,
			sdUp,
			sdDown
		}
		/// <summary>
		/// TScrollDirection and TSearchDirection share sdLeft = 0 and sdRight = 1 and then diverge.
		/// A cast between them maps by number only, so sdDown (3) becomes sdBelow (3), and sdAll
		/// (4) has no counterpart.
		/// </summary>
		public enum TSearchDirection : byte {
			sdLeft,
			sdRight,
			sdAbove,
			sdBelow,
			sdAll
		}
		/// <summary>
		/// soBeginning = 0, soCurrent = 1 and soEnd = 2 follow the same order as
		/// System.IO.SeekOrigin's Begin, Current and End, so a numeric cast between the two lines
		/// up.
		/// </summary>
		public enum TSeekOrigin : byte {
			soBeginning,
			soCurrent,
			soEnd
		}
		/// <summary>
		/// SuppressUnmanagedCodeSecurity skips the runtime security stack walk for unmanaged calls
		/// on runtimes that apply code access security. The window handle is an IntPtr, and the
		/// bool result reports the call's outcome.
		/// </summary>
		[System.Security.SuppressUnmanagedCodeSecurity]
		public delegate bool TSetLayeredWindowAttributes([Elrevia.Delphi.THandle] IntPtr Hwnd, uint crKey, byte bAlpha, uint dwFlags);
		/// <summary>
		/// Name is ref, so the handler can change the name given to Component.
		/// </summary>
		public delegate void TSetNameEvent(TReader Reader, System.ComponentModel.Component Component, ref string Name);
		/// <summary>
		/// Flag and Section describe the setting change; the handler writes its answer to ref
		/// Result.
		/// </summary>
		public delegate void TSettingChangeEvent(object Sender, int Flag, string Section, ref int Result);
		/// <summary>
		/// Seven modifier and button flags, up to ssDouble = 64; Shift and Ctrl held together is
		/// ssShift | ssCtrl = 5.
		/// </summary>
		[Serializable]
		[Flags]
		[Elrevia.Delphi.TSetElementType(typeof(ShiftState))]
		public enum TShiftState : byte {
			ssShift = 1,
			ssAlt = 2,
			ssCtrl = 4,
			ssLeft = 8,
			ssRight = 16,
			ssMiddle = 32,
			ssDouble = 64
		}
		/// <summary>
		/// The key message itself is ref, along with Handled, so the handler can read and modify it
		/// in place.
		/// </summary>
		public delegate void TShortCutEvent(ref TWMKey Msg, ref bool Handled);
		public enum TShowAction : byte {
			saIgnore,
			saRestore,
			saMinimize,
			saMaximize
		}
		/// <summary>
		/// All three parameters are ref: the handler can rewrite the hint text, veto display
		/// through CanShow, and adjust HintInfo.
		/// </summary>
		public delegate void TShowHintEvent(ref string HintStr, ref bool CanShow, ref THintInfo HintInfo);
		/// <summary>
		/// Thirteen tags, from stErr = 0 to stObj = 12. The order is part of each value, so any
		/// stored numbers would change if members were reordered.
		/// </summary>
		public enum TSimpleType : byte {
			stErr,
			stEmp,
			stNul,
			stBoo,
			stI32,
			stU32,
			stI64,
			stU64,
			stDec,
			stDtm,
			stDbl,
			stStr,
			stObj
		}
		public enum TSizingOrientation : byte {
			soNone,
			soHorizontal,
			soVertical
		}
		public enum TSortType : byte {
			stNone,
			stData,
			stText,
			stBoth
		}
		/// <summary>
		/// Subrange 1..2147483647 of uint, so a length of 0 falls below the allowed minimum.
		/// </summary>
		[TSubrange]
		[TUInt32Subrange(1u, 2147483647u, typeof(uint))]
		public enum TSoundexLength : uint {
			MinValue = 1u,
			MaxValue = 2147483647u
		}
		public enum TSplitRectType : byte {
			srLeft,
			srRight,
			srTop,
			srBottom
		}
		public delegate void TStartDockEvent(object Sender, ref TDragDockObject DragObject);
		/// <summary>
		/// DragObject is ref, so the handler may supply or replace the object used for the drag, as
		/// in TStartDockEvent above.
		/// </summary>
		public delegate void TStartDragEvent(object Sender, ref TDragObject DragObject);
		public enum TStreamOwnership : byte {
			soReference,
			soOwned
		}
		public delegate void TStreamProc(TStream Stream);
		/// <summary>
		/// Compares two entries by their index into List rather than by item, and returns the
		/// result as the int.
		/// </summary>
		public delegate int TStringListSortCompare(TStringList List, int Index1, int Index2);
		/// <summary>
		/// Five flags, up to sdStrictDelimiter = 16. They share the sd prefix with the direction
		/// enums but are bit values, e.g. sdDelimiter | sdLineBreak = 9.
		/// </summary>
		[Serializable]
		[Flags]
		[Elrevia.Delphi.TSetElementType(typeof(StringDelimitKind))]
		public enum TStringsDefined : byte {
			sdDelimiter = 1,
			sdQuoteChar = 2,
			sdNameValueSeparator = 4,
			sdLineBreak = 8,
			sdStrictDelimiter = 16
		}
		/// <summary>
		/// Flags is a ref TTBCustomDrawFlags set, letting the handler turn drawing options on or
		/// off alongside DefaultDraw.
		/// </summary>
		public delegate void TTBAdvancedCustomDrawBtnEvent(TToolBar Sender, TToolButton Button, TCustomDrawState State, TCustomDrawStage Stage, ref TTBCustomDrawFlags Flags, ref bool DefaultDraw);
		public delegate void TTBAdvancedCustomDrawEvent(TToolBar Sender, TRect ARect, TCustomDrawStage Stage, ref bool DefaultDraw);
		public delegate void TTBButtonEvent(TToolBar Sender, TToolButton Button);
		public delegate void TTBCustomDrawBtnEvent(TToolBar Sender, TToolButton Button, TCustomDrawState State, ref bool DefaultDraw);
		public delegate void TTBCustomDrawEvent(TToolBar Sender, TRect ARect, ref bool DefaultDraw);
		/// <summary>
		/// Five bits, so all flags set give 31; tbNoEdges | tbNoOffset, for example, is 5.
		/// </summary>
		[Serializable]
		[Flags]
		[Elrevia.Delphi.TSetElementType(typeof(ToolBarStyle))]
		public enum TTBCustomDrawFlags : byte {
			tbNoEdges = 1,
			tbHiliteHotTrack = 2,
			tbNoOffset = 4,
			tbNoMark = 8,
			tbNoEtchedEffect = 16
		}
		public delegate void TTBCustomizeQueryEvent(TToolBar Sender, int Index, ref bool Allow);
		public enum TTBDrawingStyle : byte {
			dsNormal,
			dsGradient
		}
		/// <summary>
		/// Only two options, gdoHotTrack = 1 and gdoGradient = 2, so the possible values are 0 to
		/// 3.
		/// </summary>
		[Serializable]
		[Flags]
		[Elrevia.Delphi.TSetElementType(typeof(GradientDrawOption))]
		public enum TTBGradientDrawingOptions : byte {
			gdoHotTrack = 1,
			gdoGradient = 2
		}
		/// <summary>
		/// Button is ref, so the handler can supply the button instance for position Index.
		/// </summary>
		public delegate void TTBNewButtonEvent(TToolBar Sender, int Index, ref TToolButton Button);
		public delegate void TTabChangingEvent(object Sender, ref bool AllowChange);
		public delegate void TTabGetImageEvent(object Sender, int TabIndex, ref int ImageIndex);
		/// <summary>
		/// The only signed subrange here: -1..32767 over short. MinValue is -1, and the range
		/// covers short's non-negative half plus one value below zero.
		/// </summary>
		[TInt32Subrange(-1, 32767, typeof(short))]
		[TSubrange]
		public enum TTabOrder : short {
			MinValue = -1,
			MaxValue = 32767
		}
		public enum TTabPosition : byte {
			tpTop,
			tpBottom,
			tpLeft,
			tpRight
		}
		public enum TTabStyle : byte {
			tsTabs,
			tsButtons,
			tsFlatButtons
		}
		/// <summary>
		/// Eighteen flags reach 131072 (1 &lt;&lt; 17), above ushort's 65535, hence uint. The
		/// element enum TTextFormats below has the matching ordinals, e.g. tfWordBreak is 17 there.
		/// </summary>
		[Serializable]
		[Flags]
		[Elrevia.Delphi.TSetElementType(typeof(TTextFormats))]
		public enum TTextFormat : uint {
			tfBottom = 1u,
			tfCalcRect = 2u,
			tfCenter = 4u,
			tfEditControl = 8u,
			tfEndEllipsis = 16u,
			tfPathEllipsis = 32u,
			tfExpandTabs = 64u,
			tfExternalLeading = 128u,
			tfLeft = 256u,
			tfModifyString = 512u,
			tfNoClip = 1024u,
			tfNoPrefix = 2048u,
			tfRight = 4096u,
			tfRtlReading = 8192u,
			tfSingleLine = 16384u,
			tfTop = 32768u,
			tfVerticalCenter = 65536u,
			tfWordBreak = 131072u
		}
		/// <summary>
		/// Element enum for TTextFormat: its 18 ordinals, 0..17, fit in a byte even though the set
		/// they index needs 32 bits.
		/// </summary>
		public enum TTextFormats : byte {
			tfBottom,
			tfCalcRect,
			tfCenter,
			tfEditControl,
			tfEndEllipsis,
			tfPathEllipsis,
			tfExpandTabs,
			tfExternalLeading,
			tfLeft,
			tfModifyString,
			tfNoClip,
			tfNoPrefix,
			tfRight,
			tfRtlReading,
			tfSingleLine,
			tfTop,
			tfVerticalCenter,
			tfWordBreak
		}
		public enum TTextLayout : byte {
			tlTop,
			tlCenter,
			tlBottom
		}
		/// <summary>
		/// Like the other themed enums declared here apart from TThemedElement, this starts with a
		/// DontCare member at 0 and a Root member at 1, so the real members begin at 2;
		/// tbUserButton ends the list at 29.
		/// </summary>
		public enum TThemedButton : byte {
			tbButtonDontCare,
			tbButtonRoot,
			tbPushButtonNormal,
			tbPushButtonHot,
			tbPushButtonPressed,
			tbPushButtonDisabled,
			tbPushButtonDefaulted,
			tbRadioButtonUncheckedNormal,
			tbRadioButtonUncheckedHot,
			tbRadioButtonUncheckedPressed,
			tbRadioButtonUncheckedDisabled,
			tbRadioButtonCheckedNormal,
			tbRadioButtonCheckedHot,
			tbRadioButtonCheckedPressed,
			tbRadioButtonCheckedDisabled,
			tbCheckBoxUncheckedNormal,
			tbCheckBoxUncheckedHot,
			tbCheckBoxUncheckedPressed,
			tbCheckBoxUncheckedDisabled,
			tbCheckBoxCheckedNormal,
			tbCheckBoxCheckedHot,
			tbCheckBoxCheckedPressed,
			tbCheckBoxCheckedDisabled,
			tbCheckBoxMixedNormal,
			tbCheckBoxMixedHot,
			tbCheckBoxMixedPressed,
			tbCheckBoxMixedDisabled,
			tbGroupBoxNormal,
			tbGroupBoxDisabled,
			tbUserButton
		}
		public enum TThemedClock : byte {
			tcClockDontCare,
			tcClockRoot,
			tcTimeNormal
		}
		public enum TThemedComboBox : byte {
			tcComboBoxDontCare,
			tcComboBoxRoot,
			tcDropDownButtonNormal,
			tcDropDownButtonHot,
			tcDropDownButtonPressed,
			tcDropDownButtonDisabled
		}
		public enum TThemedEdit : byte {
			teEditDontCare,
			teEditRoot,
			teEditTextNormal,
			teEditTextHot,
			teEditTextSelected,
			teEditTextDisabled,
			teEditTextFocused,
			teEditTextReadOnly,
			teEditTextAssist,
			teEditCaret
		}
		/// <summary>
		/// Holds 24 element members, 0 to 23, in alphabetical order from teButton to teWindow, and
		/// unlike the themed part enums it has no DontCare or Root member.
		/// </summary>
		public enum TThemedElement : byte {
			teButton,
			teClock,
			teComboBox,
			teEdit,
			teExplorerBar,
			teHeader,
			teListView,
			teMenu,
			tePage,
			teProgress,
			teRebar,
			teScrollBar,
			teSpin,
			teStartPanel,
			teStatus,
			teTab,
			teTaskBand,
			teTaskBar,
			teToolBar,
			teToolTip,
			teTrackBar,
			teTrayNotify,
			teTreeview,
			teWindow
		}
		public enum TThemedExplorerBar : byte {
			tebExplorerBarDontCare,
			tebExplorerBarRoot,
			tebHeaderBackgroundNormal,
			tebHeaderBackgroundHot,
			tebHeaderBackgroundPressed,
			tebHeaderCloseNormal,
			tebHeaderCloseHot,
			tebHeaderClosePressed,
			tebHeaderPinNormal,
			tebHeaderPinHot,
			tebHeaderPinPressed,
			tebHeaderPinSelectedNormal,
			tebHeaderPinSelectedHot,
			tebHeaderPinSelectedPressed,
			tebIEBarMenuNormal,
			tebIEBarMenuHot,
			tebIEBarMenuPressed,
			tebNormalGroupBackground,
			tebNormalGroupCollapseNormal,
			tebNormalGroupCollapseHot,
			tebNormalGroupCollapsePressed,
			tebNormalGroupExpandNormal,
			tebNormalGroupExpandHot,
			tebNormalGroupExpandPressed,
			tebNormalGroupHead,
			tebSpecialGroupBackground,
			tebSpecialGroupCollapseSpecial,
			tebSpecialGroupCollapseHot,
			tebSpecialGroupCollapsePressed,
			tebSpecialGroupExpandSpecial,
			tebSpecialGroupExpandHot,
			tebSpecialGroupExpandPressed,
			tebSpecialGroupHead
		}
		public enum TThemedHeader : byte {
			thHeaderDontCare,
			thHeaderRoot,
			thHeaderItemNormal,
			thHeaderItemHot,
			thHeaderItemPressed,
			thHeaderItemLeftNormal,
			thHeaderItemLeftHot,
			thHeaderItemLeftPressed,
			thHeaderItemRightNormal,
			thHeaderItemRightHot,
			thHeaderItemRightPressed,
			thHeaderSortArrowSortedUp,
			thHeaderSortArrowSortedDown
		}
		public enum TThemedListview : byte {
			tlListviewDontCare,
			tlListviewRoot,
			tlListItemNormal,
			tlListItemHot,
			tlListItemSelected,
			tlListItemDisabled,
			tlListItemSelectedNotFocus,
			tlListGroup,
			tlListDetail,
			tlListSortDetail,
			tlEmptyText
		}
		public enum TThemedMenu : byte {
			tmMenuDontCare,
			tmMenuRoot,
			tmMenuItemNormal,
			tmMenuItemSelected,
			tmMenuItemDemoted,
			tmMenuDropDown,
			tmMenuBarItem,
			tmMenuBarDropDown,
			tmChevron,
			tmSeparator
		}
		public enum TThemedPage : byte {
			tpPageDontCare,
			tpPageRoot,
			tpUpNormal,
			tpUpHot,
			tpUpPressed,
			tpUpDisabled,
			tpDownNormal,
			tpDownHot,
			tpDownPressed,
			tpDownDisabled,
			tpUpHorzNormal,
			tpUpHorzHot,
			tpUpHorzPressed,
			tpUpHorzDisabled,
			tpDownHorzNormal,
			tpDownHorzHot,
			tpDownHorzPressed,
			tpDownHorzDisabled
		}
		public enum TThemedProgress : byte {
			tpProgressDontCare,
			tpProgressRoot,
			tpBar,
			tpBarVert,
			tpChunk,
			tpChunkVert
		}
		/// <summary>
		/// Bands take six states, trBandNormal 4 to trBandHotChecked 9, adding Checked and
		/// HotChecked to the usual four; the chevron groups then run 10..13 and 14..17.
		/// </summary>
		public enum TThemedRebar : byte {
			trRebarDontCare,
			trRebarRoot,
			trGripper,
			trGripperVert,
			trBandNormal,
			trBandHot,
			trBandPressed,
			trBandDisabled,
			trBandChecked,
			trBandHotChecked,
			trChevronNormal,
			trChevronHot,
			trChevronPressed,
			trChevronDisabled,
			trChevronVertNormal,
			trChevronVertHot,
			trChevronVertPressed,
			trChevronVertDisabled
		}
		/// <summary>
		/// Fifty-two members, 0 to 51. Arrow buttons, thumbs, tracks and grippers each come in
		/// Normal, Hot, Pressed, Disabled order, so within a group the state is the offset 0..3
		/// from the group's first member, e.g. tsArrowBtnUpHot = 2 + 1 = 3.
		/// </summary>
		public enum TThemedScrollBar : byte {
			tsScrollBarDontCare,
			tsScrollBarRoot,
			tsArrowBtnUpNormal,
			tsArrowBtnUpHot,
			tsArrowBtnUpPressed,
			tsArrowBtnUpDisabled,
			tsArrowBtnDownNormal,
			tsArrowBtnDownHot,
			tsArrowBtnDownPressed,
			tsArrowBtnDownDisabled,
			tsArrowBtnLeftNormal,
			tsArrowBtnLeftHot,
			tsArrowBtnLeftPressed,
			tsArrowBtnLeftDisabled,
			tsArrowBtnRightNormal,
			tsArrowBtnRightHot,
			tsArrowBtnRightPressed,
			tsArrowBtnRightDisabled,
			tsThumbBtnHorzNormal,
			tsThumbBtnHorzHot,
			tsThumbBtnHorzPressed,
			tsThumbBtnHorzDisabled,
			tsThumbBtnVertNormal,
			tsThumbBtnVertHot,
			tsThumbBtnVertPressed,
			tsThumbBtnVertDisabled,
			tsLowerTrackHorzNormal,
			tsLowerTrackHorzHot,
			tsLowerTrackHorzPressed,
			tsLowerTrackHorzDisabled,
			tsUpperTrackHorzNormal,
			tsUpperTrackHorzHot,
			tsUpperTrackHorzPressed,
			tsUpperTrackHorzDisabled,
			tsLowerTrackVertNormal,
			tsLowerTrackVertHot,
			tsLowerTrackVertPressed,
			tsLowerTrackVertDisabled,
			tsUpperTrackVertNormal,
			tsUpperTrackVertHot,
			tsUpperTrackVertPressed,
			tsUpperTrackVertDisabled,
			tsGripperHorzNormal,
			tsGripperHorzHot,
			tsGripperHorzPressed,
			tsGripperHorzDisabled,
			tsGripperVertNormal,
			tsGripperVertHot,
			tsGripperVertPressed,
			tsGripperVertDisabled,
			tsSizeBoxRightAlign,
			tsSizeBoxLeftAlign
		}
		/// <summary>
		/// Same layout as TThemedPage, member for member: Up, Down, UpHorz and DownHorz in groups
		/// of four from 2 to 17, so tsDownHot and tpDownHot are both 7.
		/// </summary>
		public enum TThemedSpin : byte {
			tsSpinDontCare,
			tsSpinRoot,
			tsUpNormal,
			tsUpHot,
			tsUpPressed,
			tsUpDisabled,
			tsDownNormal,
			tsDownHot,
			tsDownPressed,
			tsDownDisabled,
			tsUpHorzNormal,
			tsUpHorzHot,
			tsUpHorzPressed,
			tsUpHorzDisabled,
			tsDownHorzNormal,
			tsDownHorzHot,
			tsDownHorzPressed,
			tsDownHorzDisabled
		}
	}
}
