/*
 * Implements the base visual control, which has no window of its own: it keeps bounds, font,
 * color, hint, anchors, alignment, action, drag and docking state, and draws through its windowed
 * parent. Every message goes through Perform, which calls the method held in WindowProc (WndProc
 * by default). WndProc handles drag and hint tracking, then Dispatch routes the message to its
 * [MessageMethod] handler or to DefaultHandler, which stores and returns the text in FText.
 * Setters change a field and then Perform a CM_ notification, so handlers repaint or copy values
 * from the parent. Size changes go through SetBounds, which runs resize checks, constraints and
 * auto-size, records anchor and explicit bounds, and asks the parent to realign. Component,
 * streaming and class-reference members forward to TComponentHelper, TPersistentHelper and
 * TObjectHelper.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl.Units;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Elrevia.Vcl;
namespace Elrevia.Vcl
{
    [TUnitName("Elrevia.Vcl.Controls")]
    [RootDesignerSerializer("", "", false)]
    [ToolboxItem(false)]
    public partial class TControl : Component, IControl, IDisposable, IComponentCore, IPersistentObject
    {
        /// <summary>
        /// Windowed control that holds this one; the control is an entry of FParent.FControls, and
        /// its index in that list is its z-order (see SetZOrderPosition). Change it only through
        /// SetParent, which calls the parent's RemoveControl and InsertControl so that the list
        /// stays in step with this field.
        /// </summary>
        internal TWinControl FParent;
        /// <summary>
        /// The method Perform calls for every message. The constructor points it at WndProc and
        /// RestoreWndProc puts that back; adding to the WindowProc event replaces it instead of
        /// chaining, so a replacement that wants default behaviour must call the old value itself.
        /// </summary>
        internal TWndMethod FWindowProc;
        /// <summary>
        /// Left, top, width and height in the parent's client coordinates. SetBounds is the checked
        /// way to change them; UpdateBoundsRect writes them directly, without constraints,
        /// invalidation, realignment or Resize.
        /// </summary>
        internal int FLeft;
        internal int FTop;
        internal int FWidth;
        internal int FHeight;
        /// <summary>
        /// Behaviour flags tested throughout the class, such as csCaptureMouse, csClickEvents,
        /// csDoubleClicks, csOpaque and csNoStdEvents. The constructor starts with capture, click
        /// events, set caption and double clicks; AlignWithMargins is kept here as
        /// csAlignWithMargins rather than in a field of its own.
        /// </summary>
        internal TControlStyle FControlStyle;
        /// <summary>
        /// Short-lived state flags: csClicked between a left press and its release, csLButtonDown
        /// while the left button is held, csDocking during Dock, and csReadingState during
        /// ReadState.
        /// </summary>
        internal TControlState FControlState;
        /// <summary>
        /// When true, CMSysFontChanged copies Screen.IconFont into FFont. FontChanged clears it, so
        /// any edit of the font ends the link to the desktop font.
        /// </summary>
        internal bool FDesktopFont;
        internal bool FVisible;
        internal bool FEnabled;
        /// <summary>
        /// When true, CMParentFontChanged copies the parent's font. Like FDesktopFont it is cleared
        /// by FontChanged and set back by the handler after its own copy.
        /// </summary>
        internal bool FParentFont;
        internal bool FParentColor;
        /// <summary>
        /// Alignment inside the parent. SetAlign also resets FAnchors to the default anchors for
        /// the new alignment, taken from Controls.AnchorAlign.
        /// </summary>
        internal TAlign FAlign;
        internal bool FAutoSize;
        internal TDragMode FDragMode;
        /// <summary>
        /// Streamed through DefineProperties as the "IsControl" property rather than as an ordinary
        /// published property.
        /// </summary>
        internal bool FIsControl;
        internal TBiDiMode FBiDiMode;
        internal bool FParentBiDiMode;
        internal TAnchors FAnchors;
        /// <summary>
        /// Font owned by this control and freed in Dispose. Its OnChange is wired to FontChanged in
        /// the constructor, and SetFont copies into it rather than replacing it.
        /// </summary>
        internal TFont FFont;
        /// <summary>
        /// Link to the assigned action, created on first SetAction and freed when the action is
        /// cleared or the control is disposed. Many Is*Stored checks ask it which properties the
        /// action supplies.
        /// </summary>
        internal TControlActionLink FActionLink;
        internal TColor FColor;
        /// <summary>
        /// Size limits owned by this control; a limit of 0 means none. Their OnChange calls
        /// DoConstraintsChange, which re-runs AdjustSize so the current size is checked against the
        /// new limits.
        /// </summary>
        internal TSizeConstraints FConstraints;
        /// <summary>
        /// Margins owned by this control; their OnChange calls DoMarginChange, which asks the
        /// parent to realign. UpdateAnchorRules reads the control's rectangle through them.
        /// </summary>
        internal TMargins FMargins;
        internal TCursor FCursor;
        internal TCursor FDragCursor;
        internal TPopupMenu FPopupMenu;
        internal string FHint;
        /// <summary>
        /// Last font height seen by FontChanged. A different height sets sfFont in FScalingFlags,
        /// so ChangeScale during loading knows the font was set explicitly.
        /// </summary>
        internal int FFontHeight;
        /// <summary>
        /// Which of left, top, width, height and font have been set through their setters. While
        /// loading, ChangeScale scales only the flagged ones; it clears all flags when it finishes.
        /// </summary>
        internal TScalingFlags FScalingFlags;
        internal bool FShowHint;
        internal bool FParentShowHint;
        internal TDragKind FDragKind;
        internal TDockOrientation FDockOrientation;
        /// <summary>
        /// Dock site holding this control, or null. While set, the control is listed in the site's
        /// FDockClients and registered for the site's free notification, so Notification clears
        /// this field when the site is destroyed.
        /// </summary>
        internal TWinControl FHostDockSite;
        /// <summary>
        /// Part of the wheel movement not yet turned into a whole step of WHEEL_DELTA; DoMouseWheel
        /// keeps it, with its sign, between messages.
        /// </summary>
        internal int FWheelAccumulator;
        /// <summary>
        /// Size used when the control floats; 0 means "use the current Width or Height" (see
        /// GetUndockWidth and GetUndockHeight).
        /// </summary>
        internal int FUndockWidth;
        internal int FUndockHeight;
        /// <summary>
        /// Sizes remembered for docking at a left/right and a top/bottom edge; 0 falls back to the
        /// undock size. CalcDockSizes fills them from the current size.
        /// </summary>
        internal int FLRDockWidth;
        internal int FTBDockHeight;
        /// <summary>
        /// Class of the floating host form built by CreateFloatingDockSite; GetFloating treats the
        /// control as floating when its host is an instance of this class.
        /// </summary>
        internal TWinControl.DockSiteClass FFloatingDockSiteClass;
        /// <summary>
        /// Event handler fields. Each holds one delegate: the add accessors of the matching events
        /// replace it, and remove clears it only when the same delegate is passed.
        /// </summary>
        internal TCanResizeEvent FOnCanResize;
        internal TConstrainedResizeEvent FOnConstrainedResize;
        internal TMouseEvent FOnMouseDown;
        internal TMouseMoveEvent FOnMouseMove;
        internal TMouseEvent FOnMouseUp;
        internal TDragDropEvent FOnDragDrop;
        internal TDragOverEvent FOnDragOver;
        internal TNotifyEvent FOnResize;
        internal TStartDockEvent FOnStartDock;
        internal TEndDragEvent FOnEndDock;
        internal TStartDragEvent FOnStartDrag;
        internal TEndDragEvent FOnEndDrag;
        internal TNotifyEvent FOnClick;
        internal TNotifyEvent FOnDblClick;
        internal TContextPopupEvent FOnContextPopup;
        internal TMouseActivateEvent FOnMouseActivate;
        internal TNotifyEvent FOnMouseLeave;
        internal TNotifyEvent FOnMouseEnter;
        internal TMouseWheelEvent FOnMouseWheel;
        internal TMouseWheelUpDownEvent FOnMouseWheelDown;
        internal TMouseWheelUpDownEvent FOnMouseWheelUp;
        internal THelpType FHelpType;
        internal string FHelpKeyword;
        internal THelpContext FHelpContext;
        internal TCustomHint FCustomHint;
        internal bool FParentCustomHint;
        internal string FText;   // cached text of the control for the WM_GETTEXT message handler
        /// <summary>
        /// While true, UpdateAnchorRules leaves the anchor data untouched.
        /// </summary>
        protected internal bool FAnchorMove;
        /// <summary>
        /// Per axis, set by UpdateAnchorRules from the anchors: the control's width or height when
        /// anchored on both sides, its left or top when anchored only at the far side, and its
        /// centre when anchored on neither side.
        /// </summary>
        protected internal TPoint FAnchorRules;
        /// <summary>
        /// Centre of the control's margin rectangle, recorded by UpdateAnchorRules.
        /// </summary>
        protected internal TPoint FAnchorOrigin;
        /// <summary>
        /// Parent size that the anchor rules refer to; zeroed when the anchors are exactly left and
        /// top, otherwise filled by the parent's UpdateControlOriginalParentSize. ChangeScale
        /// scales it with the control.
        /// </summary>
        protected internal TPoint FOriginalParentSize;
        /// <summary>
        /// Bounds the control had when last set outside alignment and outside reading. They are
        /// restored when Align returns to alNone or Anchors return to left plus top, and are
        /// streamed as ExplicitLeft, ExplicitTop, ExplicitWidth and ExplicitHeight.
        /// </summary>
        protected internal int FExplicitLeft;
        protected internal int FExplicitTop;
        protected internal int FExplicitWidth;
        protected internal int FExplicitHeight;
        protected internal object FReserved;
        /// <summary>
        /// Set at the end of Dispose so that a second Dispose call does nothing.
        /// </summary>
        protected internal bool Disposed_;

        /// <summary>
        /// Message numbers handled by the [MessageMethod] handlers or sent through Perform; the WM_
        /// values are Windows message numbers and the CM_ values are this framework's control
        /// messages.
        /// </summary>
        private const int WM_SETTEXT = 12;
        private const int WM_GETTEXT = 13;
        private const int WM_GETTEXTLENGTH = 14;
        private const int WM_WINDOWPOSCHANGED = 71;
        private const int WM_CONTEXTMENU = 123;
        private const int WM_NCLBUTTONDOWN = 161;
        private const int WM_MOUSEMOVE = 512;
        private const int WM_LBUTTONDOWN = 513;
        private const int WM_LBUTTONUP = 514;
        private const int WM_LBUTTONDBLCLK = 515;
        private const int WM_RBUTTONDOWN = 516;
        private const int WM_RBUTTONUP = 517;
        private const int WM_RBUTTONDBLCLK = 518;
        private const int WM_MBUTTONDOWN = 519;
        private const int WM_MBUTTONUP = 520;
        private const int WM_MBUTTONDBLCLK = 521;
        private const int WM_MOUSEWHEEL = 522;
        private const int CM_PARENTCOLORCHANGED = 45065;
        private const int CM_HITTEST = 45066;
        private const int CM_VISIBLECHANGED = 45067;
        private const int CM_ENABLEDCHANGED = 45068;
        private const int CM_COLORCHANGED = 45069;
        private const int CM_FONTCHANGED = 45070;
        private const int CM_CURSORCHANGED = 45071;
        private const int CM_TEXTCHANGED = 45074;
        private const int CM_MOUSEENTER = 45075;
        /// <summary>
        /// Bounds of the keyboard and mouse message ranges that WndProc tests before dispatching;
        /// WM_KEYFIRST is also compared alone as the key-down message when Escape cancels a drag.
        /// </summary>
        private const int WM_KEYFIRST = 256;
        private const int WM_KEYLAST = 264;
        private const int WM_MOUSEFIRST = 512;
        private const int WM_MOUSELAST = 525;
        private const int VK_ESCAPE = 27;
        private const int CM_MOUSELEAVE = 45076;
        private const int CM_DESIGNHITTEST = 45084;
        private const int CM_SHOWHINTCHANGED = 45090;
        private const int CM_PARENTSHOWHINTCHANGED = 45091;
        private const int CM_SYSFONTCHANGED = 45109;
        private const int CM_CONTROLLISTCHANGE = 45111;
        private const int CM_BIDIMODECHANGED = 45116;
        private const int CM_PARENTBIDIMODECHANGED = 45117;
        private const int CM_MOUSEWHEEL = 45123;
        private const int CM_MOUSEACTIVATE = 45131;
        private const int CM_PARENTBACKGROUNDCHANGED = 45136;
        private const int CM_PARENTFONTCHANGED = 45320;
        private const int CM_HINTSHOW = 45360;
        private const int CM_DOCKNOTIFICATION = 45378;
        /// <summary>
        /// Values passed to system calls: the wheel scroll-lines setting, the no-size flag of a
        /// window position, desktop DC options, the XOR raster operation for the dock frame, one
        /// wheel notch, and DrawText alignment and reading flags.
        /// </summary>
        private const int SPI_GETWHEELSCROLLLINES = 104;
        private const uint SWP_NOSIZE = 1;
        private const uint DCX_CACHE = 2;
        private const uint DCX_LOCKWINDOWUPDATE = 1024;
        private const uint PATINVERT = 5898313;
        private const int WHEEL_DELTA = 120;
        private const int DT_CENTER = 1;
        private const int DT_RIGHT = 2;
        private const int DT_RTLREADING = 131072;

        #region look-alikes
        /// <summary>
        /// The control's own hint object wins. Only when none is set and ParentCustomHint is true
        /// does it ask the parent's CustomHint, which repeats the same rule one level up, so the
        /// first ancestor with a hint of its own supplies it; the result is null when no ancestor
        /// has one.
        /// </summary>
        internal TCustomHint GetCustomHint()
        {
            TCustomHint c = FCustomHint;
            if (FParentCustomHint && c == null && Parent != null)
                c = Parent.CustomHint;
            return c;
        }

        /// <summary>
        /// Records the current size for the state the control is in, so that later floats or
        /// re-docks can restore it: floating stores the undock size, docked stores the height for
        /// top/bottom docking or the width for left/right docking. Called before drags and after
        /// real size changes in WMWindowPosChanged.
        /// </summary>
        internal void CalcDockSizes()
        {
            if (Floating)
            {
                UndockHeight = Height;
                UndockWidth = Width;
            }
            else if (HostDockSite != null)
            {
                // Vertical orientation, or a host aligned to the top or bottom, counts as
                // top/bottom docking and is tested first; only when that fails are horizontal
                // orientation and left/right hosts checked. A host matching neither test changes
                // nothing.
                if (DockOrientation == TDockOrientation.doVertical ||
                    HostDockSite.Align == TAlign.alTop || HostDockSite.Align == TAlign.alBottom)
                    TBDockHeight = Height;
                else if (DockOrientation == TDockOrientation.doHorizontal ||
                    HostDockSite.Align == TAlign.alLeft || HostDockSite.Align == TAlign.alRight)
                    LRDockWidth = Width;
            }
        }

        /// <summary>
        /// Decides whether a requested size is accepted and writes the final size back. It works on
        /// copies, so NewWidth and NewHeight change only when the result is true.
        /// </summary>
        internal bool CheckNewSize(ref int NewWidth, ref int NewHeight)
        {
            bool result = false;
            int tmpWidth, tmpHeight;
            tmpWidth = NewWidth;
            tmpHeight = NewHeight;
            // OnCanResize may veto or change the size, and a permitted size is then clamped to the
            // constraints.
            if (DoCanResize(ref tmpWidth, ref tmpHeight))
            {
                int w, h;
                w = tmpWidth;
                h = tmpHeight;
                // Without AutoSize the clamped size is accepted as is. With AutoSize,
                // DoCanAutoSize may adjust it; when it accepts without changing anything that is
                // the answer, otherwise the adjusted size goes through DoCanResize again. Example:
                // AutoSize on, 100x50 requested, MaxWidth 80 gives 80x50; the default CanAutoSize
                // leaves that unchanged, so 80x50 is accepted.
                result = !AutoSize || (DoCanAutoSize(ref w, ref h) && w == tmpWidth && h == tmpHeight) || DoCanResize(ref w, ref h);
                if (result)
                {
                    NewWidth = w;
                    NewHeight = h;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a floating host form of FloatingDockSiteClass, owned by Application, with its
        /// top-left at Bounds' top-left and a client area the size of Bounds. Example: Bounds
        /// (10,20,210,170) gives Left 10, Top 20 and a 200x150 client area. It returns null when no
        /// class is set or the class is this control's own class.
        /// </summary>
        internal TWinControl CreateFloatingDockSite(TRect Bounds)
        {
            TWinControl result = null;
            if (FloatingDockSiteClass != null && !object.Equals(FloatingDockSiteClass, ClassType() as TWinControl.DockSiteClass))
            {
                result = FloatingDockSiteClass.CreateControl(Forms.Application) as TWinControl;
                result.Top = Bounds.Top;
                result.Left = Bounds.Left;
                result.ClientWidth = Bounds.Right - Bounds.Left;
                result.ClientHeight = Bounds.Bottom - Bounds.Top;
            }
            return result;
        }

        /// <summary>
        /// OnChange target of the action link. It reacts only while Sender is still the current
        /// action, and passes CheckDefaults false, so every linked property is overwritten with the
        /// action's value.
        /// </summary>
        internal void DoActionChange(Object Sender)
        {
            if (Sender == Action)
                ActionChange(Sender, false);
        }

        /// <summary>
        /// Lets auto-sizing change only the dimension that alignment leaves free. alClient controls
        /// are never auto-sized and always pass. Otherwise CanAutoSize proposes a size; the width
        /// is taken for alNone, alLeft and alRight, the height for alNone, alTop and alBottom.
        /// Example: alTop at 100x30 with a proposal of 120x40 becomes 100x40. Under alCustom
        /// neither is taken.
        /// </summary>
        internal bool DoCanAutoSize(ref int NewWidth, ref int NewHeight)
        {
            bool result;
            if (Align != TAlign.alClient)
            {
                int w, h;
                w = NewWidth;
                h = NewHeight;
                result = CanAutoSize(ref w, ref h);
                if (Align == TAlign.alNone || Align == TAlign.alLeft || Align == TAlign.alRight)
                    NewWidth = w;
                if (Align == TAlign.alNone || Align == TAlign.alTop || Align == TAlign.alBottom)
                    NewHeight = h;
            }
            else
                result = true;
            return result;
        }

        /// <summary>
        /// The OnCanResize veto comes first; the constraints are applied only to a size that was
        /// allowed.
        /// </summary>
        internal bool DoCanResize(ref int NewWidth, ref int NewHeight)
        {
            bool result = CanResize(ref NewWidth, ref NewHeight);
            if (result)
                DoConstrainedResize(ref NewWidth, ref NewHeight);
            return result;
        }

        internal void DoConstraintsChange(Object Sender)
        {
            AdjustSize();
        }

        /// <summary>
        /// Clamps a size to the constraints, each of which counts only when above 0.
        /// OnConstrainedResize may change the limits before use. The maximum is tested before the
        /// minimum: with MinWidth 50 and MaxWidth 200, 300 becomes 200 and 20 becomes 50; with a
        /// minimum above the maximum, an oversize value ends at the maximum.
        /// </summary>
        internal void DoConstrainedResize(ref int NewWidth, ref int NewHeight)
        {
            int MinWidth, MinHeight, MaxWidth, MaxHeight;
            if (Constraints.MinWidth > (TConstraintSize)0)
                MinWidth = (int)Constraints.MinWidth;
            else
                MinWidth = 0;
            if (Constraints.MinHeight > (TConstraintSize)0)
                MinHeight = (int)Constraints.MinHeight;
            else
                MinHeight = 0;
            if (Constraints.MaxWidth > (TConstraintSize)0)
                MaxWidth = (int)Constraints.MaxWidth;
            else
                MaxWidth = 0;
            if (Constraints.MaxHeight > (TConstraintSize)0)
                MaxHeight = (int)Constraints.MaxHeight;
            else
                MaxHeight = 0;
            ConstrainedResize(ref MinWidth, ref MinHeight, ref MaxWidth, ref MaxHeight);
            if (MaxWidth > 0 && NewWidth > MaxWidth)
                NewWidth = MaxWidth;
            else
                if (MinWidth > 0 && NewWidth < MinWidth)
                    NewWidth = MinWidth;
            if (MaxHeight > 0 && NewHeight > MaxHeight)
                NewHeight = MaxHeight;
            else
                if (MinHeight > 0 && NewHeight < MinHeight)
                    NewHeight = MinHeight;
        }

        /// <summary>
        /// Handles a drag message sent to this control. The screen position is turned into client
        /// coordinates; dock drags go to the target site's DockOver and DockDrop, other drags to
        /// this control's DragOver and DragDrop.
        /// </summary>
        internal void DoDragMsg(ref TCMDrag DragMsg)
        {
            Object LSource;
            TDragRec LDragRec;
            TWinControl LTarget;
            TPoint LPos;
            bool LAccept, LDockDrag;
            LDragRec = DragMsg.DragRec;
            LSource = LDragRec.Source;
            LDockDrag = LSource is TDragDockObject;
            // With DragInternalObject set, handlers of an ordinary drag receive the dragged
            // control itself instead of its drag control object.
            if (Controls.DragInternalObject && !LDockDrag)
                LSource = (LSource as TDragControlObject).Control;
            LTarget = (LDragRec.Target as TWinControl);
            LPos = ScreenToClient(LDragRec.Pos);
            switch (DragMsg.DragMessage)
            {
                // Move, enter and leave report acceptance through the result, 1 for accept and 0
                // for refuse; the message kind is passed on as a TDragState by its ordinal value.
                case TDragMessage.dmDragMove:
                case TDragMessage.dmDragEnter:
                case TDragMessage.dmDragLeave:
                    {
                        LAccept = true;
                        if (LDockDrag)
                            LTarget.DockOver(LSource as TDragDockObject, LPos.X, LPos.Y, (TDragState)DragMsg.DragMessage, ref LAccept);
                        else
                            DragOver(LSource, LPos.X, LPos.Y, (TDragState)DragMsg.DragMessage, ref LAccept);
                        DragMsg.Result = (IntPtr)(LAccept ? 1 : 0);
                        break;
                    }
                case TDragMessage.dmDragDrop:
                    {
                        if (LDockDrag)
                            LTarget.DockDrop(LSource as TDragDockObject, LPos.X, LPos.Y);
                        else
                            DragDrop(LSource, LPos.X, LPos.Y);
                        break;
                    }
            }
        }

        /// <summary>
        /// Stores the answer of MouseActivate in the message result; CMMouseActivate calls
        /// DefaultHandler only when that result is zero.
        /// </summary>
        internal void DoMouseActivate(ref TCMMouseActivate Message)
        {
            Message.Result = (IntPtr)(sbyte)(byte)MouseActivate(Message.MouseActivateRec.Button, Message.MouseActivateRec.ShiftState, Message.MouseActivateRec.MousePos.X, Message.MouseActivateRec.MousePos.Y, Message.MouseActivateRec.HitTest);
        }

        /// <summary>
        /// Raises MouseDown unless the style has csNoStdEvents. The shift state combines the key
        /// flags carried in the message with Shift, which the double-click handlers use to add
        /// ssDouble.
        /// </summary>
        internal void DoMouseDown(ref TWMMouse Message, TMouseButton Button, TShiftState Shift)
        {
            if ((ControlStyle & TControlStyle.csNoStdEvents) == 0)
            {
                // For a control wider or taller than 32768, the live cursor position converted to
                // client coordinates is used instead of the coordinates carried in the message.
                if (Width > 32768 || Height > 32768)
                {
                    TPoint LCursorPos;
                    LCursorPos = CalcCursorPos();
                    MouseDown(Button, Forms.KeysToShiftState((ushort)(int)Message.Keys) | Shift, LCursorPos.X, LCursorPos.Y);
                }
                else
                    MouseDown(Button, Forms.KeysToShiftState((ushort)(int)Message.Keys) | Shift, Message.XPos, Message.YPos);
            }
        }

        /// <summary>
        /// Same filter as DoMouseDown, but always uses the coordinates carried in the message.
        /// </summary>
        internal void DoMouseUp(ref TWMMouse Message, TMouseButton Button)
        {
            if ((ControlStyle & TControlStyle.csNoStdEvents) == 0)
            {
                MouseUp(Button, Forms.KeysToShiftState((ushort)(int)Message.Keys), Message.XPos, Message.YPos);
            }
        }

        /// <summary>
        /// Margins change where the parent places an aligned control, so the parent realigns it.
        /// </summary>
        internal void DoMarginChange(Object Sender)
        {
            RequestAlign();
        }

        internal bool GetAlignWithMargins()
        {
            bool result =
              ((FControlStyle) & TControlStyle.csAlignWithMargins) != 0;
            return result;
        }

        /// <summary>
        /// Right and Bottom are one past the last pixel: Left 10 and Width 50 give Right 60.
        /// </summary>
        internal TRect GetBoundsRect()
        {
            TRect result;
            result.Left = Left;
            result.Top = Top;
            result.Right = Left + Width;
            result.Bottom = Top + Height;
            return result;
        }

        /// <summary>
        /// Both client dimensions come from ClientRect, which this class sets to
        /// (0,0,Width,Height); a descendant that overrides GetClientRect changes them too.
        /// </summary>
        internal int GetClientHeight()
        {
            int result = ClientRect.Bottom;
            return result;
        }

        internal int GetClientWidth()
        {
            int result = ClientRect.Right;
            return result;
        }

        /// <summary>
        /// Falls back through UndockWidth, which itself falls back to Width: with FLRDockWidth 0,
        /// FUndockWidth 0 and Width 120 the result is 120. GetTBDockHeight does the same for
        /// heights.
        /// </summary>
        internal int GetLRDockWidth()
        {
            int result;
            if (FLRDockWidth > 0)
                result = FLRDockWidth;
            else
                result = UndockWidth;
            return result;
        }

        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        internal bool GetMouseCapture()
        {
            // True only while this control is the one Controls records as holding mouse capture.
            bool result = Controls.GetCaptureControl() == this;
            return result;
        }

        bool IControl.GetMouseCapture()
        {
            return GetMouseCapture();
        }

        internal int GetTBDockHeight()
        {
            int result;
            if (FTBDockHeight > 0)
                result = FTBDockHeight;
            else
                result = UndockHeight;
            return result;
        }

        internal int GetUndockWidth()
        {
            int result;
            if (FUndockWidth > 0)
                result = FUndockWidth;
            else
                result = Width;
            return result;
        }

        internal int GetUndockHeight()
        {
            int result;
            if (FUndockHeight > 0)
                result = FUndockHeight;
            else
                result = Height;
            return result;
        }

        /// <summary>
        /// Invalidates the control's bounds on the parent's window, since this control has no
        /// window to invalidate. It acts for a visible control, or at design time for one that the
        /// designer has not hidden and that lacks csNoDesignVisible. Nothing happens without a
        /// parent or before the parent's handle exists.
        /// </summary>
        internal void InvalidateControl(bool IsVisible, bool IsOpaque)
        {
            RectHolder rc;
            if (IsVisible || ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && (ControlState & TControlState.csDesignerHide) == 0 &&
              (ControlStyle & TControlStyle.csNoDesignVisible) == 0))
            {
                if ((Parent != null) && (Parent.HandleAllocated()))
                {
                    rc.Rect = BoundsRect;
                    // The last argument is the erase flag. It is false when this control or its
                    // parent is opaque, or when a visible opaque sibling behind it covers the
                    // whole area (RectInOpaque), because something will paint every pixel anyway;
                    // otherwise the background is erased.
                    Windows.InvalidateRect(Parent.Handle, ref rc.Rect, (LongBool)(IsOpaque || (Parent.ControlStyle & TControlStyle.csOpaque) != 0 || RectInOpaque(ref rc, this) ? 0 : -1));
                }
            }
        }

        /// <summary>
        /// Anchors are streamed only when they differ from the default anchors for the current
        /// alignment, which SetAlign would recreate when loading.
        /// </summary>
        internal bool IsAnchorsStored()
        {
            bool result = !(Anchors == Controls.AnchorAlign[(byte)Align]);
            return result;
        }

        /// <summary>
        /// BiDiMode, Color, Font and ShowHint are streamed only when the control does not take them
        /// from its parent (or, for Font, from the desktop).
        /// </summary>
        internal bool IsBiDiModeStored()
        {
            bool result = !ParentBiDiMode;
            return result;
        }

        /// <summary>
        /// Caption, Enabled, Hint, HelpContext, OnClick and Visible are left out of the stream
        /// while the action link supplies them; Loaded calls ActionChange, which fills the values
        /// still at their defaults from the action.
        /// </summary>
        internal bool IsCaptionStored()
        {
            bool result = !(ActionLink != null && ActionLink.IsCaptionLinked());
            return result;
        }

        internal bool IsColorStored()
        {
            bool result = !ParentColor;
            return result;
        }

        internal bool IsEnabledStored()
        {
            bool result = !(ActionLink != null && ActionLink.IsEnabledLinked());
            return result;
        }

        internal bool IsFontStored()
        {
            bool result = !(ParentFont || DesktopFont);
            return result;
        }

        internal bool IsHintStored()
        {
            bool result = !(ActionLink != null && ActionLink.IsHintLinked());
            return result;
        }

        internal bool IsHelpContextStored()
        {
            bool result = !(ActionLink != null && ActionLink.IsHelpContextLinked());
            return result;
        }

        internal bool IsOnClickStored()
        {
            bool result = !(ActionLink != null && ActionLink.IsOnExecuteLinked());
            return result;
        }

        internal bool IsShowHintStored()
        {
            bool result = !ParentShowHint;
            return result;
        }

        internal bool IsVisibleStored()
        {
            bool result = !(ActionLink != null && ActionLink.IsVisibleLinked());
            return result;
        }

        /// <summary>
        /// Reader callbacks registered in DefineProperties. They set the fields directly, so
        /// loading these values runs no bounds logic.
        /// </summary>
        internal void ReadIsControl(TReader Reader)
        {
            FIsControl = Reader.ReadBoolean();
        }

        internal void ReadExplicitLeft(TReader Reader)
        {
            FExplicitLeft = Reader.ReadInteger();
        }

        internal void ReadExplicitTop(TReader Reader)
        {
            FExplicitTop = Reader.ReadInteger();
        }

        internal void ReadExplicitWidth(TReader Reader)
        {
            FExplicitWidth = Reader.ReadInteger();
        }

        internal void ReadExplicitHeight(TReader Reader)
        {
            FExplicitHeight = Reader.ReadInteger();
        }

        /// <summary>
        /// During loading the new anchors are only stored. Otherwise, switching back to exactly
        /// left plus top from any other set restores the explicit bounds when the current bounds
        /// differ from them (SetBounds then updates the anchor rules itself); every other change
        /// recalculates the anchor rules for the current position.
        /// </summary>
        internal void SetAnchors(TAnchors Value)
        {
            TAnchors LOldAnchors;
            if (FAnchors != Value)
            {
                LOldAnchors = FAnchors;
                FAnchors = Value;
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    if (!LOldAnchors.Equals(TAnchors.akLeft | TAnchors.akTop) && FAnchors.Equals(TAnchors.akLeft | TAnchors.akTop) &&
                      (FExplicitLeft != Left || FExplicitTop != Top || FExplicitWidth != Width || FExplicitHeight != Height))
                        SetBounds(FExplicitLeft, FExplicitTop, FExplicitWidth, FExplicitHeight);
                    else
                        UpdateAnchorRules();
                }
            }
        }

        /// <summary>
        /// The anchors are reset to the default for the new alignment first. The size is then
        /// adjusted unless the control is loading, or is being designed without a parent;
        /// RequestAlign runs on every call, even when the value has not changed.
        /// </summary>
        internal void SetAlign(TAlign Value)
        {
            TAlign LOldAlign;
            if (FAlign != Value)
            {
                LOldAlign = FAlign;
                FAlign = Value;
                Anchors = Controls.AnchorAlign[(byte)Value];
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 ||
                      Parent != null)
                    {
                        // Moving between a top/bottom edge and a left/right edge swaps width and
                        // height: 200x30 at alTop becomes 30x200 at alLeft. Top to bottom or left
                        // to right keeps the size, a change to alNone restores the explicit
                        // bounds, other changes re-run AdjustSize, and alCustom on either side
                        // skips all three.
                        if (!LOldAlign.Equals(TAlign.alCustom) && !Value.Equals(TAlign.alCustom))
                            if ((LOldAlign == TAlign.alTop || LOldAlign == TAlign.alBottom) == (Value == TAlign.alLeft || Value == TAlign.alRight) && LOldAlign != TAlign.alNone && LOldAlign != TAlign.alClient && Value != TAlign.alNone && Value != TAlign.alClient)
                                SetBounds(Left, Top, Height, Width);
                            else
                                if (LOldAlign != TAlign.alNone && Value == TAlign.alNone)
                                    SetBounds(FExplicitLeft, FExplicitTop, FExplicitWidth, FExplicitHeight);
                                else
                                    AdjustSize();
                    }
                }
            }
            RequestAlign();
        }

        /// <summary>
        /// Converts right and bottom edges into width and height, so Rect (10,20,60,80) gives 50x60
        /// at (10,20).
        /// </summary>
        internal void SetBoundsRect([In] TRect Rect)
        {
            SetBounds(Rect.Left, Rect.Top, Rect.Right - Rect.Left, Rect.Bottom - Rect.Top);
        }

        internal void SetClientHeight(int Value)
        {
            SetClientSize(Types.Point(ClientWidth, Value));
        }

        /// <summary>
        /// Keeps the difference between the outer size and the client area. Example: Width 100 with
        /// ClientRect.Right 96, asking for client width 200, sets Width 204. Position is left where
        /// it is.
        /// </summary>
        internal void SetClientSize(TPoint Value)
        {
            TRect LBiasRect;
            LBiasRect = GetClientRect();
            SetBounds(FLeft, FTop, Width - LBiasRect.Right + Value.X, Height - LBiasRect.Bottom + Value.Y);
        }

        internal void SetClientWidth(int Value)
        {
            SetClientSize(Types.Point(Value, ClientHeight));
        }

        /// <summary>
        /// An explicit color ends inheriting the parent's color. At design time, outside reading, a
        /// windowed control also has ParentBackground turned off. CM_COLORCHANGED is performed so
        /// that CMColorChanged repaints.
        /// </summary>
        internal void SetColor(TColor Value)
        {
            if (FColor != Value)
            {
                FColor = Value;
                FParentColor = false;
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
                        if (this is TWinControl)
                            (this as TWinControl).ParentBackground = false;
                Perform(CM_COLORCHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Only a change is stored, and CM_CURSORCHANGED is performed so handlers can react.
        /// </summary>
        internal void SetCursor(TCursor Value)
        {
            if (FCursor != Value)
            {
                FCursor = Value;
                Perform(CM_CURSORCHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// CMSysFontChanged copies Screen.IconFont only when this flag is true.
        /// </summary>
        internal void SetDesktopFont(bool Value)
        {
            if (FDesktopFont != Value)
            {
                FDesktopFont = Value;
                Perform(CM_SYSFONTCHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// The control keeps its own font object and copies Value into it, so the caller still owns
        /// Value.
        /// </summary>
        internal void SetFont(TFont Value)
        {
            FFont.Assign(Value);
        }

        /// <summary>
        /// Goes through SetBounds, so constraints and resize checks apply, then marks sfHeight for
        /// ChangeScale. UpdateExplicitBounds does nothing while reading, so the explicit height is
        /// taken here from the resulting height. SetLeft, SetTop and SetWidth follow the same
        /// pattern for their own value.
        /// </summary>
        internal void SetHeight(int Value)
        {
            SetBounds(FLeft, FTop, FWidth, Value);
            FScalingFlags |= TScalingFlags.sfHeight;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) != 0)
                FExplicitHeight = FHeight;
        }

        /// <summary>
        /// Outside loading, setting a help context also switches HelpType to context help; while
        /// loading HelpType keeps its streamed value. SetHelpKeyword does the same for keyword
        /// help.
        /// </summary>
        internal void SetHelpContext([In] THelpContext Value)
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                FHelpType = THelpType.htContext;
            FHelpContext = Value;
        }

        internal void SetHelpKeyword([In] string Value)
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                FHelpType = THelpType.htKeyword;
            FHelpKeyword = Value;
        }

        /// <summary>
        /// Assigning HostDockSite docks the control into that site at its current bounds.
        /// </summary>
        internal void SetHostDockSite(TWinControl Value)
        {
            Dock(Value, BoundsRect);
        }

        internal void SetLeft(int Value)
        {
            SetBounds(Value, FTop, FWidth, FHeight);
            FScalingFlags |= TScalingFlags.sfLeft;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) != 0)
                FExplicitLeft = FLeft;
        }

        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        internal void SetMouseCapture(bool Value)
        {
            // Acts only on a change; false clears the global capture control, which by this test
            // is this control.
            if (MouseCapture != Value)
            {
                if (Value)
                    Controls.SetCaptureControl(this);
                else
                    Controls.SetCaptureControl(null);
            }
        }

        void IControl.SetMouseCapture(bool Value)
        {
            SetMouseCapture(Value);
        }

        /// <summary>
        /// Only a change is stored. With a parent and outside reading, CM_PARENTCOLORCHANGED is
        /// performed; CMParentColorChanged copies the parent's color only when the flag is now
        /// true. SetParentFont and SetParentShowHint follow the same pattern with their own
        /// messages.
        /// </summary>
        internal void SetParentColor(bool Value)
        {
            if (FParentColor != Value)
            {
                FParentColor = Value;
                if ((FParent != null) && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
                    Perform(CM_PARENTCOLORCHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        internal void SetParentFont(bool Value)
        {
            if (FParentFont != Value)
            {
                FParentFont = Value;
                if ((FParent != null) && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
                    Perform(CM_PARENTFONTCHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// An explicit value ends following the parent's ShowHint; CM_SHOWHINTCHANGED lets handlers
        /// react.
        /// </summary>
        internal void SetShowHint(bool Value)
        {
            if (FShowHint != Value)
            {
                FShowHint = Value;
                FParentShowHint = false;
                Perform(CM_SHOWHINTCHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        internal void SetParentShowHint(bool Value)
        {
            if (FParentShowHint != Value)
            {
                FParentShowHint = Value;
                if ((FParent != null) && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
                    Perform(CM_PARENTSHOWHINTCHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Only the flag is stored; GetCustomHint reads it on every access of CustomHint.
        /// </summary>
        internal void SetParentCustomHint(bool Value)
        {
            if (FParentCustomHint != Value)
            {
                FParentCustomHint = Value;
            }
        }

        /// <summary>
        /// Stores the menu and registers for its free notification, so Notification clears the
        /// reference when the menu is destroyed; the menu is also told of this control through
        /// ParentBiDiModeChanged.
        /// </summary>
        internal void SetPopupMenu(TPopupMenu Value)
        {
            FPopupMenu = Value;
            if (Value != null)
            {
                Value.ParentBiDiModeChanged(this);
                Value.FreeNotification(this);
            }
        }

        void IControl.SetPopupMenu(TPopupMenu Value)
        {
            SetPopupMenu(Value);
        }

        internal void SetTop(int Value)
        {
            SetBounds(FLeft, Value, FWidth, FHeight);
            FScalingFlags |= TScalingFlags.sfTop;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) != 0)
                FExplicitTop = FTop;
        }

        /// <summary>
        /// VisibleChanging runs before the field changes, so an override sees the old value.
        /// CM_VISIBLECHANGED carries the new value in WParam as 1 or 0, and the parent realigns
        /// because visibility changes layout.
        /// </summary>
        internal void SetVisible(bool Value)
        {
            if (FVisible != Value)
            {
                VisibleChanging();
                FVisible = Value;
                Perform(CM_VISIBLECHANGED, (IntPtr)(Value ? 1 : 0), IntPtr.Zero);
                RequestAlign();
            }
        }

        internal void SetWidth(int Value)
        {
            SetBounds(FLeft, FTop, Value, FHeight);
            FScalingFlags |= TScalingFlags.sfWidth;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) != 0)
                FExplicitWidth = FWidth;
        }

        /// <summary>
        /// Moves the control to index Position in the parent's control list, which is its z-order:
        /// index 0 is the back and the last index the front. Position is clamped to [0, Count-1],
        /// so 99 with five controls becomes 4.
        /// </summary>
        internal void SetZOrderPosition(int Position)
        {
            int I, Count;
            if (FParent != null)
            {
                I = FParent.FControls.IndexOf(this);
                if (I >= 0)
                {
                    Count = FParent.FControls.Count;
                    if (Position < 0)
                        Position = 0;
                    if (Position >= Count)
                        Position = Count - 1;
                    if (Position != I)
                    {
                        // Delete then Insert at Position, then repaint the control's area without
                        // erasing.
                        FParent.FControls.Delete(I);
                        FParent.FControls.Insert(Position, this);
                        InvalidateControl(Visible, true);
                        // Outside loading, a parent form that has csPalette is told to realize its
                        // palette again.
                        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                        {
                            TCustomForm f = Forms.ValidParentForm(this, true);
                            if ((f.ControlState & TControlState.csPalette) != 0)
                            {
                                f.PaletteChanged(true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the anchor data from the margin rectangle; it does nothing while FAnchorMove
        /// is set or the control is loading. Example with ControlLeft 50 and ControlWidth 100:
        /// akLeft plus akRight gives 100, akRight alone gives 50, neither gives 100. Exactly left
        /// plus top only zeroes FOriginalParentSize and leaves the rules alone.
        /// </summary>
        internal void UpdateAnchorRules()
        {
            TAnchors LAnchors;
            if (!FAnchorMove && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
            {
                LAnchors = FAnchors;
                FAnchorOrigin = Types.Point(Margins.ControlLeft + Margins.ControlWidth / 2, Margins.ControlTop + Margins.ControlHeight / 2);
                if (LAnchors.Equals(TAnchors.akLeft | TAnchors.akTop))
                {
                    FOriginalParentSize.X = 0;
                    FOriginalParentSize.Y = 0;
                }
                else
                {
                    if ((LAnchors & TAnchors.akRight) != 0)
                        if ((LAnchors & TAnchors.akLeft) != 0)
                            FAnchorRules.X = Margins.ControlWidth;
                        else
                            FAnchorRules.X = Margins.ControlLeft;
                    else
                        FAnchorRules.X = Margins.ControlLeft + Margins.ControlWidth / 2;
                    if ((LAnchors & TAnchors.akBottom) != 0)
                        if ((LAnchors & TAnchors.akTop) != 0)
                            FAnchorRules.Y = Margins.ControlHeight;
                        else
                            FAnchorRules.Y = Margins.ControlTop;
                    else
                        FAnchorRules.Y = Margins.ControlTop + Margins.ControlHeight / 2;
                    // The parent records its current size as the size these rules refer to.
                    if (Parent != null)
                        Parent.UpdateControlOriginalParentSize(this, ref FOriginalParentSize);
                }
            }
        }

        /// <summary>
        /// Writer callbacks registered in DefineProperties; each writes the raw field.
        /// </summary>
        internal void WriteIsControl(TWriter Writer)
        {
            Writer.WriteBoolean(FIsControl);
        }

        internal void WriteExplicitLeft(TWriter Writer)
        {
            Writer.WriteInteger(FExplicitLeft);
        }

        internal void WriteExplicitTop(TWriter Writer)
        {
            Writer.WriteInteger(FExplicitTop);
        }

        internal void WriteExplicitWidth(TWriter Writer)
        {
            Writer.WriteInteger(FExplicitWidth);
        }

        internal void WriteExplicitHeight(TWriter Writer)
        {
            Writer.WriteInteger(FExplicitHeight);
        }

        /// <summary>
        /// Pending modes are cancelled before the default handling. As in the other handlers, the
        /// message goes to DefaultHandler through an object variable because DefaultHandler takes
        /// ref object, and is cast back afterwards.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(WM_NCLBUTTONDOWN)]
        public virtual void WMNCLButtonDown(ref TWMNCHitMessage Message)
        {
            SendCancelMode(this);
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMNCHitMessage;
        }

        /// <summary>
        /// csClicked marks a press that began on this control, so the matching button-up can
        /// decide whether it was a click.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(WM_LBUTTONDOWN)]
        public virtual void WMLButtonDown(ref TWMMouse Message)
        {
            SendCancelMode(this);
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMMouse;
            // Capture is taken for csCaptureMouse controls; WMLButtonUp releases it.
            if ((ControlStyle & TControlStyle.csCaptureMouse) != 0)
                MouseCapture = true;
            if ((ControlStyle & TControlStyle.csClickEvents) != 0)
                FControlState |= TControlState.csClicked;
            // The left press is reported with no extra shift flags; the key flags come from the
            // message inside DoMouseDown.
            DoMouseDown(ref Message, TMouseButton.mbLeft, 0);
        }

        /// <summary>
        /// A click is a press and a release on this control: the release must land inside the
        /// client area, otherwise the press is only forgotten.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(WM_LBUTTONUP)]
        public virtual void WMLButtonUp(ref TWMMouse Message)
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMMouse;
            // Capture is released before Click, so a click handler does not run with capture still
            // held.
            if ((ControlStyle & TControlStyle.csCaptureMouse) != 0)
                MouseCapture = false;
            // The flag is cleared before the position test, so the press is forgotten whether or
            // not the release counts as a click.
            if ((ControlState & TControlState.csClicked) != 0)
            {
                FControlState &= ~TControlState.csClicked;
                // Example: a press followed by a release at (-5,10) lies outside ClientRect, so no
                // Click runs; OnMouseUp still runs below.
                if (Types.PtInRect(ClientRect, Types.Point(Message.XPos, Message.YPos)))
                    Click();
            }
            DoMouseUp(ref Message, TMouseButton.mbLeft);
        }

        [Elrevia.Delphi.MessageMethod(WM_RBUTTONDOWN)]
        public virtual void WMRButtonDown(ref TWMMouse Message)
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMMouse;
            DoMouseDown(ref Message, TMouseButton.mbRight, 0);
        }

        [Elrevia.Delphi.MessageMethod(WM_MBUTTONDOWN)]
        public virtual void WMMButtonDown(ref TWMMouse Message)
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMMouse;
            DoMouseDown(ref Message, TMouseButton.mbMiddle, 0);
        }

        /// <summary>
        /// Reached only with csDoubleClicks, because WndProc turns a double click into a second
        /// press otherwise. DblClick runs before the mouse-down event, which then carries ssDouble.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(WM_LBUTTONDBLCLK)]
        public virtual void WMLButtonDblClk(ref TWMMouse Message)
        {
            SendCancelMode(this);
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMMouse;
            if ((ControlStyle & TControlStyle.csCaptureMouse) != 0)
                MouseCapture = true;
            if ((ControlStyle & TControlStyle.csClickEvents) != 0)
                DblClick();
            DoMouseDown(ref Message, TMouseButton.mbLeft, TShiftState.ssDouble);
        }

        [Elrevia.Delphi.MessageMethod(WM_RBUTTONDBLCLK)]
        public virtual void WMRButtonDblClk(ref TWMMouse Message)
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMMouse;
            DoMouseDown(ref Message, TMouseButton.mbRight, TShiftState.ssDouble);
        }

        [Elrevia.Delphi.MessageMethod(WM_MBUTTONDBLCLK)]
        public virtual void WMMButtonDblClk(ref TWMMouse Message)
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMMouse;
            DoMouseDown(ref Message, TMouseButton.mbMiddle, TShiftState.ssDouble);
        }

        /// <summary>
        /// Like DoMouseDown, controls wider or taller than 32768 use the live cursor position
        /// instead of the coordinates in the message.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(WM_MOUSEMOVE)]
        public virtual void WMMouseMove(ref TWMMouse Message)
        {
            TPoint LCursorPos;
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMMouse;
            if ((ControlStyle & TControlStyle.csNoStdEvents) == 0)
            {
                if (this.Width > 32768 || this.Height > 32768)
                {
                    LCursorPos = CalcCursorPos();
                    MouseMove(Forms.KeysToShiftState((ushort)(int)Message.Keys), LCursorPos.X, LCursorPos.Y);
                }
                else
                    MouseMove(Forms.KeysToShiftState((ushort)(int)Message.Keys), Message.XPos, Message.YPos);
            }
        }

        [Elrevia.Delphi.MessageMethod(WM_RBUTTONUP)]
        public virtual void WMRButtonUp(ref TWMMouse Message)
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMMouse;
            DoMouseUp(ref Message, TMouseButton.mbRight);
        }

        [Elrevia.Delphi.MessageMethod(WM_MBUTTONUP)]
        public virtual void WMMButtonUp(ref TWMMouse Message)
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMMouse;
            DoMouseUp(ref Message, TMouseButton.mbMiddle);
        }

        [Elrevia.Delphi.MessageMethod(WM_MOUSEWHEEL)]
        public virtual void WMMouseWheel(ref TWMMouseWheel Message)
        {
            // The first wheel message marks a wheel as present and refreshes the scroll-lines
            // setting through SettingChanged.
            if (!(Controls.Mouse.WheelPresent))
            {
                Controls.Mouse.FWheelPresent = true;
                Controls.Mouse.SettingChanged(SPI_GETWHEELSCROLLLINES);
            }
            TCMMouseWheel LMouseMsg = new TCMMouseWheel(Message.OriginalMessage);
            LMouseMsg.ShiftState = Forms.KeysToShiftState((ushort)Message.Keys);
            TMessage LMessage = Message.OriginalMessage;
            // MouseWheelHandler routes the wheel through the capture control, the parent form or
            // this control; default handling follows only when the result is still zero.
            MouseWheelHandler(ref LMessage);
            if (Message.Result == IntPtr.Zero)
            {
                object LDefaultMessage = Message;
                DefaultHandler(ref LDefaultMessage);
                Message = LDefaultMessage as TWMMouseWheel;
            }
        }

        /// <summary>
        /// After a move or resize, outside loading and reading, the constraints are widened to fit
        /// the current size so they never contradict it: MaxWidth 200 with Width 250 becomes 250,
        /// MinWidth 100 with Width 80 becomes 80. The fields are written directly, so their
        /// OnChange and AdjustSize do not run.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(WM_WINDOWPOSCHANGED)]
        public virtual void WMWindowPosChanged(ref TWMWindowPosMsg Message)
        {
            TSizeConstraints LConstraints;
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMWindowPosMsg;
            if ((TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csReading)) == 0)
            {
                LConstraints = Constraints;
                if (LConstraints.FMaxWidth > (TConstraintSize)0 && Width > (int)LConstraints.FMaxWidth)
                    LConstraints.FMaxWidth = (TConstraintSize)Width;
                else
                    if (LConstraints.FMinWidth > (TConstraintSize)0 && Width < (int)LConstraints.FMinWidth)
                    LConstraints.FMinWidth = (TConstraintSize)Width;
                if (LConstraints.FMaxHeight > (TConstraintSize)0 && Height > (int)LConstraints.FMaxHeight)
                    LConstraints.FMaxHeight = (TConstraintSize)Height;
                else
                    if (LConstraints.FMinHeight > (TConstraintSize)0 && Height < (int)LConstraints.FMinHeight)
                    LConstraints.FMinHeight = (TConstraintSize)Height;
                // A docked control that is not inside Dock and whose position record reports a
                // real size change (no SWP_NOSIZE, nonzero width and height) stores its new size
                // as a dock size.
                if (!Message.WindowPosIsNil)
                {
                    tagWINDOWPOS LWindowPos = Message.WindowPos;
                    if (FHostDockSite != null && (ControlState & TControlState.csDocking) == 0 && (LWindowPos.flags & SWP_NOSIZE) == 0 && LWindowPos.cx != 0 && LWindowPos.cy != 0)
                        CalcDockSizes();
                }
            }
        }

        /// <summary>
        /// At design time a control without csNoDesignVisible is drawn regardless of Visible, so
        /// there is nothing to repaint. Otherwise the area is invalidated with IsVisible forced
        /// true, so hiding also repaints; erasing is skipped only when the control becomes visible
        /// and is opaque.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(CM_VISIBLECHANGED)]
        public virtual void CMVisibleChanged(ref TMessage Message)
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0
              || (ControlStyle & TControlStyle.csNoDesignVisible) != 0)
                InvalidateControl(true, FVisible && (ControlStyle & TControlStyle.csOpaque) != 0);
        }

        /// <summary>
        /// Enabled state, font and color only change how the control looks, so these handlers just
        /// repaint it.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(CM_ENABLEDCHANGED)]
        public virtual void CMEnabledChanged(ref TMessage Message)
        {
            Invalidate();
        }

        [Elrevia.Delphi.MessageMethod(CM_FONTCHANGED)]
        public virtual void CMFontChanged(ref TMessage Message)
        {
            Invalidate();
        }

        [Elrevia.Delphi.MessageMethod(CM_COLORCHANGED)]
        public virtual void CMColorChanged(ref TMessage Message)
        {
            Invalidate();
        }

        [Elrevia.Delphi.MessageMethod(CM_MOUSEACTIVATE)]
        public virtual void CMMouseActivate(ref TCMMouseActivate Message)
        {
            DoMouseActivate(ref Message);
            if (Message.Result == IntPtr.Zero)
            {
                object LMessage = Message;
                DefaultHandler(ref LMessage);
                Message = LMessage as TCMMouseActivate;
            }
        }

        /// <summary>
        /// A nonzero WParam means the message carries the font to use; zero means take the
        /// parent's. The copy may run FontChanged, which clears FParentFont, so the flag is set
        /// back.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(CM_PARENTFONTCHANGED)]
        public virtual void CMParentFontChanged(ref TCMParentFontChanged Message)
        {
            if (ParentFont)
            {
                if (Message.WParam != IntPtr.Zero)
                    SetFont(Message.Font);
                else
                    SetFont(FParent.FFont);
                FParentFont = true;
            }
        }

        /// <summary>
        /// Copying Screen.IconFont may clear FDesktopFont through FontChanged, so the flag is set
        /// back.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(CM_SYSFONTCHANGED)]
        public virtual void CMSysFontChanged(ref TMessage Message)
        {
            if (DesktopFont)
            {
                SetFont(Forms.Screen.IconFont);
                FDesktopFont = true;
            }
        }

        /// <summary>
        /// A nonzero WParam means LParam carries the color; zero means take the parent's.
        /// SetColorFromParent clears FParentColor, so the flag is set back.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(CM_PARENTCOLORCHANGED)]
        public virtual void CMParentColorChanged(ref TMessage Message)
        {
            if (ParentColor)
            {
                if (Message.WParam != IntPtr.Zero)
                    SetColorFromParent(this, (TColor)(int)(System.IntPtr)Message.LParam);
                else
                    SetColorFromParent(this, FParent.FColor);
                FParentColor = true;
            }
        }

        /// <summary>
        /// ShowHint is inherited only when this control and its parent are in the same design
        /// state; SetShowHint clears FParentShowHint, so it is set back.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(CM_PARENTSHOWHINTCHANGED)]
        public virtual void CMParentShowHintChanged(ref TMessage Message)
        {
            if (ParentShowHint && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) ==
              ((TComponentHelper.get_ComponentState(FParent) & TComponentState.csDesigning) != 0))
            {
                SetShowHint(FParent.FShowHint);
                FParentShowHint = true;
            }
        }

        [Elrevia.Delphi.MessageMethod(CM_HINTSHOW)]
        public virtual void CMHintShow(ref TCMHintInfo Message)
        {
            // With an action linked, its DoShowHint may change the hint string, which is copied
            // back into the message; a false answer sets the result to 1.
            if ((ActionLink != null))
            {
              THintInfo LHintInfo = Message.HintInfo;
              if (!(ActionLink.DoShowHint(ref LHintInfo.HintStr)))
                  Message.Result = (IntPtr)1;
              Message.HintInfo = LHintInfo;
            }
        }

        /// <summary>
        /// Every point reported counts as a hit on this control.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(CM_HITTEST)]
        public virtual void CMHitTest(ref TWMPosition Message)
        {
            Message.Result = (IntPtr)1;
        }

        /// <summary>
        /// The parent is told first, with WParam 1 and this control's index in LParam. When a
        /// parent receives that, it passes it on upwards but, seeing WParam nonzero, skips its own
        /// OnMouseEnter and hint, which run only for the control the mouse itself entered.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(CM_MOUSEENTER)]
        public virtual void CMMouseEnter(ref TMessage Message)
        {
            if (FParent != null)
                DoMouseEnter();
            if (Message.WParam == IntPtr.Zero)
            {
                if (FOnMouseEnter != null)
                    FOnMouseEnter(this);
                if (ShowHint && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && CustomHint != null)
                    CustomHint.ShowHint(this);
            }
        }

        /// <summary>
        /// Mirrors CMMouseEnter for leaving, hiding the custom hint instead of showing it.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(CM_MOUSELEAVE)]
        public virtual void CMMouseLeave(ref TMessage Message)
        {
            if (FParent != null)
                DoMouseLeave();
            if (Message.WParam == IntPtr.Zero)
            {
                if (FOnMouseLeave != null)
                    FOnMouseLeave(this);
                if (ShowHint && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && CustomHint != null)
                    CustomHint.HideHint(this);
            }
        }

        /// <summary>
        /// Zero means the designer does not hand design-time mouse messages to this control.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(CM_DESIGNHITTEST)]
        public virtual void CMDesignHitTest(ref TWMMouse Message)
        {
            Message.Result = IntPtr.Zero;
        }

        [Elrevia.Delphi.MessageMethod(CM_BIDIMODECHANGED)]
        public virtual void CMBiDiModeChanged(ref TMessage Message)
        {
            // Right-to-left modes only take effect on a Middle East locale, so only there is a
            // repaint needed.
            if (SysUtils.SysLocale.MiddleEast && Message.WParam == IntPtr.Zero)
                Invalidate();
        }

        [Elrevia.Delphi.MessageMethod(CM_PARENTBIDIMODECHANGED)]
        public virtual void CMParentBiDiModeChanged(ref TMessage Message)
        {
            // Setting BiDiMode clears FParentBiDiMode, so the flag is set back after copying the
            // parent's mode.
            if (ParentBiDiMode)
            {
                if (FParent != null)
                    BiDiMode = FParent.BiDiMode;
                FParentBiDiMode = true;
            }
        }

        [Elrevia.Delphi.MessageMethod(CM_MOUSEWHEEL)]
        public virtual void CMMouseWheel(ref TCMMouseWheel Message)
        {
            // The result starts at 0 and becomes 1 only when this control handles the wheel; an
            // unhandled wheel is sent to the parent with the same parameters, so it moves up the
            // chain until some control handles it.
            Message.Result = IntPtr.Zero;
            TShiftState LShiftState = Message.ShiftState;
            TSmallPoint LPos = Message.Pos;
            TPoint LArbitraryPoint;
            LArbitraryPoint.X = LPos.X;
            LArbitraryPoint.Y = LPos.Y;
            if (DoMouseWheel(LShiftState, Message.WheelDelta, LArbitraryPoint))
                Message.Result = (IntPtr)1;
            else if (Parent != null)
            {
                TMessage LWrapMessage = Messages.UnwrapMessage(Message);
                LWrapMessage.Result = Parent.Perform(CM_MOUSEWHEEL, LWrapMessage.WParam, LWrapMessage.LParam);
            }
        }

        [Elrevia.Delphi.MessageMethod(WM_CONTEXTMENU)]
        public virtual void WMContextMenu(ref TWMContextMenu Message)
        {
            // A nonzero result means the menu request was already handled, so nothing more is
            // done.
            if (Message.Result == IntPtr.Zero)
            {
                TPopupMenu LPopupMenu;
                TPoint LCursorPos, LArbitraryPoint;
                bool LHandled;
                object LMessage;
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
                {
                    LMessage = Message;
                    DefaultHandler(ref LMessage);
                    Message = LMessage as TWMContextMenu;
                }
                else
                {
                    TSmallPoint LPos = Message.Pos;
                    LArbitraryPoint.X = LPos.X;
                    LArbitraryPoint.Y = LPos.Y;
                    // An invalid point is kept as it is; a valid screen point is turned into
                    // client coordinates, and one outside the client area goes to default handling
                    // without OnContextPopup or a menu.
                    if (Types.InvalidPoint(LArbitraryPoint))
                        LCursorPos = LArbitraryPoint;
                    else
                    {
                        LCursorPos = ScreenToClient(LArbitraryPoint);
                        if (!Types.PtInRect(ClientRect, LCursorPos))
                        {
                            LMessage = Message;
                            DefaultHandler(ref LMessage);
                            Message = LMessage as TWMContextMenu;
                            return;
                        }
                    }
                    // OnContextPopup may handle the request; only when it does not is the popup
                    // menu used.
                    LHandled = false;
                    DoContextPopup(LCursorPos, ref LHandled);
                    Message.Result = (IntPtr)(LHandled ? 1 : 0);
                    if (!LHandled)
                    {
                        LPopupMenu = GetPopupMenu();
                        if ((LPopupMenu != null) && (LPopupMenu.AutoPopup))
                        {
                            SendCancelMode(this);
                            LPopupMenu.PopupComponent = this;
                            // With no usable position the menu opens at the control's client
                            // origin on screen.
                            if (Types.InvalidPoint(LArbitraryPoint))
                                LArbitraryPoint = ClientToScreen(Types.Point(0, 0));
                            LPopupMenu.Popup(LArbitraryPoint.X, LArbitraryPoint.Y);
                            Message.Result = (IntPtr)1;
                        }
                        // Neither the handler nor a menu took the request, so default handling
                        // gets it.
                        if (Message.Result == IntPtr.Zero)
                        {
                            LMessage = Message;
                            DefaultHandler(ref LMessage);
                            Message = LMessage as TWMContextMenu;
                        }
                    }
                }
            }
        }
        #endregion

        #region conversions
        /// <summary>
        /// Linking an action creates the link on first use; null drops it. The control then takes
        /// the action's values, keeping its own where it is still loading and they are set.
        /// </summary>
        internal void SetAction(TBasicAction Value)
        {
            if (Value == null)
            {
                FActionLink?.Free();
                FActionLink = null;
                FControlStyle &= ~TControlStyle.csActionClient;
            }
            else
            {
                // csActionClient marks the control as driven by an action for as long as one is
                // set.
                FControlStyle |= TControlStyle.csActionClient;
                if (FActionLink == null)
                    FActionLink = GetActionLinkClass().CreateInstance(this) as TControlActionLink;
                FActionLink.Action = Value;
                // Action changes reach DoActionChange through the link.
                FActionLink.OnChange = new TNotifyEvent(DoActionChange);
                // While the action itself is still loading, only properties still at their
                // defaults are overwritten.
                ActionChange(Value, (TComponentHelper.get_ComponentState(Value) & TComponentState.csLoading) != 0);
                // Registers for the action's free notification so Notification clears Action when
                // the action is destroyed.
                Value.FreeNotification(this);
            }
        }

        /// <summary>
        /// Only a change is stored, and then the parent realigns because margins now count in
        /// layout.
        /// </summary>
        internal void SetAlignWithMargins(bool Value)
        {
            if (GetAlignWithMargins() != Value)
            {
                if (Value)
                    FControlStyle |= TControlStyle.csAlignWithMargins;
                else
                    FControlStyle &= ~TControlStyle.csAlignWithMargins;
                RequestAlign();
            }
        }

        /// <summary>
        /// An edited font is this control's own, so it no longer follows the parent or desktop.
        /// </summary>
        internal void FontChanged(Object Sender)
        {
            FParentFont = false;
            FDesktopFont = false;
            // A new height marks the font as explicitly set for ChangeScale.
            if (FFont.Height != FFontHeight)
            {
                FScalingFlags |= TScalingFlags.sfFont;
                FFontHeight = FFont.Height;
            }
            Perform(CM_FONTCHANGED, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Moves the control to NewDockSite with ARect as its bounds. The old host lets it go
        /// before the new one takes it; csDocking keeps the moves on the way from being taken as
        /// user resizes (see WMWindowPosChanged).
        /// </summary>
        public void Dock(TWinControl NewDockSite, TRect ARect)
        {
            TWinControl LOldSite = FHostDockSite;
            FControlState |= TControlState.csDocking;
            try
            {
                // Membership in the old and new sites changes only when the site differs; a call
                // with the same site just applies ARect.
                if (LOldSite != NewDockSite)
                {
                    if (LOldSite != null)
                    {
                        if (LOldSite.FDockClients != null)
                            LOldSite.FDockClients.Remove(this);
                        LOldSite.DoRemoveDockClient(this);
                    }
                    // Controls.NullDockSite stands for "no site", so it is stored as null.
                    FHostDockSite = NewDockSite == Controls.NullDockSite ? null : NewDockSite;
                    if (FHostDockSite != null)
                    {
                        Controls.ListAdd(ref FHostDockSite.FDockClients, this);
                        // Registers for the new site's free notification so Notification clears
                        // FHostDockSite when it is destroyed.
                        FHostDockSite.FreeNotification(this);
                    }
                }
                DoDock(NewDockSite, ref ARect);
                // The new site learns of its client only after DoDock has applied the bounds.
                if (FHostDockSite != null && LOldSite != NewDockSite)
                    FHostDockSite.DoAddDockClient(this, ARect);
            }
            finally
            {
                FControlState &= ~TControlState.csDocking;
            }
        }

        /// <summary>
        /// Places the outline of a dock drag. Over no site, or a site without a dock manager, the
        /// outline keeps the undock size and stays at the same spot under the mouse as when the drag
        /// began (MouseDeltaX/Y are the fractions of the width and height left of and above it).
        /// Over a managed site the manager places it inside the site.
        /// </summary>
        protected internal virtual void PositionDockRect(TDragDockObject DragDockObject)
        {
            TWinControl LTarget = DragDockObject.DragTarget as TWinControl;
            if (LTarget == null || !LTarget.UseDockManager || LTarget.DockManager == null)
            {
                // Example: DragPos.X 500, UndockWidth 200 and FMouseDeltaX 0.25 give a left edge
                // of 450, keeping the mouse a quarter of the way across.
                int LLeft = (int)System.Math.Round(DragDockObject.DragPos.X - UndockWidth * DragDockObject.FMouseDeltaX);
                int LTop = (int)System.Math.Round(DragDockObject.DragPos.Y - UndockHeight * DragDockObject.FMouseDeltaY);
                DragDockObject.DockRect = Types.Bounds(LLeft, LTop, UndockWidth, UndockHeight);
            }
            else
            {
                TRect LRect;
                // The site's window rectangle in screen coordinates is the starting rectangle the
                // dock manager adjusts.
                Windows.GetWindowRect(LTarget.Handle, out LRect);
                LTarget.DockManager.PositionDockRect(this, DragDockObject.DropOnControl, DragDockObject.DropAlign, ref LRect);
                DragDockObject.DockRect = LRect;
            }
        }

        /// <summary>
        /// Constraints and margins are copied into the objects this control owns; the caller keeps
        /// its own object.
        /// </summary>
        internal void SetConstraints([In] TSizeConstraints Value)
        {
            FConstraints.Assign(Value);
        }

        internal void SetMargins([In] TMargins Value)
        {
            FMargins.Assign(Value);
        }

        internal TFont GetFont()
        {
            TFont result = FFont;
            return result;
        }

        TFont IControl.GetFont()
        {
            return GetFont();
        }

        /// <summary>
        /// Adds Handler to the event named EventName on the runtime type, using reflection;
        /// GetEvent with no binding flags finds only public events, and a name it does not find is
        /// ignored. UnhookDelegate removes a handler the same way.
        /// </summary>
        internal void HookDelegate(string EventName, MulticastDelegate Handler)
        {
            EventInfo LEventInfo = this.GetType().GetEvent(EventName);
            if (LEventInfo != null)
            {
                LEventInfo.GetAddMethod(true).Invoke(this, new Object[] { Handler });
            }
        }

        void IControl.HookDelegate(string EventName, MulticastDelegate Handler)
        {
            HookDelegate(EventName, Handler);
        }

        internal void UnhookDelegate(string EventName, MulticastDelegate Handler)
        {
            EventInfo LEventInfo = this.GetType().GetEvent(EventName);
            if (LEventInfo != null)
            {
                LEventInfo.GetRemoveMethod(true).Invoke(this, new Object[] { Handler });
            }
        }

        void IControl.UnhookDelegate(string EventName, MulticastDelegate Handler)
        {
            UnhookDelegate(EventName, Handler);
        }

        /// <summary>
        /// First stop of every message sent to the control (through WindowProc). A press of the
        /// left button starts an automatic drag when DragMode asks for one, Escape ends a drag in
        /// progress, and mouse moves feed the application's hint tracking. Everything then goes to
        /// the [MessageMethod] handler for the message, or to DefaultHandler.
        /// </summary>
        protected internal virtual void WndProc(ref TMessage Message)
        {
            if (Message.Msg >= WM_KEYFIRST && Message.Msg <= WM_KEYLAST)
            {
                // Escape pressed during this control's drag cancels the drag, and the key message
                // is not dispatched.
                if (Dragging() && Message.Msg == WM_KEYFIRST && (int)Message.WParam == VK_ESCAPE)
                {
                    Controls.CancelDrag();
                    return;
                }
            }
            else if (Message.Msg >= WM_MOUSEFIRST && Message.Msg <= WM_MOUSELAST)
            {
                // Without csDoubleClicks a double click counts as a second press.
                if ((ControlStyle & TControlStyle.csDoubleClicks) == 0 && (Message.Msg == WM_LBUTTONDBLCLK || Message.Msg == WM_RBUTTONDBLCLK || Message.Msg == WM_MBUTTONDBLCLK))
                    Message.Msg -= WM_LBUTTONDBLCLK - WM_LBUTTONDOWN;
                // Mouse moves feed the application's hint tracking before the control sees them.
                if (Message.Msg == WM_MOUSEMOVE)
                    Forms.Application.HintMouseMessage(this, ref Message);
                else if (Message.Msg == WM_LBUTTONDOWN || Message.Msg == WM_LBUTTONDBLCLK)
                {
                    // An automatic drag starts on the press, and the press is not dispatched, so
                    // no OnMouseDown, capture or click state arises from it.
                    if (FDragMode == TDragMode.dmAutomatic)
                    {
                        BeginAutoDrag();
                        return;
                    }
                    // Remembers that the left button is down so BeginDrag can send a matching
                    // button-up before a drag starts.
                    FControlState |= TControlState.csLButtonDown;
                }
                else if (Message.Msg == WM_LBUTTONUP)
                    FControlState &= ~TControlState.csLButtonDown;
            }
            else if (Message.Msg == CM_VISIBLECHANGED)
                SendDockNotification((uint)Message.Msg, Message.WParam, Message.LParam);
            object LMessage = Message;
            // The handler's result is copied back so Perform can return it.
            Dispatch(ref LMessage);
            Message.Result = Messages.UnwrapMessage(LMessage).Result;
        }

        void IControl.WndProc(ref TMessage Msg)
        {
            WndProc(ref Msg);
        }

        internal void RestoreWndProc()
        {
            set_WindowProc(new TWndMethod(WndProc));
        }

        void IControl.RestoreWndProc()
        {
            RestoreWndProc();
        }

        #endregion
        #region property getters/setters
        [Browsable(false)]
        public TWinControl Parent
        {
            [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
            get { return FParent; }
            set { SetParent(value); }
        }

        /// <summary>
        /// Built from GetTextLen and GetTextPiece, so an override of either changes the text read
        /// here.
        /// </summary>
        [return: TCaption]
        public string GetText()
        {
            string result = GetTextPiece(GetTextLen());
            return result;
        }

        [return: TCaption]
        public virtual string GetTextPiece(int Size)
        {
            // Copy is 1-based; a Size longer than the text returns the whole text.
            string result = Elrevia.Delphi.Units.System.Copy(FText, 1, Size);
            return result;
        }

        public virtual int GetTextLen()
        {
            int result;
            string LString = FText;
            result = LString != null ? LString.Length : 0;
            return result;
        }

        /// <summary>
        /// Stores the text directly, without WM_SETTEXT, and performs CM_TEXTCHANGED only when the
        /// text differs from the current one.
        /// </summary>
        public virtual void SetText([In] [TCaption] string Value)
        {
            if (Elrevia.Delphi.Units.System.StrCompare(GetText(), Value) != 0)
            {
                FText = Value;
                Perform(CM_TEXTCHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// Copies Caption, Enabled, Hint, Visible and OnClick from a TCustomAction. With
        /// CheckDefaults true only values still at their defaults are replaced: a caption that is
        /// empty or equals Name, Enabled true, an empty hint, Visible true, no OnClick. Example:
        /// caption "Button1" on a control named Button1 takes the action's caption.
        /// </summary>
        protected internal virtual void ActionChange(Object Sender, bool CheckDefaults)
        {
            if (Sender is TCustomAction)
            {
                TCustomAction LControl = Sender as TCustomAction;
                if (!CheckDefaults || Elrevia.Delphi.Units.System.StrCompare(Caption, "") == 0 || Elrevia.Delphi.Units.System.StrCompare(Caption, Name) == 0)
                    Caption = LControl.Caption;
                if (!CheckDefaults || Enabled == true)
                    Enabled = LControl.Enabled;
                if (!CheckDefaults || Elrevia.Delphi.Units.System.StrCompare(Hint, "") == 0)
                    Hint = LControl.Hint;
                if (!CheckDefaults || Visible == true)
                    Visible = LControl.Visible;
                if (!CheckDefaults || get_OnClick() == null)
                    set_OnClick(LControl.get_OnExecute());
            }
        }

        /// <summary>
        /// Re-runs SetBounds with the current values, so CheckNewSize reapplies constraints and
        /// auto-sizing; SetBounds only acts when the checked size differs. Skipped while loading.
        /// </summary>
        protected internal virtual void AdjustSize()
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                SetBounds(Left, Top, Width, Height);
        }

        /// <summary>
        /// The reverse of ActionChange: a TCustomAction receives this control's Enabled, Hint,
        /// Caption, Visible and OnClick; any other target goes to the base assignment.
        /// </summary>
        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            if (Dest is TCustomAction)
            {
                TCustomAction LCustomAction = Dest as TCustomAction;
                LCustomAction.Enabled = Enabled;
                LCustomAction.Hint = Hint;
                LCustomAction.Caption = Caption;
                LCustomAction.Visible = Visible;
                LCustomAction.set_OnExecute(get_OnClick());
            }
            else
                TPersistentHelper.AssignTo(this, Dest);
        }

        void IPersistentObject.AssignTo(MarshalByRefObject Dest)
        {
            AssignTo(Dest);
        }

        /// <summary>
        /// Starts a drag with the mouse settings for immediate start and drag threshold.
        /// </summary>
        protected internal virtual void BeginAutoDrag()
        {
            BeginDrag(Controls.Mouse.DragImmediate, Controls.Mouse.DragThreshold);
        }

        /// <summary>
        /// Allows any size unless OnCanResize changes the size or sets the result to false.
        /// </summary>
        protected internal virtual bool CanResize(ref int NewWidth, ref int NewHeight)
        {
            bool result = true;
            if (FOnCanResize != null)
                FOnCanResize(this, ref NewWidth, ref NewHeight, ref result);
            return result;
        }

        /// <summary>
        /// Accepts the size unchanged; descendants that measure their content override this.
        /// </summary>
        protected internal virtual bool CanAutoSize(ref int NewWidth, ref int NewHeight)
        {
            bool result = true;
            return result;
        }

        /// <summary>
        /// Performs CM_CONTROLLISTCHANGE with this control's hash code in LParam.
        /// </summary>
        protected internal void Changed()
        {
            Perform(CM_CONTROLLISTCHANGE, IntPtr.Zero, (IntPtr)this.GetHashCode());
        }

        /// <summary>
        /// Scales bounds, constraints, margins and font by M/D. Outside loading everything is
        /// scaled; while loading only the properties flagged in ScalingFlags. csFixedWidth and
        /// csFixedHeight keep those dimensions. The flags are cleared at the end, even when M
        /// equals D.
        /// </summary>
        protected internal virtual void ChangeScale(int M, int D)
        {
            int KnownLeft, KnownTop, KnownWidth, KnownHeight;
            TScalingFlags LScalingFlags;
            if (M != D)
            {
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0)
                    LScalingFlags = ScalingFlags;
                else
                    LScalingFlags = TScalingFlags.sfLeft | TScalingFlags.sfTop | TScalingFlags.sfWidth | TScalingFlags.sfHeight | TScalingFlags.sfFont;
                if ((LScalingFlags & TScalingFlags.sfLeft) != 0)
                    KnownLeft = Windows.MulDiv(FLeft, M, D);
                else
                    KnownLeft = FLeft;
                if ((LScalingFlags & TScalingFlags.sfTop) != 0)
                    KnownTop = Windows.MulDiv(FTop, M, D);
                else
                    KnownTop = FTop;
                if ((LScalingFlags & TScalingFlags.sfWidth) != 0 && (ControlStyle & TControlStyle.csFixedWidth) == 0)
                {
                    // When the left edge is scaled too, the width is the scaled right edge minus
                    // the scaled left edge, so edges shared with neighbours stay together. Example
                    // with Left 11, Width 11, M 3, D 2: Left becomes 17 and the right edge 33, so
                    // Width is 16, not MulDiv(11,3,2) = 17.
                    if ((LScalingFlags & TScalingFlags.sfLeft) != 0)
                        KnownWidth = Windows.MulDiv(FLeft + FWidth, M, D) - KnownLeft;
                    else
                        KnownWidth = Windows.MulDiv(FWidth, M, D);
                }
                else
                    KnownWidth = FWidth;
                if ((LScalingFlags & TScalingFlags.sfHeight) != 0 && (ControlStyle & TControlStyle.csFixedHeight) == 0)
                {
                    if ((LScalingFlags & TScalingFlags.sfTop) != 0)
                        KnownHeight = Windows.MulDiv(FTop + FHeight, M, D) - KnownTop;
                    else
                        KnownHeight = Windows.MulDiv(FHeight, M, D);
                }
                else
                    KnownHeight = FHeight;
                ScaleConstraints(M, D);
                ScaleMargins(M, D);
                SetBounds(KnownLeft, KnownTop, KnownWidth, KnownHeight);
                if (((byte)(TScalingFlags.sfLeft | TScalingFlags.sfWidth) & (byte)Elrevia.Delphi.Units.System.ConvertSet((byte)LScalingFlags, 1, 0, 1, 0)) != 0)
                    FOriginalParentSize.X = Windows.MulDiv(FOriginalParentSize.X, M, D);
                if (((byte)(TScalingFlags.sfTop | TScalingFlags.sfHeight) & (byte)Elrevia.Delphi.Units.System.ConvertSet((byte)LScalingFlags, 1, 0, 1, 0)) != 0)
                    FOriginalParentSize.Y = Windows.MulDiv(FOriginalParentSize.Y, M, D);
                // A font taken from the parent is left alone; the parent scales its own.
                if (!(ParentFont) && ((LScalingFlags & TScalingFlags.sfFont) != 0))
                    Font.Size = Windows.MulDiv(Font.Size, M, D);
            }
            FScalingFlags = (TScalingFlags)(0);
        }

        /// <summary>
        /// Chooses between OnClick and the action. An OnClick that differs from the action's
        /// OnExecute runs itself; otherwise, outside design time, the link executes the action;
        /// otherwise OnClick runs. Example: when ActionChange copied the action's OnExecute into
        /// OnClick, the delegates match and the action is executed through the link.
        /// </summary>
        protected internal virtual void Click()
        {
            if (FOnClick != null && Action != null && !Classes.DelegatesEqual(FOnClick, Action.get_OnExecute()))
                FOnClick(this);
            else if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && ActionLink != null)
                ActionLink.Execute(this);
            else if (FOnClick != null)
                FOnClick(this);
        }

        protected internal virtual void ConstrainedResize(ref int MinWidth, ref int MinHeight, ref int MaxWidth, ref int MaxHeight)
        {
            if (FOnConstrainedResize != null)
                FOnConstrainedResize(this, ref MinWidth, ref MinHeight, ref MaxWidth, ref MaxHeight);
        }

        /// <summary>
        /// Reads the cursor in screen coordinates and converts it to client coordinates through
        /// ClientOrigin, which needs a parent.
        /// </summary>
        protected internal TPoint CalcCursorPos()
        {
            TPoint result;
            Windows.GetCursorPos(out result);
            result = ScreenToClient(result);
            return result;
        }

        protected internal virtual void DblClick()
        {
            if (FOnDblClick != null)
                FOnDblClick(this);
        }

        /// <summary>
        /// Draws or erases the dock outline on the desktop with PATINVERT, an XOR pattern, so
        /// drawing the same rectangle twice removes it; Erase therefore draws the rectangle drawn
        /// last time.
        /// </summary>
        protected internal virtual void DefaultDockImage(TDragDockObject DragDockObject, bool Erase)
        {
            int W;
            TRect R;
            IntPtr DC;
            IntPtr Brush;
            IntPtr DesktopWindow;
            W = DragDockObject.FrameWidth;
            if (Erase)
                R = DragDockObject.FEraseDockRect;
            else
                R = DragDockObject.FDockRect;
            DesktopWindow = Windows.GetDesktopWindow();
            DC = Windows.GetDCEx(DesktopWindow, IntPtr.Zero, DCX_CACHE | DCX_LOCKWINDOWUPDATE);
            try
            {
                Brush = Windows.SelectObject(DC, DragDockObject.Brush.Handle);
                // The four strips of width W meet without overlapping, since a pixel XORed twice
                // would disappear: top from Left+W to Right, right from Top+W to Bottom, bottom
                // from Left to Right-W, left from Top to Bottom-W.
                Windows.PatBlt(DC, R.Left + W, R.Top, R.Right - R.Left - W, W, PATINVERT);
                Windows.PatBlt(DC, R.Right - W, R.Top + W, W, R.Bottom - R.Top - W, PATINVERT);
                Windows.PatBlt(DC, R.Left, R.Bottom - W, R.Right - R.Left - W, W, PATINVERT);
                Windows.PatBlt(DC, R.Left, R.Top, W, R.Bottom - R.Top - W, PATINVERT);
                // The old brush is put back before the desktop DC is released in the finally
                // block.
                Windows.SelectObject(DC, Brush);
            }
            finally
            {
                Windows.ReleaseDC(DesktopWindow, DC);
            }
        }

        /// <summary>
        /// Registers IsControl and the four explicit bounds as streamed properties; the explicit
        /// bounds are written only outside reading and only when StoreExplicitDimension says they
        /// carry information.
        /// </summary>
        protected internal virtual void DefineProperties(TFiler Filer)
        {
            FilerReader LHolder;
            LHolder.Filer = Filer;
            LHolder.Filer.DefineProperty("IsControl", new TReaderProc(ReadIsControl), new TWriterProc(WriteIsControl), IsControlStored(this, ref LHolder));
            LHolder.Filer.DefineProperty("ExplicitLeft", new TReaderProc(ReadExplicitLeft), new TWriterProc(WriteExplicitLeft), (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0 && StoreExplicitDimension(this, ref LHolder, TControl.ControlDimension.edLeft));
            LHolder.Filer.DefineProperty("ExplicitTop", new TReaderProc(ReadExplicitTop), new TWriterProc(WriteExplicitTop), (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0 && StoreExplicitDimension(this, ref LHolder, TControl.ControlDimension.edTop));
            LHolder.Filer.DefineProperty("ExplicitWidth", new TReaderProc(ReadExplicitWidth), new TWriterProc(WriteExplicitWidth), (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0 && StoreExplicitDimension(this, ref LHolder, TControl.ControlDimension.edWidth));
            LHolder.Filer.DefineProperty("ExplicitHeight", new TReaderProc(ReadExplicitHeight), new TWriterProc(WriteExplicitHeight), (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0 && StoreExplicitDimension(this, ref LHolder, TControl.ControlDimension.edHeight));
        }

        void IPersistentObject.DefineProperties(TFiler Filer)
        {
            DefineProperties(Filer);
        }

        /// <summary>
        /// With no dock target, only the outline's position is updated.
        /// </summary>
        protected internal virtual void DockTrackNoTarget(TDragDockObject Source, int X, int Y)
        {
            PositionDockRect(Source);
        }

        protected internal virtual void DoContextPopup(TPoint MousePos, ref bool Handled)
        {
            if (FOnContextPopup != null)
                FOnContextPopup(this, MousePos, ref Handled);
        }

        protected internal virtual void DoEndDock(Object Target, int X, int Y)
        {
            if (FOnEndDock != null)
                FOnEndDock(this, Target, X, Y);
        }

        /// <summary>
        /// A control without a window first invalidates its old area on the parent. Entering a
        /// different parent sets the bounds fields directly through UpdateBoundsRect; staying with
        /// the same parent sets BoundsRect, which goes through SetBounds. A null or NullDockSite
        /// target also clears Parent.
        /// </summary>
        protected internal virtual void DoDock(TWinControl NewDockSite, ref TRect ARect)
        {
            if (!(this is TWinControl))
                InvalidateControl(Visible, false);
            if (Parent != NewDockSite)
                UpdateBoundsRect(ARect);
            else
                BoundsRect = ARect;
            if ((NewDockSite == null) || (NewDockSite == Controls.NullDockSite))
                Parent = null;
        }

        protected internal virtual void DoStartDock(ref TDragObject DragObject)
        {
            if (FOnStartDock != null)
            {
                // The handler works on a TDragDockObject; if DragObject is not one it receives
                // null, and whatever it assigns is written back.
                TDragDockObject LTempVar = DragObject as TDragDockObject;
                FOnStartDock(this, ref LTempVar);
                DragObject = LTempVar;
            }
        }

        /// <summary>
        /// OnMouseWheel gets the first chance. If unhandled, the delta is added to the accumulator
        /// and each whole WHEEL_DELTA fires one up or down step, keeping the rest with its sign.
        /// Example: -300 from zero gives two down steps and leaves -60; three messages of 40 fire
        /// one up step on the third. The result is that of the last step.
        /// </summary>
        protected internal virtual bool DoMouseWheel(TShiftState Shift, int WheelDelta, TPoint MousePos)
        {
            bool result;
            bool LHandled = false;
            if (FOnMouseWheel != null)
                FOnMouseWheel(this, Shift, WheelDelta, MousePos, ref LHandled);
            if (!LHandled)
            {
                this.FWheelAccumulator += WheelDelta;
                while (Math.Abs(FWheelAccumulator) >= WHEEL_DELTA)
                {
                    bool LDown = FWheelAccumulator < 0;
                    FWheelAccumulator = Math.Abs(FWheelAccumulator) - WHEEL_DELTA;
                    if (LDown)
                    {
                        if (FWheelAccumulator != 0)
                            FWheelAccumulator = -FWheelAccumulator;
                        LHandled = DoMouseWheelDown(Shift, MousePos);
                    }
                    else
                        LHandled = DoMouseWheelUp(Shift, MousePos);
                }
            }
            result = LHandled;
            return result;
        }

        protected internal virtual bool DoMouseWheelDown(TShiftState Shift, TPoint MousePos)
        {
            bool result = false;
            if (FOnMouseWheelDown != null)
                FOnMouseWheelDown(this, Shift, MousePos, ref result);
            return result;
        }

        protected internal virtual bool DoMouseWheelUp(TShiftState Shift, TPoint MousePos)
        {
            bool result = false;
            if (FOnMouseWheelUp != null)
                FOnMouseWheelUp(this, Shift, MousePos, ref result);
            return result;
        }

        protected internal virtual void DragCanceled()
        {
        }

        /// <summary>
        /// Without OnDragOver the control refuses drops; with one, acceptance starts as true and
        /// the handler may refuse.
        /// </summary>
        protected internal virtual void DragOver(Object Source, int X, int Y, TDragState State, ref bool Accept)
        {
            Accept = false;
            if (FOnDragOver != null)
            {
                Accept = true;
                FOnDragOver(this, Source, X, Y, State, ref Accept);
            }
        }

        protected internal virtual void DoEndDrag(Object Target, int X, int Y)
        {
            if (FOnEndDrag != null)
                FOnEndDrag(this, Target, X, Y);
        }

        protected internal virtual void DoStartDrag(ref TDragObject DragObject)
        {
            if (FOnStartDrag != null)
                FOnStartDrag(this, ref DragObject);
        }

        protected internal virtual void DrawDragDockImage(TDragDockObject DragDockObject)
        {
            DefaultDockImage(DragDockObject, false);
        }

        protected internal virtual void EraseDragDockImage(TDragDockObject DragDockObject)
        {
            DefaultDockImage(DragDockObject, true);
        }

        protected internal virtual TBasicAction GetAction()
        {
            TBasicAction result;
            if (ActionLink != null)
                result = ActionLink.Action;
            else
                result = null;
            return result;
        }

        [return: Elrevia.Delphi.TAliasType(typeof(TControlActionLink.ActionLinkKind))]
        protected internal virtual TControlActionLink.ActionLinkKind GetActionLinkClass()
        {
            TControlActionLink.ActionLinkKind result = TControlActionLink.ActionLinkKind.Instance;
            return result;
        }

        /// <summary>
        /// Screen position of the control's top-left: the parent's client origin plus Left and Top.
        /// Without a parent it throws EInvalidOperation with the parent-required message.
        /// </summary>
        protected internal virtual TPoint GetClientOrigin()
        {
            TPoint result;
            if (Parent == null)
                throw EInvalidOperation.CreateFmt(EInvalidOperation.OperationErrorKind.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SParentRequired"), new object[] { Name });
            result = Parent.ClientOrigin;
            result.X = result.X + FLeft;
            result.Y = result.Y + FTop;
            return result;
        }

        /// <summary>
        /// The whole control is client area here; both coordinates start at 0.
        /// </summary>
        protected internal virtual TRect GetClientRect()
        {
            TRect result;
            result.Left = 0;
            result.Top = 0;
            result.Right = Width;
            result.Bottom = Height;
            return result;
        }

        /// <summary>
        /// Borrows the parent's DC, moves its viewport origin to this control's top-left and clips
        /// it to this control's size, so drawing at (0,0) lands on the control. The caller releases
        /// it with the handle returned in WindowHandle, as PaletteChanged does.
        /// </summary>
        [return: THandle]
        protected internal virtual IntPtr GetDeviceContext([THandle] ref IntPtr WindowHandle)
        {
            IntPtr result;
            if (Parent == null)
                throw EInvalidOperation.CreateFmt(EInvalidOperation.OperationErrorKind.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SParentRequired"), new object[] { Name });
            result = Parent.GetDeviceContext(ref WindowHandle);
            Windows.SetViewportOrgEx(result, Left, Top, IntPtr.Zero);
            Windows.IntersectClipRect(result, 0, 0, Width, Height);
            return result;
        }

        /// <summary>
        /// Picks the edge of this control a dock drop at MousePos refers to. A point on or outside
        /// an edge selects that edge; a point inside selects the nearest edge, with ties going to
        /// the first of left, right, top, bottom. Example: 100x50 at (10,30) gives distances 10,
        /// 90, 30, 20, so alLeft.
        /// </summary>
        protected internal virtual TAlign GetDockEdge(TPoint MousePos)
        {
            TAlign result;
            int LDist;
            int W, H;
            result = TAlign.alNone;
            W = Width;
            H = Height;
            if (MousePos.X <= 0)
                result = TAlign.alLeft;
            else if (MousePos.X >= W)
                result = TAlign.alRight;
            else if (MousePos.Y <= 0)
                result = TAlign.alTop;
            else if (MousePos.Y >= H)
                result = TAlign.alBottom;
            else
            {
                LDist = MousePos.Y;
                H -= MousePos.Y;
                int i1 = MousePos.X;
                W -= MousePos.X;
                double[] tempArray1 = new double[4];
                tempArray1[0] = i1;
                tempArray1[1] = W;
                tempArray1[2] = LDist;
                tempArray1[3] = H;
                switch (MinIndex(tempArray1))
                {
                    case 0:
                        {
                            result = TAlign.alLeft;
                            break;
                        }
                    case 1:
                        {
                            result = TAlign.alRight;
                            break;
                        }
                    case 2:
                        {
                            result = TAlign.alTop;
                            break;
                        }
                    case 3:
                        {
                            result = TAlign.alBottom;
                            break;
                        }
                }
            }
            return result;
        }

        protected internal virtual bool GetEnabled()
        {
            bool result = FEnabled;
            return result;
        }

        protected internal virtual bool GetFloating()
        {
            // Floating means hosted by an instance of the floating dock site class, not just being
            // undocked.
            bool result = HostDockSite != null && FloatingDockSiteClass.InstanceType().IsInstanceOfType(HostDockSite);
            return result;
        }

        [return: Elrevia.Delphi.TAliasType(typeof(TWinControl.DockSiteClass))]
        protected internal virtual TWinControl.DockSiteClass GetFloatingDockSiteClass()
        {
            TWinControl.DockSiteClass result = FFloatingDockSiteClass;
            return result;
        }

        /// <summary>
        /// No palette by default, which makes PaletteChanged do nothing.
        /// </summary>
        [return: THandle]
        protected internal virtual IntPtr GetPalette()
        {
            IntPtr result = IntPtr.Zero;
            return result;
        }

        protected internal virtual TPopupMenu GetPopupMenu()
        {
            TPopupMenu result = FPopupMenu;
            return result;
        }

        TPopupMenu IControl.GetPopupMenu()
        {
            return GetPopupMenu();
        }

        protected internal TDragMode GetDragMode()
        {
            TDragMode result = FDragMode;
            return result;
        }

        TDragMode IControl.GetDragMode()
        {
            return GetDragMode();
        }

        protected internal virtual void Loaded()
        {
            // Anchor rules are skipped while loading, so they are computed here for the first
            // time, after the action has filled any default values.
            TComponentHelper.Loaded(this);
            if (Action != null)
                ActionChange(Action, true);
            UpdateAnchorRules();
        }

        void IComponentCore.Loaded()
        {
            Loaded();
        }

        protected internal virtual TMouseActivate MouseActivate(TMouseButton Button, TShiftState Shift, int X, int Y, int HitTest)
        {
            // maDefault unless OnMouseActivate chooses another activation.
            TMouseActivate result = TMouseActivate.maDefault;
            if (FOnMouseActivate != null)
                FOnMouseActivate(this, Button, Shift, X, Y, HitTest, ref result);
            return result;
        }

        protected internal virtual void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            if (FOnMouseDown != null)
                FOnMouseDown(this, Button, Shift, X, Y);
        }

        protected internal virtual void MouseMove(TShiftState Shift, int X, int Y)
        {
            if (FOnMouseMove != null)
                FOnMouseMove(this, Shift, X, Y);
        }

        protected internal virtual void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            if (FOnMouseUp != null)
                FOnMouseUp(this, Button, Shift, X, Y);
        }

        /// <summary>
        /// Drops references to a component being removed: the popup menu, the action, the dock host
        /// or the custom hint. Clearing Action goes through SetAction, which also frees the link.
        /// </summary>
        protected internal virtual void Notification(Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
            if (Operation == TOperation.opRemove)
            {
                if (AComponent == PopupMenu)
                    PopupMenu = null;
                else if (AComponent == Action)
                    Action = null;
                else if (AComponent == FHostDockSite)
                    FHostDockSite = null;
                else if (AComponent == FCustomHint)
                    FCustomHint = null;
            }
        }

        void IComponentCore.Notification(Component AComponent, TOperation Operation)
        {
            Notification(AComponent, Operation);
        }

        /// <summary>
        /// Selects and realizes the control's palette in a DC borrowed from the parent, in the
        /// background when Foreground is false, and repaints if any colors changed. The old palette
        /// is put back and the DC released; the result is true only when a palette existed and the
        /// control is visible.
        /// </summary>
        protected internal virtual bool PaletteChanged(bool Foreground)
        {
            bool result = false;
            IntPtr DC, OldPalette;
            IntPtr Palette = IntPtr.Zero;
            IntPtr LWindowHandle = IntPtr.Zero;
            if (Visible)
            {
                Palette = GetPalette();
                if (Palette != IntPtr.Zero)
                {
                    DC = GetDeviceContext(ref LWindowHandle);
                    OldPalette = Windows.SelectPalette(DC, Palette, (LongBool)(!Foreground ? -1 : 0));
                    if (Windows.RealizePalette(DC) != 0)
                        Invalidate();
                    Windows.SelectPalette(DC, OldPalette, (LongBool)(-1));
                    Windows.ReleaseDC(LWindowHandle, DC);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the component with csReadingState set, taking the reader's parent first so the
        /// properties are read in context.
        /// </summary>
        protected internal virtual void ReadState(TReader Reader)
        {
            FControlState |= TControlState.csReadingState;
            if (Reader.Parent is TWinControl)
                Parent = Reader.Parent as TWinControl;
            TComponentHelper.ReadState(this, Reader);
            FControlState &= ~TControlState.csReadingState;
            // After reading, with a parent, each inherited property is pulled from the parent in
            // turn; the handlers act only where the matching Parent flag is still set.
            if (Parent != null)
            {
                Perform(CM_PARENTCOLORCHANGED, IntPtr.Zero, IntPtr.Zero);
                Perform(CM_PARENTFONTCHANGED, IntPtr.Zero, IntPtr.Zero);
                Perform(CM_PARENTSHOWHINTCHANGED, IntPtr.Zero, IntPtr.Zero);
                Perform(CM_SYSFONTCHANGED, IntPtr.Zero, IntPtr.Zero);
                Perform(CM_PARENTBIDIMODECHANGED, IntPtr.Zero, IntPtr.Zero);
                Perform(CM_PARENTBACKGROUNDCHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        void IComponentCore.ReadState(TReader Reader)
        {
            ReadState(Reader);
        }

        /// <summary>
        /// Alignment is the parent's work, so without a parent this does nothing.
        /// </summary>
        protected internal virtual void RequestAlign()
        {
            if (Parent != null)
                Parent.AlignControl(this);
        }

        protected internal virtual void Resize()
        {
            if (FOnResize != null)
                FOnResize(this);
        }

        /// <summary>
        /// Scales each constraint above 0; a 0 constraint means no limit and stays 0.
        /// </summary>
        protected internal void ScaleConstraints(int M, int D)
        {
            TSizeConstraints LConstraints = Constraints;
            if (LConstraints.MinWidth > (TConstraintSize)0)
                LConstraints.MinWidth = (TConstraintSize)Windows.MulDiv((int)LConstraints.MinWidth, M, D);
            if (LConstraints.MaxWidth > (TConstraintSize)0)
                LConstraints.MaxWidth = (TConstraintSize)Windows.MulDiv((int)LConstraints.MaxWidth, M, D);
            if (LConstraints.MinHeight > (TConstraintSize)0)
                LConstraints.MinHeight = (TConstraintSize)Windows.MulDiv((int)LConstraints.MinHeight, M, D);
            if (LConstraints.MaxHeight > (TConstraintSize)0)
                LConstraints.MaxHeight = (TConstraintSize)Windows.MulDiv((int)LConstraints.MaxHeight, M, D);
        }

        /// <summary>
        /// Scales each margin above 0; margins of 0 stay 0.
        /// </summary>
        protected internal void ScaleMargins(int M, int D)
        {
            TMargins LMargins = Margins;
            if (LMargins.Left > (TMarginSize)0)
                LMargins.Left = (TMarginSize)Windows.MulDiv((int)LMargins.Left, M, D);
            if (LMargins.Top > (TMarginSize)0)
                LMargins.Top = (TMarginSize)Windows.MulDiv((int)LMargins.Top, M, D);
            if (LMargins.Right > (TMarginSize)0)
                LMargins.Right = (TMarginSize)Windows.MulDiv((int)LMargins.Right, M, D);
            if (LMargins.Bottom > (TMarginSize)0)
                LMargins.Bottom = (TMarginSize)Windows.MulDiv((int)LMargins.Bottom, M, D);
        }

        /// <summary>
        /// Walks from this control up through every ancestor, and each form on the way is told to
        /// cancel its pending modes on behalf of Sender.
        /// </summary>
        protected internal void SendCancelMode(TControl Sender)
        {
            TControl LControl;
            LControl = this;
            if (LControl != null)
                do
                {
                    if (LControl is TCustomForm)
                        (LControl as TCustomForm).SendCancelMode(Sender);
                    LControl = LControl.Parent;
                } while (!(LControl == null));
        }

        protected internal void SendDockNotification(uint Msg, [THandle] IntPtr WParam, [THandle] IntPtr LParam)
        {
            TCMDockNotification LMsg;
            TDockNotifyRec DockNotifyRec;
            // Reported only while docked, with no drag in progress, and neither loading nor
            // destroying; the message and its parameters are wrapped in CM_DOCKNOTIFICATION for
            // the host.
            if (FHostDockSite != null && Controls.DragObject == null && (TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csDestroying)) == 0)
            {
                DockNotifyRec.ClientMsg = Msg;
                DockNotifyRec.MsgWParam = WParam;
                DockNotifyRec.MsgLParam = LParam;
                LMsg = new TCMDockNotification();
                LMsg.Client = this;
                LMsg.NotifyRec = DockNotifyRec;
                FHostDockSite.Perform(CM_DOCKNOTIFICATION, LMsg.OriginalMessage.WParam, LMsg.OriginalMessage.LParam);
            }
        }

        /// <summary>
        /// Turning auto-size on resizes at once; turning it off keeps the current size.
        /// </summary>
        protected internal virtual void SetAutoSize(bool Value)
        {
            if (FAutoSize != Value)
            {
                FAutoSize = Value;
                if (Value)
                    AdjustSize();
            }
        }

        protected internal virtual void SetDragMode(TDragMode Value)
        {
            FDragMode = Value;
        }

        void IControl.SetDragMode(TDragMode Value)
        {
            SetDragMode(Value);
        }

        protected internal virtual void SetEnabled(bool Value)
        {
            if (FEnabled != Value)
            {
                FEnabled = Value;
                Perform(CM_ENABLEDCHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// The text follows the name when the control has csSetCaption, is not loading, its text
        /// still equals its old name, and its owner is not a loading control. Example: Name and
        /// Text "Button1", renamed "OkButton", give Text "OkButton"; Text "OK" would stay. The test
        /// runs before the rename because the rename changes Name.
        /// </summary>
        protected internal virtual void SetName([In] [TComponentName] string Value)
        {
            bool LDefaultSetText;
            Component LOwner = TComponentHelper.get_Owner(this);
            LDefaultSetText = (ControlStyle & TControlStyle.csSetCaption) != 0 &&
              (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 &&
              Elrevia.Delphi.Units.System.StrCompare(Name, Text) == 0 &&
              (LOwner == null || !(LOwner is TControl) || (TComponentHelper.get_ComponentState(LOwner as TControl) & TComponentState.csLoading) == 0);
            TComponentHelper.SetName(this, Value);
            if (LDefaultSetText)
                Text = Value;
        }

        void IComponentCore.SetName(string Value)
        {
            SetName(Value);
        }

        void IComponentCore.set_Name(string NewName)
        {
            SetName(NewName);
        }

        /// <summary>
        /// Setting a control as its own parent throws. The old parent gives the control up first;
        /// the new one inserts it and the anchor rules are then recorded against it. A null parent
        /// only removes the control.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        protected internal virtual void SetParent(TWinControl AParent)
        {
            if (FParent != AParent)
            {
                if (AParent == this)
                    throw EInvalidOperation.CreateRes(EInvalidOperation.OperationErrorKind.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SControlParentSetToSelf"));
                if (FParent != null)
                    FParent.RemoveControl(this);
                if (AParent != null)
                {
                    AParent.InsertControl(this);
                    UpdateAnchorRules();
                }
            }
        }

        /// <summary>
        /// Same pattern as SetParentColor, using CM_PARENTBIDIMODECHANGED.
        /// </summary>
        protected internal virtual void SetParentBiDiMode(bool Value)
        {
            if (FParentBiDiMode != Value)
            {
                FParentBiDiMode = Value;
                if (FParent != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
                    Perform(CM_PARENTBIDIMODECHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// An explicit mode ends following the parent; CM_BIDIMODECHANGED repaints on Middle East
        /// locales.
        /// </summary>
        protected internal virtual void SetBiDiMode(TBiDiMode Value)
        {
            if (FBiDiMode != Value)
            {
                FBiDiMode = Value;
                FParentBiDiMode = false;
                Perform(CM_BIDIMODECHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// The front is the last index in the parent's control list and the back is index 0.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        protected internal virtual void SetZOrder(bool TopMost)
        {
            if (FParent != null)
            {
                if (TopMost)
                    SetZOrderPosition(FParent.FControls.Count - 1);
                else
                    SetZOrderPosition(0);
            }
        }

        /// <summary>
        /// When inheriting and the effective hint then differs from the stored one, inheritance is
        /// switched off. Example: setting null while the parent has a hint makes CustomHint return
        /// the parent's, which differs from null, so ParentCustomHint becomes false; setting a
        /// non-null hint keeps the flag.
        /// </summary>
        protected internal void SetCustomHint(TCustomHint Value)
        {
            FCustomHint = Value;
            if (Value != null)
                Value.FreeNotification(this);
            if (ParentCustomHint && FCustomHint != CustomHint)
                FParentCustomHint = false;
        }

        /// <summary>
        /// Skipped while aligning, so alignment moves never overwrite the size the user set, and
        /// while reading, where the Set* methods take the explicit values themselves.
        /// </summary>
        protected internal void UpdateExplicitBounds()
        {
            if ((ControlState & TControlState.csAligning) == 0 &&
              (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
            {
                FExplicitLeft = FLeft;
                FExplicitTop = FTop;
                FExplicitWidth = FWidth;
                FExplicitHeight = FHeight;
            }
        }

        /// <summary>
        /// Writes the bounds directly, without size checks, invalidation, realignment or Resize,
        /// then refreshes the anchor data and explicit bounds.
        /// </summary>
        protected internal void UpdateBoundsRect([In] TRect R)
        {
            FLeft = R.Left;
            FTop = R.Top;
            FWidth = R.Right - R.Left;
            FHeight = R.Bottom - R.Top;
            UpdateAnchorRules();
            UpdateExplicitBounds();
        }

        /// <summary>
        /// Hook run before Visible changes; empty here.
        /// </summary>
        protected internal virtual void VisibleChanging()
        {
        }

        /// <summary>
        /// The parent receives WParam 1 and this control's index, which tells it the mouse entered
        /// one of its children rather than the parent itself.
        /// </summary>
        protected internal virtual void DoMouseEnter()
        {
            FParent.Perform(CM_MOUSEENTER, (IntPtr)1, (IntPtr)FParent.FControls.IndexOf(this));
        }

        protected internal virtual void DoMouseLeave()
        {
            FParent.Perform(CM_MOUSELEAVE, (IntPtr)1, (IntPtr)FParent.FControls.IndexOf(this));
        }

        /// <summary>
        /// A floating control that already has a parent moves that host so the control lands on the
        /// dock rectangle. Otherwise a new floating site is created at the dock rectangle and made
        /// the drag target, with its handle as the drag handle.
        /// </summary>
        protected internal virtual void FloatControl(TDragDockObject DockSource)
        {
            TWinControl LNewControl;
            DockSourceHolder LHolder;
            LHolder.DockSource = DockSource;
            if (Floating && Parent != null)
            {
                MoveFloatingParent(ref LHolder, this);
            }
            else
            {
                LNewControl = CreateFloatingDockSite(LHolder.DockSource.DockRect);
                if (LNewControl != null)
                {
                    LHolder.DockSource.DragTarget = LNewControl;
                    LHolder.DockSource.DragHandle = LNewControl.Handle;
                }
            }
        }

        /// <summary>
        /// Same as the IntPtr overload, for a handle wrapper.
        /// </summary>
        [return: THandle]
        protected internal virtual IntPtr GetDeviceContext(ref THwndWrapper WindowHandle)
        {
            IntPtr result;
            if (Parent == null)
                throw EInvalidOperation.CreateFmt(EInvalidOperation.OperationErrorKind.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SParentRequired"), new object[] { Name });
            result = Parent.GetDeviceContext(ref WindowHandle);
            Windows.SetViewportOrgEx(result, Left, Top, IntPtr.Zero);
            Windows.IntersectClipRect(result, 0, 0, Width, Height);
            return result;
        }
        #endregion
        #region properties
        protected internal TControlActionLink ActionLink
        {
            get { return FActionLink; }
            set { FActionLink = value; }
        }

        protected internal bool AutoSize
        {
            get { return FAutoSize; }
            set { SetAutoSize(value); }
        }

        protected internal bool DesktopFont
        {
            get { return FDesktopFont; }
            set { SetDesktopFont(value); }
        }

        protected internal TDragKind DragKind
        {
            get { return FDragKind; }
            set { FDragKind = value; }
        }

        protected internal TCursor DragCursor
        {
            get { return FDragCursor; }
            set { FDragCursor = value; }
        }

        /// <summary>
        /// Read and written through GetDragMode and SetDragMode, which descendants may override.
        /// </summary>
        protected internal TDragMode DragMode
        {
            get { return GetDragMode(); }
            set { SetDragMode(value); }
        }

        /// <summary>
        /// Plain flag streamed through DefineProperties.
        /// </summary>
        protected internal bool IsControl
        {
            get { return FIsControl; }
            set { FIsControl = value; }
        }

        protected internal bool MouseCapture
        {
            get { return GetMouseCapture(); }
            set { SetMouseCapture(value); }
        }

        protected internal bool ParentBiDiMode
        {
            get { return FParentBiDiMode; }
            set { SetParentBiDiMode(value); }
        }

        protected internal bool ParentColor
        {
            get { return FParentColor; }
            set { SetParentColor(value); }
        }

        protected internal bool ParentFont
        {
            get { return FParentFont; }
            set { SetParentFont(value); }
        }

        protected internal bool ParentShowHint
        {
            get { return FParentShowHint; }
            set { SetParentShowHint(value); }
        }

        protected internal TPopupMenu PopupMenu
        {
            get { return FPopupMenu; }
            set { SetPopupMenu(value); }
        }

        protected internal TScalingFlags ScalingFlags
        {
            get { return FScalingFlags; }
            set { FScalingFlags = value; }
        }

        /// <summary>
        /// Reading and writing go through GetText and SetText, so CM_TEXTCHANGED is performed on a
        /// real change.
        /// </summary>
        [TCaption]
        protected internal string Text
        {
            [return: TCaption]
            get { return GetText(); }
            [param: In]
            [param: TCaption]
            set { SetText(value); }
        }

        protected internal int WheelAccumulator
        {
            get { return FWheelAccumulator; }
            set { FWheelAccumulator = value; }
        }

        /// <summary>
        /// Raw access to FText, without CM_TEXTCHANGED or the comparison in SetText.
        /// </summary>
        protected internal string WindowText
        {
            get { return FText; }
            set { FText = value; }
        }

        [Browsable(false)]
        public TBasicAction Action
        {
            get { return GetAction(); }
            set { SetAction(value); }
        }

        [Browsable(false)]
        public TAlign Align
        {
            get { return FAlign; }
            set { SetAlign(value); }
        }

        public TAnchors Anchors
        {
            get { return FAnchors; }
            set { SetAnchors(value); }
        }

        /// <summary>
        /// Called by streaming to decide whether Anchors is written; the other stored_ methods do
        /// the same for their property.
        /// </summary>
        public bool stored_Anchors()
        {
            bool result = IsAnchorsStored();
            return result;
        }

        public TBiDiMode BiDiMode
        {
            get { return FBiDiMode; }
            set { SetBiDiMode(value); }
        }

        public bool stored_BiDiMode()
        {
            bool result = IsBiDiModeStored();
            return result;
        }

        [Browsable(false)]
        public TRect BoundsRect
        {
            get { return GetBoundsRect(); }
            [param: In]
            set { SetBoundsRect(value); }
        }

        public int ClientHeight
        {
            get { return GetClientHeight(); }
            set { SetClientHeight(value); }
        }

        // For the moment we don't want to serialize these properties.
        // if they are left there they /are/ serialized!
        public bool stored_ClientHeight()
        {
            bool result = false;
            return result;
        }

        [Browsable(false)]
        public TPoint ClientOrigin
        {
            get { return GetClientOrigin(); }
        }

        [Browsable(false)]
        public TRect ClientRect
        {
            get { return GetClientRect(); }
        }

        public int ClientWidth
        {
            get { return GetClientWidth(); }
            set { SetClientWidth(value); }
        }

        public bool stored_ClientWidth()
        {
            bool result = false;
            return result;
        }

        [Browsable(false)]
        public TSizeConstraints Constraints
        {
            get { return FConstraints; }
            [param: In]
            set { SetConstraints(value); }
        }

        /// <summary>
        /// Raw flags; writing here bypasses every setter logic.
        /// </summary>
        [Browsable(false)]
        public TControlState ControlState
        {
            get { return FControlState; }
            set { FControlState = value; }
        }

        [Browsable(false)]
        public TControlStyle ControlStyle
        {
            get { return FControlStyle; }
            set { FControlStyle = value; }
        }

        [Browsable(false)]
        public TDockOrientation DockOrientation
        {
            get { return FDockOrientation; }
            set { FDockOrientation = value; }
        }

        /// <summary>
        /// Read-only here; the explicit bounds change only through UpdateExplicitBounds, the Set*
        /// methods during reading and the stream reader callbacks.
        /// </summary>
        [Browsable(false)]
        public int ExplicitLeft
        {
            get { return FExplicitLeft; }
        }

        [Browsable(false)]
        public int ExplicitTop
        {
            get { return FExplicitTop; }
        }

        [Browsable(false)]
        public int ExplicitWidth
        {
            get { return FExplicitWidth; }
        }

        [Browsable(false)]
        public int ExplicitHeight
        {
            get { return FExplicitHeight; }
        }

        [Browsable(false)]
        public bool Floating
        {
            get { return GetFloating(); }
        }

        [Elrevia.Delphi.TAliasType(typeof(TWinControl.DockSiteClass))]
        [Browsable(false)]
        public TWinControl.DockSiteClass FloatingDockSiteClass
        {
            [return: Elrevia.Delphi.TAliasType(typeof(TWinControl.DockSiteClass))]
            get { return GetFloatingDockSiteClass(); }
            [param: Elrevia.Delphi.TAliasType(typeof(TWinControl.DockSiteClass))]
            set { FFloatingDockSiteClass = value; }
        }

        [Browsable(false)]
        public TWinControl HostDockSite
        {
            get { return FHostDockSite; }
            set { SetHostDockSite(value); }
        }

        [Browsable(false)]
        public int LRDockWidth
        {
            get { return GetLRDockWidth(); }
            set { FLRDockWidth = value; }
        }

        public bool ShowHint
        {
            get { return FShowHint; }
            set { SetShowHint(value); }
        }

        public bool stored_ShowHint()
        {
            bool result = IsShowHintStored();
            return result;
        }

        [Browsable(false)]
        public int TBDockHeight
        {
            get { return GetTBDockHeight(); }
            set { FTBDockHeight = value; }
        }

        [Browsable(false)]
        public int UndockHeight
        {
            get { return GetUndockHeight(); }
            set { FUndockHeight = value; }
        }

        [Browsable(false)]
        public int UndockWidth
        {
            get { return GetUndockWidth(); }
            set { FUndockWidth = value; }
        }

        public bool Visible
        {
            get { return FVisible; }
            set { SetVisible(value); }
        }

        public bool stored_Visible()
        {
            bool result = IsVisibleStored();
            return result;
        }

        /// <summary>
        /// Access to the message method is synchronized on this object.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TWndMethod get_WindowProc()
        {
            TWndMethod result = FWindowProc;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_WindowProc(TWndMethod Value)
        {
            FWindowProc = Value;
        }

        public TColor Color
        {
            get { return FColor; }
            set { SetColor(value); }
        }

        public bool stored_Color()
        {
            bool result = IsColorStored();
            return result;
        }

        public TFont Font
        {
            get { return GetFont(); }
            set { SetFont(value); }
        }

        public bool stored_Font()
        {
            bool result = IsFontStored();
            return result;
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool AlignWithMargins
        {
            get { return GetAlignWithMargins(); }
            set { SetAlignWithMargins(value); }
        }

        [Browsable(true)]
        public int Left
        {
            get { return FLeft; }
            set { SetLeft(value); }
        }

        [Browsable(true)]
        public int Top
        {
            get { return FTop; }
            set { SetTop(value); }
        }

        [Browsable(true)]
        public int Width
        {
            get { return FWidth; }
            set { SetWidth(value); }
        }

        [Browsable(true)]
        public int Height
        {
            get { return FHeight; }
            set { SetHeight(value); }
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public TCursor Cursor
        {
            get { return FCursor; }
            set { SetCursor(value); }
        }

        public string Hint
        {
            get { return FHint; }
            set { FHint = value; }
        }

        public bool stored_Hint()
        {
            bool result = IsHintStored();
            return result;
        }

        [Browsable(true)]
        [DefaultValue((short)1)]
        public THelpType HelpType
        {
            get { return FHelpType; }
            set { FHelpType = value; }
        }

        public string HelpKeyword
        {
            get { return FHelpKeyword; }
            [param: In]
            set { SetHelpKeyword(value); }
        }

        public bool stored_HelpKeyword()
        {
            bool result = IsHelpContextStored();
            return result;
        }

        public THelpContext HelpContext
        {
            get { return FHelpContext; }
            [param: In]
            set { SetHelpContext(value); }
        }

        public bool stored_HelpContext()
        {
            bool result = IsHelpContextStored();
            return result;
        }

        [Browsable(true)]
        public TMargins Margins
        {
            get { return FMargins; }
            [param: In]
            set { SetMargins(value); }
        }

        [Browsable(true)]
        public TCustomHint CustomHint
        {
            get { return GetCustomHint(); }
            set { SetCustomHint(value); }
        }

        [DefaultValue((short)(-1))]
        [Browsable(true)]
        public bool ParentCustomHint
        {
            get { return FParentCustomHint; }
            set { SetParentCustomHint(value); }
        }

        /// <summary>
        /// Adding replaces the message method; removing clears it only when the same delegate is
        /// passed, after which Perform has no method to call.
        /// </summary>
        [Browsable(false)]
        public event TWndMethod WindowProc
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_WindowProc(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_WindowProc() == value) set_WindowProc(null); }
        }
        #region Actions
        /// <summary>
        /// Caption is the same text as Text, under the name actions use.
        /// </summary>
        protected internal string Caption
        {
            [return: TCaption]
            get { return GetText(); }
            [param: In]
            [param: TCaption]
            set { SetText(value); }
        }

        protected internal bool stored_Caption()
        {
            bool result = IsCaptionStored();
            return result;
        }
        #endregion

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TCanResizeEvent get_OnCanResize()
        {
            TCanResizeEvent result = FOnCanResize;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnCanResize(TCanResizeEvent Value)
        {
            FOnCanResize = Value;
        }

        /// <summary>
        /// Like every event below, adding replaces the stored handler and removing clears it only
        /// when the same delegate is passed.
        /// </summary>
        [Browsable(false)]
        protected internal event TCanResizeEvent OnCanResize
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnCanResize(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnCanResize() == value) set_OnCanResize(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnClick()
        {
            TNotifyEvent result = FOnClick;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnClick(TNotifyEvent Value)
        {
            FOnClick = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal bool stored_OnClick()
        {
            bool result = IsOnClickStored();
            return result;
        }

        [Browsable(false)]
        protected internal event TNotifyEvent OnClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnClick(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnClick() == value) set_OnClick(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TConstrainedResizeEvent get_OnConstrainedResize()
        {
            TConstrainedResizeEvent result = FOnConstrainedResize;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnConstrainedResize(TConstrainedResizeEvent Value)
        {
            FOnConstrainedResize = Value;
        }

        [Browsable(false)]
        protected internal event TConstrainedResizeEvent OnConstrainedResize
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnConstrainedResize(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnConstrainedResize() == value) set_OnConstrainedResize(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TContextPopupEvent get_OnContextPopup()
        {
            TContextPopupEvent result = FOnContextPopup;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnContextPopup(TContextPopupEvent Value)
        {
            FOnContextPopup = Value;
        }

        [Browsable(false)]
        protected internal event TContextPopupEvent OnContextPopup
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnContextPopup(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnContextPopup() == value) set_OnContextPopup(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnDblClick()
        {
            TNotifyEvent result = FOnDblClick;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnDblClick(TNotifyEvent Value)
        {
            FOnDblClick = Value;
        }

        [Browsable(false)]
        protected internal event TNotifyEvent OnDblClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnDblClick(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnDblClick() == value) set_OnDblClick(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TDragDropEvent get_OnDragDrop()
        {
            TDragDropEvent result = FOnDragDrop;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnDragDrop(TDragDropEvent Value)
        {
            FOnDragDrop = Value;
        }

        [Browsable(false)]
        protected internal event TDragDropEvent OnDragDrop
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnDragDrop(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnDragDrop() == value) set_OnDragDrop(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TDragOverEvent get_OnDragOver()
        {
            TDragOverEvent result = FOnDragOver;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnDragOver(TDragOverEvent Value)
        {
            FOnDragOver = Value;
        }

        [Browsable(false)]
        protected internal event TDragOverEvent OnDragOver
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnDragOver(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnDragOver() == value) set_OnDragOver(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TEndDragEvent get_OnEndDock()
        {
            TEndDragEvent result = FOnEndDock;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnEndDock(TEndDragEvent Value)
        {
            FOnEndDock = Value;
        }

        [Browsable(false)]
        protected internal event TEndDragEvent OnEndDock
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnEndDock(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnEndDock() == value) set_OnEndDock(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TEndDragEvent get_OnEndDrag()
        {
            TEndDragEvent result = FOnEndDrag;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnEndDrag(TEndDragEvent Value)
        {
            FOnEndDrag = Value;
        }

        [Browsable(false)]
        protected internal event TEndDragEvent OnEndDrag
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnEndDrag(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnEndDrag() == value) set_OnEndDrag(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseActivateEvent get_OnMouseActivate()
        {
            TMouseActivateEvent result = FOnMouseActivate;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseActivate(TMouseActivateEvent Value)
        {
            FOnMouseActivate = Value;
        }

        [Browsable(false)]
        protected internal event TMouseActivateEvent OnMouseActivate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseActivate(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnMouseActivate() == value) set_OnMouseActivate(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseEvent get_OnMouseDown()
        {
            TMouseEvent result = FOnMouseDown;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseDown(TMouseEvent Value)
        {
            FOnMouseDown = Value;
        }

        [Browsable(false)]
        protected internal event TMouseEvent OnMouseDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseDown(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnMouseDown() == value) set_OnMouseDown(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnMouseEnter()
        {
            TNotifyEvent result = FOnMouseEnter;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseEnter(TNotifyEvent Value)
        {
            FOnMouseEnter = Value;
        }

        [Browsable(false)]
        protected internal event TNotifyEvent OnMouseEnter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseEnter(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnMouseEnter() == value) set_OnMouseEnter(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnMouseLeave()
        {
            TNotifyEvent result = FOnMouseLeave;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseLeave(TNotifyEvent Value)
        {
            FOnMouseLeave = Value;
        }

        [Browsable(false)]
        protected internal event TNotifyEvent OnMouseLeave
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseLeave(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnMouseLeave() == value) set_OnMouseLeave(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseMoveEvent get_OnMouseMove()
        {
            TMouseMoveEvent result = FOnMouseMove;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseMove(TMouseMoveEvent Value)
        {
            FOnMouseMove = Value;
        }

        [Browsable(false)]
        protected internal event TMouseMoveEvent OnMouseMove
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseMove(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnMouseMove() == value) set_OnMouseMove(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseEvent get_OnMouseUp()
        {
            TMouseEvent result = FOnMouseUp;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseUp(TMouseEvent Value)
        {
            FOnMouseUp = Value;
        }

        [Browsable(false)]
        protected internal event TMouseEvent OnMouseUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseUp(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnMouseUp() == value) set_OnMouseUp(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseWheelEvent get_OnMouseWheel()
        {
            TMouseWheelEvent result = FOnMouseWheel;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseWheel(TMouseWheelEvent Value)
        {
            FOnMouseWheel = Value;
        }

        [Browsable(false)]
        protected internal event TMouseWheelEvent OnMouseWheel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseWheel(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnMouseWheel() == value) set_OnMouseWheel(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseWheelUpDownEvent get_OnMouseWheelDown()
        {
            TMouseWheelUpDownEvent result = FOnMouseWheelDown;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseWheelDown(TMouseWheelUpDownEvent Value)
        {
            FOnMouseWheelDown = Value;
        }

        [Browsable(false)]
        protected internal event TMouseWheelUpDownEvent OnMouseWheelDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseWheelDown(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnMouseWheelDown() == value) set_OnMouseWheelDown(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseWheelUpDownEvent get_OnMouseWheelUp()
        {
            TMouseWheelUpDownEvent result = FOnMouseWheelUp;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseWheelUp(TMouseWheelUpDownEvent Value)
        {
            FOnMouseWheelUp = Value;
        }

        [Browsable(false)]
        protected internal event TMouseWheelUpDownEvent OnMouseWheelUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseWheelUp(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnMouseWheelUp() == value) set_OnMouseWheelUp(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnResize()
        {
            TNotifyEvent result = FOnResize;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnResize(TNotifyEvent Value)
        {
            FOnResize = Value;
        }

        [Browsable(false)]
        protected internal event TNotifyEvent OnResize
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnResize(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnResize() == value) set_OnResize(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TStartDockEvent get_OnStartDock()
        {
            TStartDockEvent result = FOnStartDock;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnStartDock(TStartDockEvent Value)
        {
            FOnStartDock = Value;
        }

        [Browsable(false)]
        protected internal event TStartDockEvent OnStartDock
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnStartDock(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnStartDock() == value) set_OnStartDock(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TStartDragEvent get_OnStartDrag()
        {
            TStartDragEvent result = FOnStartDrag;
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnStartDrag(TStartDragEvent Value)
        {
            FOnStartDrag = Value;
        }

        [Browsable(false)]
        protected internal event TStartDragEvent OnStartDrag
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnStartDrag(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (get_OnStartDrag() == value) set_OnStartDrag(null); }
        }

        /// <summary>
        /// WindowProc is set first so Perform works during the rest of construction. The owned
        /// font, constraints and margins get their OnChange handlers, and the control starts
        /// visible and enabled, following its parent's font, color, hint display, bidi mode and
        /// custom hint, anchored left and top.
        /// </summary>
        public TControl(Component AOwner) : base()
        {
            TComponentHelper.Create(this, AOwner);
            FWindowProc = new TWndMethod(WndProc);
            FControlStyle = TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks;
            FFont = new TFont();
            FFont.set_OnChange(new TNotifyEvent(FontChanged));
            FAnchors = TAnchors.akLeft | TAnchors.akTop;
            FConstraints = new TSizeConstraints(this);
            FConstraints.set_OnChange(new TNotifyEvent(DoConstraintsChange));
            FMargins = new TMargins(this);
            FMargins.set_OnChange(new TNotifyEvent(DoMarginChange));
            FColor = (TColor)(-16777211);
            FVisible = true;
            FEnabled = true;
            FParentFont = true;
            FParentColor = true;
            FParentShowHint = true;
            FParentBiDiMode = true;
            FIsControl = false;
            FDragCursor = (TCursor)(-12);
            FFloatingDockSiteClass = TCustomDockForm.DockFormClass.Instance;
            FHelpType = THelpType.htContext;
            FCustomHint = null;
            FParentCustomHint = true;
        }

        /// <summary>
        /// Tells Application first. A control docked in a host that is not itself being destroyed
        /// stops the host's free notification, is undocked by the host, loses its parent and is
        /// docked to NullDockSite; otherwise it only loses its parent. Then the action link,
        /// constraints, font and margins are freed and the base component disposed.
        /// </summary>
        public virtual void Dispose()
        {
            if (!(Disposed_))
            {
                Forms.Application.ControlDestroyed(this);
                if (FHostDockSite != null && (TComponentHelper.get_ComponentState(FHostDockSite) & TComponentState.csDestroying) == 0)
                {
                    FHostDockSite.RemoveFreeNotification(this);
                    FHostDockSite.UndockClient(null, this);
                    SetParent(null);
                    Dock(Controls.NullDockSite, BoundsRect);
                    FHostDockSite = null;
                }
                else
                    SetParent(null);
                FActionLink?.Free();
                FActionLink = null;
                FConstraints.Free();
                FFont.Free();
                FMargins.Free();
                FCustomHint = null;
                base.Dispose();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Starts a drag, or a pending one when Immediate is false. Panning stops first, and a form
        /// can only be dragged for docking, otherwise this throws. Dock sizes are saved before the
        /// drag changes anything.
        /// </summary>
        public void BeginDrag(bool Immediate, [DefaultParameterValue(-1)] int Threshold)
        {
            if (Controls.Mouse.IsPanning)
                Controls.Mouse.PanningWindow = null;
            if (this is TCustomForm && (FDragKind != TDragKind.dkDock))
                throw EInvalidOperation.CreateRes(EInvalidOperation.OperationErrorKind.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SCannotDragForm"));
            CalcDockSizes();
            // A drag starts only when none is in progress or Controls.FlagControl is the marker
            // left by EndDrag.
            if (Controls.DragControl == null || Controls.DragControl == Controls.FlagControl)
            {
                Controls.DragControl = null;
                // A held left button is released with a synthetic button-up at the cursor, so
                // capture and click state end before dragging.
                if ((ControlState & TControlState.csLButtonDown) != 0)
                {
                    TPoint LCursorPos;
                    Windows.GetCursorPos(out LCursorPos);
                    Perform(WM_LBUTTONUP, IntPtr.Zero, WinUtils.PointToLParam(ScreenToClient(LCursorPos)));
                }
                // A negative threshold means the mouse's default drag threshold.
                if (Threshold < 0)
                    Threshold = Controls.Mouse.DragThreshold;
                // If the synthetic button-up led to EndDrag, DragControl is now FlagControl and
                // the drag is not started.
                if (Controls.DragControl != Controls.FlagControl)
                    Controls.DragInitControl(this, Immediate, Threshold);
            }
        }

        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.SafeTopLevelWindows)]
        public void BringToFront()
        {
            SetZOrder(true);
        }

        /// <summary>
        /// Adds the client origin to the point, so it needs a parent.
        /// </summary>
        public TPoint ClientToScreen([In] TPoint Point)
        {
            TPoint result;
            TPoint LIrradTemp;
            LIrradTemp = ClientOrigin;
            result.X = Point.X + LIrradTemp.X;
            result.Y = Point.Y + LIrradTemp.Y;
            return result;
        }

        /// <summary>
        /// Converts a point from this control's coordinates to those of AParent, which defaults to
        /// Parent, adding the offsets of every ancestor on the way; an ancestor without a parent
        /// adds nothing. Example: point (1,1) in a control at (5,5) on a panel at (10,20) on the
        /// form gives (16,26). It throws when AParent is missing or not an ancestor.
        /// </summary>
        public TPoint ClientToParent([In] TPoint Point, [DefaultParameterValue(null)] TWinControl AParent)
        {
            if (AParent == null)
                AParent = Parent;
            if (AParent == null)
                throw EInvalidOperation.CreateFmt(EInvalidOperation.OperationErrorKind.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SParentRequired"), new object[] { Name });
            TPoint result = Point;
            result.X = result.X + Left;
            result.Y = result.Y + Top;
            TWinControl LControl = Parent;
            while (!(LControl == null) && ((LControl != AParent)))
            {
                if (LControl.Parent != null)
                {
                    result.X = result.X + LControl.Left;
                    result.Y = result.Y + LControl.Top;
                }
                LControl = LControl.Parent;
            }
            if (LControl == null)
                throw EInvalidOperation.CreateFmt(EInvalidOperation.OperationErrorKind.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SParentGivenNotAParent"), new object[] { Name });
            return result;
        }

        /// <summary>
        /// True only while Controls records this control as the one being dragged.
        /// </summary>
        public bool Dragging()
        {
            bool result = Controls.DragControl == this;
            return result;
        }

        public virtual void DragDrop(Object Source, int X, int Y)
        {
            if (FOnDragDrop != null)
                FOnDragDrop(this, Source, X, Y);
        }

        /// <summary>
        /// Mirrors horizontal alignment for right-to-left alignment: right becomes left and left
        /// becomes right, while centred text keeps its flags. Example: flags 0 in a right-to-left
        /// control give DT_RIGHT plus DT_RTLREADING.
        /// </summary>
        public int DrawTextBiDiModeFlags(int Flags)
        {
            int result = Flags;
            if (UseRightToLeftAlignment())
            {
                if ((result & DT_RIGHT) == DT_RIGHT)
                    result = result & ~DT_RIGHT;
                else
                    if ((result & DT_CENTER) != DT_CENTER)
                    result = result | DT_RIGHT;
            }
            result = result | DrawTextBiDiModeFlagsReadingOnly();
            return result;
        }

        public int DrawTextBiDiModeFlagsReadingOnly()
        {
            int result;
            if (UseRightToLeftReading())
                result = DT_RTLREADING;
            else
                result = 0;
            return result;
        }

        public bool Enabled
        {
            get { return GetEnabled(); }
            set { SetEnabled(value); }
        }

        public bool stored_Enabled()
        {
            bool result = IsEnabledStored();
            return result;
        }

        /// <summary>
        /// Ends this control's drag, dropping or not as Drop says. With no drag at all it sets the
        /// FlagControl marker, so a BeginDrag still in progress does not start one.
        /// </summary>
        public void EndDrag(bool Drop)
        {
            if (Dragging())
                Controls.DragDone(Drop);
            else
                if (Controls.DragControl == null)
                Controls.DragControl = Controls.FlagControl;
        }

        /// <summary>
        /// Left-justified by default; descendants report their own alignment.
        /// </summary>
        public virtual TAlignment GetControlsAlignment()
        {
            TAlignment result = TAlignment.taLeftJustify;
            return result;
        }

        [UIPermission(SecurityAction.InheritanceDemand, Window = UIPermissionWindow.AllWindows)]
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        public virtual Component GetParentComponent()
        {
            Component result = Parent;
            return result;
        }

        public virtual bool HasParent()
        {
            bool result = FParent != null;
            return result;
        }

        public void Hide()
        {
            Visible = false;
        }

        /// <summary>
        /// Lets the action link refresh the action's state.
        /// </summary>
        public virtual void InitiateAction()
        {
            if (ActionLink != null)
                ActionLink.Update();
        }

        /// <summary>
        /// Repaints through the parent, erasing unless the control is opaque.
        /// </summary>
        public virtual void Invalidate()
        {
            InvalidateControl(Visible, (ControlStyle & TControlStyle.csOpaque) != 0);
        }

        /// <summary>
        /// A capture control without a parent (a separate top-level control), other than this one
        /// or its form, gets the wheel first. If it does not handle it, the parent form gets it;
        /// when this control is the form, or there is no form, it is performed as CM_MOUSEWHEEL on
        /// this control.
        /// </summary>
        public virtual void MouseWheelHandler(ref TMessage Message)
        {
            TControl LControl;
            TCustomForm LParentForm = Forms.GetParentForm(this, true);
            LControl = Controls.GetCaptureControl();
            if (LControl != null && LControl != LParentForm && LControl != this && LControl.Parent == null)
                LControl.WndProc(ref Message);
            if (Message.Result == IntPtr.Zero)
            {
                if (LParentForm != null && LParentForm != this)
                    LParentForm.MouseWheelHandler(ref Message);
                else
                    Message.Result = Perform(CM_MOUSEWHEEL, Message.WParam, Message.LParam);
            }
        }

        /// <summary>
        /// Right-to-left applies only on a Middle East locale, and there for every mode except
        /// left-to-right.
        /// </summary>
        public bool IsRightToLeft()
        {
            bool result = SysUtils.SysLocale.MiddleEast && BiDiMode != TBiDiMode.bdLeftToRight;
            return result;
        }

        /// <summary>
        /// Docks the control into NewDockSite without a mouse drag. A null or NullDockSite target
        /// floats the control instead, with the undock size at its current screen position, or at
        /// the position the host's dock manager reports. The result is false when the current host
        /// refuses to let the control go.
        /// </summary>
        public bool ManualDock(TWinControl NewDockSite, [DefaultParameterValue(null)] TControl DropControl, [DefaultParameterValue(TAlign.alNone)] TAlign ControlSide)
        {
            TDragDockObject LDockDrag;
            bool Undock;
            TRect LDragRect = default(TRect);
            if ((NewDockSite == null) || (NewDockSite == Controls.NullDockSite))
            {
                if (HostDockSite != null && HostDockSite.UseDockManager && HostDockSite.DockManager != null)
                {
                    HostDockSite.DockManager.GetControlBounds(this, out LDragRect);
                    Windows.MapWindowPoints(HostDockSite.Handle, IntPtr.Zero, ref LDragRect, 2);
                }
                else
                {
                    LDragRect.Left = Left;
                    LDragRect.Top = Top;
                    if (Parent != null)
                        LDragRect.TopLeft = Parent.ClientToScreen(LDragRect.TopLeft);
                }
                LDragRect = Types.Bounds(LDragRect.Left, LDragRect.Top, UndockWidth, UndockHeight);
                return this.ManualFloat(LDragRect);
            }
            CalcDockSizes();
            Undock = HostDockSite == null || HostDockSite.DoUnDock(NewDockSite, this);
            if (Undock)
            {
                LDockDrag = new TDragDockObject(this);
                try
                {
                    IntPtr LDragHandle;
                    if (HostDockSite != null)
                        LDragHandle = HostDockSite.Handle;
                    else
                        LDragHandle = IntPtr.Zero;
                    // The drag rectangle is the current bounds in screen coordinates; the drop
                    // point is its top-left in the new site's client coordinates.
                    LDragRect = BoundsRect;
                    if (LDragHandle != IntPtr.Zero)
                        Windows.MapWindowPoints(LDragHandle, IntPtr.Zero, ref LDragRect, 2);
                    LDockDrag.FDragTarget = NewDockSite;
                    LDockDrag.FDropAlign = ControlSide;
                    LDockDrag.FDropOnControl = DropControl;
                    LDockDrag.DockRect = LDragRect;
                    TPoint LPoint = LDragRect.TopLeft;
                    Windows.MapWindowPoints(IntPtr.Zero, NewDockSite.Handle, ref LPoint, 1);
                    LDragRect.TopLeft = LPoint;
                    NewDockSite.DockDrop(LDockDrag, LDragRect.Left, LDragRect.Top);
                }
                finally
                {
                    LDockDrag.Free();
                }
            }
            return Undock;
        }

        /// <summary>
        /// The current host may refuse to let go, and the result is false then. A new floating site
        /// is filled by docking at its whole client area; without one, Dock with null clears Parent
        /// and uses ScreenPos as the bounds.
        /// </summary>
        public bool ManualFloat(TRect ScreenPos)
        {
            bool Undock = HostDockSite == null || HostDockSite.DoUnDock(null, this);
            if (Undock)
            {
                TWinControl LNewControl = CreateFloatingDockSite(ScreenPos);
                if (LNewControl != null)
                {
                    Dock(LNewControl, Types.Rect(0, 0, LNewControl.ClientWidth, LNewControl.ClientHeight));
                }
                else
                    Dock(LNewControl, ScreenPos);
            }
            return Undock;
        }

        /// <summary>
        /// Sends a message synchronously through WindowProc and returns the result the handlers
        /// set.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        [return: THandle]
        public IntPtr Perform(uint Msg, [THandle] IntPtr WParam, [THandle] IntPtr LParam)
        {
            IntPtr result;
            TMessage LMessage = new TMessage(Msg, WParam, LParam);
            if ((this != null))
                get_WindowProc()(ref LMessage);
            result = LMessage.Result;
            return result;
        }

        public void Refresh()
        {
            Repaint();
        }

        /// <summary>
        /// An opaque control is painted at once on the parent's DC, clipped to its own bounds; any
        /// other control is invalidated and the parent updated. Hidden controls are skipped unless
        /// designed and not marked csNoDesignVisible.
        /// </summary>
        public virtual void Repaint()
        {
            IntPtr DC;
            if (Visible || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && (ControlStyle & TControlStyle.csNoDesignVisible) == 0)
                if ((Parent != null) && Parent.HandleAllocated())
                    if ((ControlStyle & TControlStyle.csOpaque) != 0)
                    {
                        DC = Windows.GetDC(Parent.Handle);
                        try
                        {
                            Windows.IntersectClipRect(DC, Left, Top, Left + Width, Top + Height);
                            Parent.PaintControls(DC, this);
                        }
                        finally
                        {
                            Windows.ReleaseDC(Parent.Handle, DC);
                        }
                    }
                    else
                    {
                        Invalidate();
                        Update();
                    }
        }

        /// <summary>
        /// When Control is undocked, or its host uses a dock manager, the manager is told which
        /// control is being replaced while this control docks into the old site, and Control is
        /// then docked at the new site; otherwise the host's DockReplaceDockClient decides. The
        /// result is the success of Control's docking.
        /// </summary>
        public bool ReplaceDockedControl(TControl Control, TWinControl NewDockSite, TControl DropControl, TAlign ControlSide)
        {
            TWinControl OldDockSite;
            var Result = false;
            if ((Control.HostDockSite == null) || Control.HostDockSite.UseDockManager && (Control.HostDockSite.DockManager != null))
            {
                OldDockSite = Control.HostDockSite;
                OldDockSite?.DockManager.SetReplacingControl(Control);
                try
                {
                    // just in case it didn't go to OldDockSite, force it to dock at the top
                    // (the DockManager will use the ReplacingControl to get bounds for the new control)
                    ManualDock(OldDockSite, null, TAlign.alTop);
                }
                finally
                {
                    OldDockSite?.DockManager.SetReplacingControl(null);
                }
                Result = Control.ManualDock(NewDockSite, DropControl, ControlSide);
            }
            else if ((Control.HostDockSite != null))
                Result = Control.HostDockSite.DockReplaceDockClient(Control, NewDockSite, DropControl, ControlSide, this);
            return Result;
        }

        /// <summary>
        /// The inverse of ClientToScreen; it also needs a parent.
        /// </summary>
        public TPoint ScreenToClient([In] TPoint Point)
        {
            TPoint result;
            TPoint LIrradTemp;
            LIrradTemp = ClientOrigin;
            result.X = Point.X - LIrradTemp.X;
            result.Y = Point.Y - LIrradTemp.Y;
            return result;
        }

        /// <summary>
        /// The inverse of ClientToParent: subtracts the same offsets and throws in the same cases.
        /// </summary>
        public TPoint ParentToClient([In] TPoint Point, [DefaultParameterValue(null)] TWinControl AParent)
        {
            if (AParent == null)
                AParent = Parent;
            if (AParent == null)
                throw EInvalidOperation.CreateFmt(EInvalidOperation.OperationErrorKind.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SParentRequired"), new object[] { Name });
            TPoint result = Point;
            result.X = result.X - Left;
            result.Y = result.Y - Top;
            TWinControl LControl = Parent;
            while (!(LControl == null) && (LControl != AParent))
            {
                if (LControl.Parent != null)
                {
                    result.X = result.X - LControl.Left;
                    result.Y = result.Y - LControl.Top;
                }
                LControl = LControl.Parent;
            }
            if (LControl == null)
                throw EInvalidOperation.CreateFmt(EInvalidOperation.OperationErrorKind.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SParentGivenNotAParent"), new object[] { Name });
            return result;
        }

        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.SafeSubWindows)]
        public void SendToBack()
        {
            SetZOrder(false);
        }

        /// <summary>
        /// Only the size is checked by CheckNewSize; position is never vetoed, and nothing happens
        /// when the size is refused or nothing changes. The old area is invalidated before the
        /// fields change and the new area after, then the window-position handler, realignment and,
        /// outside loading, Resize run in that order.
        /// </summary>
        public virtual void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
        {
            if (CheckNewSize(ref AWidth, ref AHeight))
            {
                if (ALeft != FLeft || ATop != FTop || AWidth != FWidth || AHeight != FHeight)
                {
                    InvalidateControl(Visible, false);
                    FLeft = ALeft;
                    FTop = ATop;
                    FWidth = AWidth;
                    FHeight = AHeight;
                    UpdateAnchorRules();
                    UpdateExplicitBounds();
                    Invalidate();
                    Perform(WM_WINDOWPOSCHANGED, IntPtr.Zero, IntPtr.Zero);
                    RequestAlign();
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                        Resize();
                }
            }
        }

        /// <summary>
        /// Only a windowed control can become the parent; other components are ignored.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        [UIPermission(SecurityAction.InheritanceDemand, Window = UIPermissionWindow.AllWindows)]
        public virtual void SetParentComponent(Component Value)
        {
            if (Parent != Value && Value is TWinControl)
                SetParent(Value as TWinControl);
        }

        /// <summary>
        /// The parent is asked to show the control first; Visible is set outside design time or for
        /// csNoDesignVisible controls.
        /// </summary>
        public void Show()
        {
            if (Parent != null)
                Parent.ShowControl(this);
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 || (ControlStyle & TControlStyle.csNoDesignVisible) != 0)
                Visible = true;
        }

        /// <summary>
        /// Without a window of its own, updating means updating the parent.
        /// </summary>
        public virtual void Update()
        {
            if (Parent != null)
                Parent.Update();
        }

        /// <summary>
        /// Right-to-left alignment only for bdRightToLeft, unlike reading, which applies to every
        /// mode except left-to-right.
        /// </summary>
        public virtual bool UseRightToLeftAlignment()
        {
            bool result = SysUtils.SysLocale.MiddleEast && (BiDiMode == TBiDiMode.bdRightToLeft);
            return result;
        }

        public bool UseRightToLeftReading()
        {
            bool result = SysUtils.SysLocale.MiddleEast && (BiDiMode != TBiDiMode.bdLeftToRight);
            return result;
        }

        /// <summary>
        /// Right-side scroll bars only for bdRightToLeft and bdRightToLeftNoAlign on a Middle East
        /// locale.
        /// </summary>
        public bool UseRightToLeftScrollBar()
        {
            bool result;
            if ((SysUtils.SysLocale.MiddleEast) && (BiDiMode == TBiDiMode.bdRightToLeft || BiDiMode == TBiDiMode.bdRightToLeftNoAlign))
                result = true;
            else
                result = false;
            return result;
        }

        /// <summary>
        /// Handles the text messages for a control without a window; other messages are ignored.
        /// WM_SETTEXT stores the text and tells the dock host.
        /// </summary>
        [SecurityPermission(SecurityAction.InheritanceDemand, UnmanagedCode = true)]
        public virtual void DefaultHandler(ref Object Message)
        {
            TMessage M = Messages.UnwrapMessage(Message);
            TWMSetText LSetTextMsg;
            TWMGetText LGetTextMsg;
            long SLen, DLen, CopyLen;
            switch (M.Msg)
            {
                case WM_SETTEXT:
                    {
                        LSetTextMsg = new TWMSetText(M);
                        FText = LSetTextMsg.Text;
                        SendDockNotification(WM_SETTEXT, M.WParam, M.LParam);
                        break;
                    }
                case WM_GETTEXT:
                    {
                        LGetTextMsg = new TWMGetText(M);
                        string LString = FText;
                        SLen = LString != null ? LString.Length : 0;
                        // One place of the buffer is kept for the terminator: text "Hello" with
                        // TextMax 4 copies 3 characters, "Hel", and returns 3.
                        DLen = (long)LGetTextMsg.TextMax - 1;
                        CopyLen = Math.Min(SLen, DLen);
                        LGetTextMsg.Result = (IntPtr)CopyLen;
                        LGetTextMsg.Text = Elrevia.Delphi.Units.System.Copy(FText, 1, (int)LGetTextMsg.Result);
                        break;
                    }
                case WM_GETTEXTLENGTH:
                    {
                        string LString = FText;
                        M.Result = (IntPtr)(LString != null ? LString.Length : 0);
                        break;
                    }
            }
        }

        /// <summary>
        /// True for csDesignInteractive controls on right-button and mouse-move messages.
        /// </summary>
        [SecurityPermission(SecurityAction.InheritanceDemand, UnmanagedCode = true)]
        public virtual bool DesignWndProc(ref TMessage Message)
        {
            bool result = ((ControlStyle & TControlStyle.csDesignInteractive) != 0) && ((Message.Msg == WM_RBUTTONDOWN) || (Message.Msg == WM_RBUTTONUP) || (Message.Msg == WM_MOUSEMOVE) || (Message.Msg == WM_RBUTTONDBLCLK));
            return result;
        }

        public virtual TDragImageList GetDragImages()
        {
            TDragImageList result = null;
            return result;
        }

        /// <summary>
        /// Sends the object message's parameters and copies them back, so changes made by handlers
        /// reach the caller.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        [return: THandle]
        public IntPtr Perform(uint Msg, TCMObjectMsg AObjectMsg)
        {
            IntPtr result;
            TMessage LMessage = new TMessage(Msg, AObjectMsg.OriginalMessage.WParam, AObjectMsg.OriginalMessage.LParam);
            LMessage.Result = System.IntPtr.Zero;
            if ((this != null))
                get_WindowProc()(ref LMessage);
            AObjectMsg.OriginalMessage.WParam = LMessage.WParam;
            AObjectMsg.OriginalMessage.LParam = LMessage.LParam;
            result = LMessage.Result;
            return result;
        }

        /// <summary>
        /// Copies LParam, a marshalable structure, into native memory, sends its address and reads
        /// the changed structure back; the memory is cleaned up and freed in the finally block.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        [return: THandle]
        public IntPtr Perform(uint Msg, [THandle] IntPtr WParam, ref object LParam)
        {
            IntPtr result;
            var LParamPtr = Marshal.AllocHGlobal(Marshal.SizeOf(LParam));
            try
            {
                Marshal.StructureToPtr(LParam, LParamPtr, false);
                result = Perform(Msg, WParam, LParamPtr);
                LParam = Marshal.PtrToStructure(LParamPtr, LParam.GetType());
            }
            finally
            {
                Marshal.DestroyStructure(LParamPtr, LParam.GetType());
                Marshal.FreeHGlobal(LParamPtr);
            }
            return result;
        }

        /// <summary>
        /// Sends a native copy of the string in the platform's character set and frees it after the
        /// call.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        [return: THandle]
        public IntPtr Perform(uint Msg, [THandle] IntPtr WParam, string LParam)
        {
            IntPtr result;
            IntPtr Buff = Marshal.StringToHGlobalAuto(LParam);
            try
            {
                result = Perform(Msg, WParam, Buff);
            }
            finally
            {
                Marshal.FreeHGlobal(Buff);
            }
            return result;
        }

        /// <summary>
        /// Allocates BufLen characters, writes BufLen into the first 16-bit word before sending,
        /// and reads the reply back: exactly the returned count of characters when ResultIsLen,
        /// otherwise up to the terminator.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        [return: THandle]
        public IntPtr Perform(uint Msg, [THandle] IntPtr WParam, ref string LParam, int BufLen, bool ResultIsLen = false)
        {
            IntPtr result;
            IntPtr LPBuff = Marshal.AllocHGlobal(BufLen * Marshal.SystemDefaultCharSize);
            try
            {
                Marshal.WriteInt16(LPBuff, 0, (short)BufLen);
                result = Perform(Msg, WParam, LPBuff);
                if (ResultIsLen)
                    LParam = Marshal.PtrToStringAuto(LPBuff, (int)result);
                else
                    LParam = Marshal.PtrToStringAuto(LPBuff);
            }
            finally
            {
                Marshal.FreeHGlobal(LPBuff);
            }
            return result;
        }

        /// <summary>
        /// Sets the text through WM_SETTEXT and always performs CM_TEXTCHANGED, unlike SetText,
        /// which does so only on a change.
        /// </summary>
        public void SetTextBuf(string Buffer)
        {
            Perform(WM_SETTEXT, System.IntPtr.Zero, Buffer);
            Perform(CM_TEXTCHANGED, System.IntPtr.Zero, System.IntPtr.Zero);
        }
        #endregion
        #region component members
        /// <summary>
        /// The component members below forward to TComponentHelper and TPersistentHelper, so this
        /// control behaves as a component for naming, ownership, streaming and notifications.
        /// </summary>
        [return: TComponentName]
        protected internal string GetName()
        {
            return TComponentHelper.GetName(this);
        }

        public string Name
        {
            [return: TComponentName]
            get { return GetName(); }
            [param: In]
            [param: TComponentName]
            set { SetName(value); }
        }

        public bool stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }

        [return: Variant]
        protected internal object GetTag()
        {
            return TComponentHelper.GetTag(this);
        }

        [Variant]
        [Browsable(true)]
        public object Tag
        {
            [return: Variant]
            get { return GetTag(); }
            [param: Variant]
            set { SetTag(value); }
        }

        protected internal void SetTag([Variant] object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }

        protected internal void ChangeName([In] [TComponentName] string NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }

        protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }

        void IComponentCore.GetChildren(TGetChildProc Proc, Component Root)
        {
            GetChildren(Proc, Root);
        }

        protected internal virtual Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }

        Component IComponentCore.GetChildOwner()
        {
            return GetChildOwner();
        }

        protected internal virtual Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }

        Component IComponentCore.GetChildParent()
        {
            return GetChildParent();
        }

        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }

        MarshalByRefObject IPersistentObject.GetOwner()
        {
            return GetOwner();
        }

        protected internal TComponentSite GetSiteObject()
        {
            return TComponentHelper.GetSiteObject(this);
        }

        protected internal void HandleDisposed(object Sender, EventArgs Args)
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }

        void IComponentCore.PaletteCreated()
        {
            PaletteCreated();
        }

        protected internal void SetAncestor(bool Value)
        {
            TComponentHelper.SetAncestor(this, Value);
        }

        protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }

        protected internal void SetInline(bool Value)
        {
            TComponentHelper.SetInline(this, Value);
        }

        protected internal void SetDesignInstance(bool Value)
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }

        protected internal virtual void SetChildOrder(Component Child, int Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void IComponentCore.SetChildOrder(Component Child, int Order)
        {
            SetChildOrder(Child, Order);
        }

        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }

        void IComponentCore.Updating()
        {
            Updating();
        }

        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }

        void IComponentCore.Updated()
        {
            Updated();
        }

        protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void IComponentCore.ValidateRename(Component AComponent, string CurName, string NewName)
        {
            ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void ValidateContainer(Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void IComponentCore.ValidateContainer(Component AComponent)
        {
            ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void IComponentCore.ValidateInsert(Component AComponent)
        {
            ValidateInsert(AComponent);
        }

        protected internal virtual void WriteState(TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }

        void IComponentCore.WriteState(TWriter Writer)
        {
            WriteState(Writer);
        }

        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }

        public virtual bool ExecuteAction(TBasicAction Action)
        {
            return TComponentHelper.ExecuteAction(this, Action);
        }

        public Component FindComponent([In] string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }

        public void FreeNotification(Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        public void RemoveFreeNotification(Component AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }

        public TComponentEnumerator GetEnumerator()
        {
            return TComponentHelper.GetEnumerator(this);
        }

        public virtual string GetNamePath()
        {
            return TComponentHelper.GetNamePath(this);
        }

        public void InsertComponent(Component AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }

        public void RemoveComponent(Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }

        public void SetSubComponent(bool IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        public virtual bool UpdateAction(TBasicAction Action)
        {
            return TComponentHelper.UpdateAction(this, Action);
        }

        public bool IsImplementorOf([In] [Elrevia.Delphi.IInterface] object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }

        public bool ReferenceInterface([In] [Elrevia.Delphi.IInterface] object I, TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        public static void ChangeComponentName(Component Instance, [In] string NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(Component Instance, Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }

        public virtual void Assign(MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        /// <summary>
        /// The object members below forward to TObjectHelper for freeing, class references and
        /// message dispatch.
        /// </summary>
        public void Free()
        {
            Elrevia.Delphi.TObjectHelper.Free(this);
        }

        [return: Elrevia.Delphi.TAliasType(typeof(Elrevia.Delphi.ComponentClassRef))]
        public Elrevia.Delphi.ComponentClassRef ClassType()
        {
            return Elrevia.Delphi.TObjectHelper.ClassType(this);
        }

        [Elrevia.Delphi.TMethodAttribute(4u)]
        public static string ClassName(TControl.ControlClass Self)
        {
            return Elrevia.Delphi.TObjectHelper.ClassName(Self);
        }

        [Elrevia.Delphi.TMethodAttribute(4u)]
        public static bool ClassNameIs(TControl.ControlClass Self, [In] string Name)
        {
            return Elrevia.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }

        [Elrevia.Delphi.TMethodAttribute(4u)]
        [return: Elrevia.Delphi.TAliasType(typeof(Elrevia.Delphi.ComponentClassRef))]
        public static Elrevia.Delphi.ComponentClassRef ClassParent(TControl.ControlClass Self)
        {
            return Elrevia.Delphi.TObjectHelper.ClassParent(Self);
        }

        [Elrevia.Delphi.TMethodAttribute(4u)]
        public static Type ClassInfo(TControl.ControlClass Self)
        {
            return Elrevia.Delphi.TObjectHelper.ClassInfo(Self);
        }

        [Elrevia.Delphi.TMethodAttribute(4u)]
        public static bool InheritsFrom(TControl.ControlClass Self, Elrevia.Delphi.ComponentClassRef AClass)
        {
            return Elrevia.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        }

        [Elrevia.Delphi.TMethodAttribute(4u)]
        public static MemberInfo MethodAddress(TControl.ControlClass Self, [In] string AName)
        {
            return Elrevia.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }

        [Elrevia.Delphi.TMethodAttribute(4u)]
        public static string MethodName(TControl.ControlClass Self, MemberInfo ACode)
        {
            return Elrevia.Delphi.TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return Elrevia.Delphi.TObjectHelper.FieldAddress(this, AName);
        }

        /// <summary>
        /// Routes the message to the [MessageMethod] handler for its number, or to DefaultHandler.
        /// </summary>
        public void Dispatch(ref object Message)
        {
            Elrevia.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }
        #endregion
        /// <summary>
        /// Runs Controls' static constructor before anything in this class is used.
        /// </summary>
        static TControl()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
        }
        #region private helpers
        /// <summary>
        /// True when a visible opaque sibling behind this control, at a lower index in the parent's
        /// list, covers the whole rectangle in Holder, so that sibling paints every pixel and no
        /// erase is needed. Siblings are checked from the nearest one backwards; the first full
        /// cover ends the search.
        /// </summary>
        private static bool RectInOpaque([In] ref RectHolder Holder, [In] TControl Self)
        {
            bool result = true;
            TList LControls = Self.FParent.FControls;
            int I = LControls.IndexOf(Self);
            while (I > 0)
            {
                I--;
                TControl LControl = LControls[I] as TControl;
                if (LControl.Visible && (LControl.ControlStyle & TControlStyle.csOpaque) != 0)
                {
                    TRect LRect;
                    Types.IntersectRect(out LRect, Holder.Rect, LControl.BoundsRect);
                    if (Types.EqualRect(LRect, Holder.Rect))
                        return result;
                }
            }
            result = false;
            return result;
        }

        /// <summary>
        /// With an ancestor in the stream, IsControl is written only when it differs from the
        /// ancestor's; otherwise only when true.
        /// </summary>
        private static bool IsControlStored([In] TControl Self, [In] ref FilerReader Holder)
        {
            bool result;
            if (Holder.Filer.Ancestor != null)
                result = (Holder.Filer.Ancestor as TControl).IsControl != Self.IsControl;
            else
                result = Self.IsControl;
            return result;
        }

        /// <summary>
        /// With an ancestor, an explicit value is written only when it differs from the ancestor's.
        /// Without one, it is written only when it cannot be rebuilt and differs from the current
        /// value: for left, when the control is aligned or not anchored left. Example: an alTop
        /// control with Left 0 and explicit left 12 writes 12. Width and height count as
        /// rebuildable only when not anchored on both sides.
        /// </summary>
        private static bool StoreExplicitDimension([In] TControl Self, [In] ref FilerReader Holder, TControl.ControlDimension Dim)
        {
            bool result;
            TControl LAncestor = Holder.Filer.Ancestor as TControl;
            bool LHasAncestor = Holder.Filer.Ancestor != null;
            switch (Dim)
            {
                case TControl.ControlDimension.edLeft:
                    result = !((!LHasAncestor || LAncestor.ExplicitLeft == Self.FExplicitLeft) &&
                      (LHasAncestor || (Self.Align == TAlign.alNone && (Self.Anchors & TAnchors.akLeft) != 0) || Self.FExplicitLeft == Self.FLeft));
                    break;
                case TControl.ControlDimension.edTop:
                    result = !((!LHasAncestor || LAncestor.ExplicitTop == Self.FExplicitTop) &&
                      (LHasAncestor || (Self.Align == TAlign.alNone && (Self.Anchors & TAnchors.akTop) != 0) || Self.FExplicitTop == Self.FTop));
                    break;
                case TControl.ControlDimension.edWidth:
                    result = !((!LHasAncestor || LAncestor.ExplicitWidth == Self.FExplicitWidth) &&
                      (LHasAncestor || (Self.Align == TAlign.alNone && (Self.Anchors & (TAnchors.akLeft | TAnchors.akRight)) != (TAnchors.akLeft | TAnchors.akRight)) || Self.FExplicitWidth == Self.FWidth));
                    break;
                case TControl.ControlDimension.edHeight:
                    result = !((!LHasAncestor || LAncestor.ExplicitHeight == Self.FExplicitHeight) &&
                      (LHasAncestor || (Self.Align == TAlign.alNone && (Self.Anchors & (TAnchors.akTop | TAnchors.akBottom)) != (TAnchors.akTop | TAnchors.akBottom)) || Self.FExplicitHeight == Self.FHeight));
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Like SetColor but without the design-time ParentBackground change; it clears
        /// FParentColor, which CMParentColorChanged sets back.
        /// </summary>
        private static void SetColorFromParent([In] TControl Self, TColor Value)
        {
            if (Self.FColor != Value)
            {
                Self.FColor = Value;
                Self.FParentColor = false;
                Self.Perform(CM_COLORCHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Moves and resizes the floating host so the control lands on the dock rectangle, keeping
        /// the host's border. Example: dock rect (300,200)-(500,350), control's screen top-left
        /// (110,130), host at (100,100) sized 220x190, control 200x150: the host goes to (290,170)
        /// at 220x190.
        /// </summary>
        private static void MoveFloatingParent([In] ref DockSourceHolder Holder, [In] TControl Self)
        {
            TPoint LTopLeft = Self.Parent.ClientToScreen(Types.Point(Self.Left, Self.Top));
            TRect LNewBounds = Holder.DockSource.DockRect;
            Self.Parent.BoundsRect = TRect.Bounds(LNewBounds.Left + Self.Parent.Left - LTopLeft.X, LNewBounds.Top + Self.Parent.Top - LTopLeft.Y, (LNewBounds.Right - LNewBounds.Left) + Self.Parent.Width - Self.Width, (LNewBounds.Bottom - LNewBounds.Top) + Self.Parent.Height - Self.Height);
        }

        /// <summary>
        /// Index of the first smallest value, so ties go to the earliest entry; a null or empty
        /// array gives 0.
        /// </summary>
        private static int MinIndex([In] params double[] Data)
        {
            int result = 0;
            int LLast = (Data != null ? Data.Length : 0) - 1;
            for (int I = 1; I <= LLast; I++)
            {
                if (Data[I] < Data[result])
                    result = I;
            }
            return result;
        }
        #endregion
        #region types
        /// <summary>
        /// Class reference for TControl; CreateControl builds an instance for the owner, and
        /// Instance is the shared reference created by the static constructor.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class ControlClass : Elrevia.Delphi.ComponentClassRef
        {
            public static TControl.ControlClass Instance;
            public ControlClass()
            {
                FInstanceTypeHandle = typeof(TControl).TypeHandle;
            }

            static ControlClass()
            {
                Instance = new TControl.ControlClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TControl).TypeHandle);
            }

            public virtual object CreateControl(Component AOwner)
            {
                object result = new TControl(AOwner);
                return result;
            }

            protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
            {
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }

        /// <summary>
        /// Selects which explicit bound StoreExplicitDimension checks.
        /// </summary>
        internal enum ControlDimension : byte
        {
            edLeft = 0,
            edTop = 1,
            edWidth = 2,
            edHeight = 3
        }
        #endregion
    }
}
