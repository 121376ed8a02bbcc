using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
  // The message records: each cracks the TMessage it wraps, so a handler that writes Result or a
  // parameter writes the sender's message. The constructor taking TMessage is what TMessage.ToType
  // looks for when a message is dispatched to a handler that asks for the record; the records only
  // Messages' type list names have no handler and no such constructor.

  public class TWMNoParams : TMessageCracker { public TWMNoParams(TMessage Message) : base(Message) { } }

  /// <summary>
  /// The coordinates are the signed 16-bit halves of LParam, X in the low word.
  /// </summary>
  public class TWMPosition : TMessageCracker
  {
    public TWMPosition(TMessage Message) : base(Message) { }
    public short XPos { get { return GetLParamLoSmall(); } }
    public short YPos { get { return GetLParamHiSmall(); } }
    public TSmallPoint Pos { get { return TSmallPoint.Create(XPos, YPos); } }
  }

  public class TWMNCHitMessage : TWMPosition { public TWMNCHitMessage(TMessage Message) : base(Message) { } }

  public class TWMContextMenu : TWMPosition { public TWMContextMenu(TMessage Message) : base(Message) { } }

  public class TWMMouse : TWMPosition
  {
    public TWMMouse(TMessage Message) : base(Message) { }
    public int Keys { get { return (int)WParam; } }
  }

  public class TWMMouseWheel : TWMPosition
  {
    public TWMMouseWheel(TMessage Message) : base(Message) { }
    public short Keys { get { return GetWParamLoSmall(); } }
  }

  /// <summary>
  /// The shift state takes the low word, where the wheel message had its key flags, and the delta
  /// stays in the high word.
  /// </summary>
  public class TCMMouseWheel : TWMPosition
  {
    public TCMMouseWheel(TMessage Message) : base(Message) { }
    public TShiftState ShiftState { get { return (TShiftState)WParamLo; } set { WParamLo = (ushort)value; } }
    public short WheelDelta { get { return GetWParamHiSmall(); } }
  }

  public class TWMKey : TMessageCracker
  {
    public TWMKey(TMessage Message) : base(Message) { }
    public ushort CharCode { get { return WParamLo; } }
    public IntPtr KeyData { get { return LParam; } }
  }

  public class TWMCommand : TMessageCracker
  {
    public TWMCommand(TMessage Message) : base(Message) { }
    public ushort ItemID { get { return WParamLo; } }
    public IntPtr Ctl { get { return LParam; } }
  }

  public class TWMCtlColor : TMessageCracker { }

  public class TWMEraseBkgnd : TMessageCracker
  {
    public TWMEraseBkgnd(TMessage Message) : base(Message) { }
    public IntPtr DC { get { return WParam; } }
  }

  public class TWMPaint : TMessageCracker
  {
    public TWMPaint(TMessage Message) : base(Message) { }
    public IntPtr DC { get { return WParam; } }
  }

  public class TWMPrint : TMessageCracker
  {
    public TWMPrint(TMessage Message) : base(Message) { }
    public IntPtr DC { get { return WParam; } }
  }

  public class TWMNCPaint : TMessageCracker { public TWMNCPaint(TMessage Message) : base(Message) { } }

  public class TWMSize : TMessageCracker { public TWMSize(TMessage Message) : base(Message) { } }

  public class TWMSetText : TMessageCracker
  {
    public TWMSetText(TMessage Message) : base(Message) { }
    public string Text { get { return GetLParamLPSTR(); } }
  }

  /// <summary>
  /// TextMax is the size of the caller's buffer in characters; Text is written into that buffer.
  /// </summary>
  public class TWMGetText : TMessageCracker
  {
    public TWMGetText(TMessage Message) : base(Message) { }
    public int TextMax { get { return (int)WParam; } }
    public string Text { set { SetLParamLPSTR(value); } }
  }

  /// <summary>
  /// LParam points at the window position record; SetBounds performs the message with a zero one.
  /// </summary>
  public class TWMWindowPosMsg : TMessageCracker
  {
    public TWMWindowPosMsg(TMessage Message) : base(Message) { }
    public bool WindowPosIsNil { get { return LParam == IntPtr.Zero; } }
    public tagWINDOWPOS WindowPos { get { return (tagWINDOWPOS)Marshal.PtrToStructure(LParam, typeof(tagWINDOWPOS)); } }
  }

  public class TWMNotify : TMessageCracker
  {
    public TWMNotify(TMessage Message) : base(Message) { }
    public tagNMHDR NMHdr { get { return (tagNMHDR)Marshal.PtrToStructure(LParam, typeof(tagNMHDR)); } }
  }

  public class TWMNotifyFormat : TMessageCracker
  {
    public TWMNotifyFormat(TMessage Message) : base(Message) { }
    public IntPtr From { get { return WParam; } }
    public IntPtr Command { get { return LParam; } }
  }

  public class TWMDrawItem : TMessageCracker
  {
    public TWMDrawItem(TMessage Message) : base(Message) { }
    public tagDRAWITEMSTRUCT DrawItemStruct { get { return (tagDRAWITEMSTRUCT)Marshal.PtrToStructure(LParam, typeof(tagDRAWITEMSTRUCT)); } }
  }

  /// <summary>
  /// Prc is the rectangle LParam points at; the control adjusts it in place, so writing it writes
  /// the sender's rectangle.
  /// </summary>
  public class TTCMAdjustRect : TMessageCracker
  {
    public TTCMAdjustRect(TMessage Message) : base(Message) { }
    public LongBool Larger { get { return GetWParamBool(); } }
    public TRect Prc
    {
      get { return (TRect)Marshal.PtrToStructure(LParam, typeof(TRect)); }
      set { Marshal.StructureToPtr(value, LParam, false); }
    }
  }

  public class TWMScroll : TMessageCracker { }
  public class TWMActivate : TMessageCracker { }
  public class TWMActivateApp : TMessageCracker { }
  public class TWMCharToItem : TMessageCracker { }
  public class TWMCompareItem : TMessageCracker { }
  public class TWMCreate : TMessageCracker { }
  public class TWMDeleteItem : TMessageCracker { }
  public class TWMEnable : TMessageCracker { }
  public class TWMEndSession : TMessageCracker { }
  public class TWMGetMinMaxInfo : TMessageCracker { }
  public class TWMInitMenu : TMessageCracker { }
  public class TWMInitMenuPopup : TMessageCracker { }
  public class TWMKillFocus : TMessageCracker { }
  public class TWMMDIActivate : TMessageCracker { }
  public class TWMMeasureItem : TMessageCracker { }
  public class TWMMenuChar : TMessageCracker { }
  public class TWMMenuSelect : TMessageCracker { }
  public class TWMMouseActivate : TMessageCracker { }
  public class TWMNCCalcSize : TMessageCracker { }
  public class TWMNCCreate : TMessageCracker { }
  public class TWMNextDlgCtl : TMessageCracker { }
  public class TWMParentNotify : TMessageCracker { }
  public class TWMQueryEndSession : TMessageCracker { }
  public class TWMSetCursor : TMessageCracker { }
  public class TWMSetFocus : TMessageCracker { public TWMSetFocus(TMessage Message) : base(Message) { } }
  public class TWMShowWindow : TMessageCracker { }
  public class TWMSysCommand : TMessageCracker { }
  public class TWMWinIniChange : TMessageCracker { }
  public class TWMSettingChange : TMessageCracker { }
  public class TWMHelp : TMessageCracker { }

  /// <summary>
  /// The base of the records that carry objects: an object parameter holds a GC handle to it, and
  /// Free releases the handles this record made.
  /// </summary>
  public class TCMObjectMsg : TMessageCracker, IDisposable
  {
    private List<GCHandle> FHandles;

    public TCMObjectMsg() { }

    public TCMObjectMsg(TMessage Message) : base(Message) { }

    protected object GetObject(IntPtr Param)
    {
      return Param == IntPtr.Zero ? null : GCHandle.FromIntPtr(Param).Target;
    }

    /// <summary>
    /// A parameter that already holds a handle gets the new target, so a handler's change reaches
    /// the sender's record.
    /// </summary>
    protected IntPtr SetObject(IntPtr Param, object Value)
    {
      GCHandle H;
      if (Param != IntPtr.Zero)
      {
        H = GCHandle.FromIntPtr(Param);
        H.Target = Value;
        return Param;
      }
      H = GCHandle.Alloc(Value);
      (FHandles ?? (FHandles = new List<GCHandle>())).Add(H);
      return GCHandle.ToIntPtr(H);
    }

    public void Dispose()
    {
      if (FHandles != null)
        foreach (GCHandle H in FHandles)
          H.Free();
      FHandles = null;
    }
  }

  public class TCMDrag : TCMObjectMsg
  {
    public TCMDrag() { }
    public TCMDrag(TMessage Message) : base(Message) { }
    public TDragMessage DragMessage { get { return (TDragMessage)(int)WParam; } set { WParam = (IntPtr)(int)value; } }
    public TDragRec DragRec { get { return (TDragRec)GetObject(LParam); } set { LParam = SetObject(LParam, value); } }
  }

  public struct TDockNotifyRec
  {
    public uint ClientMsg;
    public IntPtr MsgWParam;
    public IntPtr MsgLParam;
  }

  public class TCMDockNotification : TCMObjectMsg
  {
    public TCMDockNotification() { }
    public TCMDockNotification(TMessage Message) : base(Message) { }
    public TControl Client { get { return (TControl)GetObject(WParam); } set { WParam = SetObject(WParam, value); } }
    public TDockNotifyRec NotifyRec { get { return (TDockNotifyRec)GetObject(LParam); } set { LParam = SetObject(LParam, value); } }
  }

  public struct TMouseActivateRec
  {
    public TPoint MousePos;
    public int HitTest;
    public TMouseButton Button;
    public TShiftState ShiftState;
  }

  public class TCMMouseActivate : TCMObjectMsg
  {
    public TCMMouseActivate(TMessage Message) : base(Message) { }
    public TMouseActivateRec MouseActivateRec { get { return (TMouseActivateRec)GetObject(LParam); } }
  }

  public class TCMHintInfo : TCMObjectMsg
  {
    public TCMHintInfo(TMessage Message) : base(Message) { }
    public THintInfo HintInfo { get { return (THintInfo)GetObject(LParam); } set { LParam = SetObject(LParam, value); } }
  }

  /// <summary>
  /// A non-zero WParam says LParam carries the font.
  /// </summary>
  public class TCMParentFontChanged : TCMObjectMsg
  {
    public TCMParentFontChanged(TMessage Message) : base(Message) { }
    public TFont Font { get { return (TFont)GetObject(LParam); } }
  }
}
