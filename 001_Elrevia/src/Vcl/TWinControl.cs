using Elrevia.Delphi;
using Elrevia.Vcl.Units;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl
{
    /// <summary>
    /// A control with a window of its own. The window is made on first need (Handle) from
    /// CreateParams, in a window class registered under the control's class name whose procedure
    /// is the Controls unit's InitWndProc; from the first message on, the window's procedure is
    /// this control's MainWndProc, so every message runs through WindowProc, the [MessageMethod]
    /// handlers and finally DefaultHandler, which hands it to the class's original procedure.
    /// Until the window exists, bounds, text and visibility live in the fields and are given to
    /// the window when it is made.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TWinControl : TControl, IWinControl
    {
        internal TList FControls;          // children without a window; index 0 is at the back
        internal TList FWinControls;       // children with a window, in z order
        internal TList FTabList;           // children with a window, in tab order
        internal TList FDockClients;
        internal THwndWrapper FHandle;
        internal TFNWndProc FDefWndProc;
        internal TBrush FBrush;
        internal int FAlignLevel;
        internal int FTabOrder;
        internal bool FShowing;
        internal bool FTabStop;
        internal bool FDockSite;
        internal bool FUseDockManager;
        internal bool FCtl3D;
        internal bool FParentCtl3D;
        internal bool FDoubleBuffered;
        internal bool FParentDoubleBuffered;
        internal TBorderWidth FBorderWidth;
        internal TBevelKind FBevelKind;
        internal TBevelEdges FBevelEdges;
        internal TBevelCut FBevelInner;
        internal TBevelCut FBevelOuter;
        internal TBevelWidth FBevelWidth;
        internal IDockManager FDockManager;
        internal TNotifyEvent FOnEnter;
        internal TNotifyEvent FOnExit;
        internal TKeyEvent FOnKeyDown;
        internal TKeyEvent FOnKeyUp;
        internal TKeyPressEvent FOnKeyPress;
        internal TDockDropEvent FOnDockDrop;
        internal TDockOverEvent FOnDockOver;
        internal TGetSiteInfoEvent FOnGetSiteInfo;
        internal TUnDockEvent FOnUnDock;

        private const int WM_DESTROY = 2;
        private const int WM_SIZE = 5;
        private const int WM_SETFOCUS = 7;
        private const int WM_KILLFOCUS = 8;
        private const int WM_SETTEXT = 12;
        private const int WM_GETTEXT = 13;
        private const int WM_GETTEXTLENGTH = 14;
        private const int WM_PAINT = 15;
        private const int WM_ERASEBKGND = 20;
        private const int WM_NOTIFY = 78;
        private const int WM_CONTEXTMENU = 123;
        private const int WM_NCDESTROY = 130;
        private const int WM_NCPAINT = 133;
        private const int WM_KEYDOWN = 256;
        private const int WM_KEYUP = 257;
        private const int WM_CHAR = 258;
        private const int WM_COMMAND = 273;
        private const int WM_CTLCOLORMSGBOX = 306;
        private const int WM_CTLCOLORSTATIC = 312;
        private const int WM_PRINTCLIENT = 792;
        private const int CM_PARENTCOLORCHANGED = 45065;
        private const int CM_DIALOGKEY = 45061;
        private const int CM_DIALOGCHAR = 45062;
        private const int CM_VISIBLECHANGED = 45067;
        private const int CM_ENABLEDCHANGED = 45068;
        private const int CM_COLORCHANGED = 45069;
        private const int CM_FONTCHANGED = 45070;
        private const int CM_CTL3DCHANGED = 45072;
        private const int CM_PARENTCTL3DCHANGED = 45073;
        private const int CM_TEXTCHANGED = 45074;
        private const int CM_SHOWINGCHANGED = 45081;
        private const int CM_PARENTSHOWHINTCHANGED = 45091;
        private const int CM_SYSCOLORCHANGE = 45092;
        private const int CM_TABSTOPCHANGED = 45096;
        private const int CM_BORDERCHANGED = 45115;
        private const int CM_PARENTBIDIMODECHANGED = 45117;
        private const int CM_PARENTBACKGROUNDCHANGED = 45136;
        private const int CM_PARENTFONTCHANGED = 45320;
        private const int CN_BASE = 48128;
        private const uint WS_CHILD = 0x40000000;
        private const uint WS_CLIPSIBLINGS = 0x04000000;
        private const uint WS_CLIPCHILDREN = 0x02000000;
        private const uint WS_BORDER = 0x00800000;
        private const uint WS_TABSTOP = 0x00010000;
        private const uint WS_EX_CLIENTEDGE = 0x200;
        private const uint CS_VREDRAW = 1;
        private const uint CS_HREDRAW = 2;
        private const uint CS_DBLCLKS = 8;
        private const uint CS_OWNDC = 0x20;
        private const uint CS_CLASSDC = 0x40;
        private const uint CS_PARENTDC = 0x80;
        private const uint CS_GLOBALCLASS = 0x4000;
        private const uint SWP_NOSIZE = 1;
        private const uint SWP_NOMOVE = 2;
        private const uint SWP_NOZORDER = 4;
        private const uint SWP_NOACTIVATE = 16;
        private const uint SWP_FRAMECHANGED = 32;
        private const uint SWP_SHOWWINDOW = 64;
        private const uint SWP_HIDEWINDOW = 128;
        private const int GWL_STYLE = -16;
        private const int IDC_ARROW = 32512;

        public TWinControl(Component AOwner) : base(AOwner)
        {
            FHandle = new THwndWrapper();
            FHandle.FObjInstance = new TFNWndProc(MainWndProc);
            FBrush = new TBrush();
            FBrush.Color = Color;
            FParentCtl3D = true;
            FCtl3D = true;
            FParentDoubleBuffered = true;
            FTabOrder = -1;
            FBevelEdges = TBevelEdges.beLeft | TBevelEdges.beTop | TBevelEdges.beRight | TBevelEdges.beBottom;
            FBevelInner = TBevelCut.bvRaised;
            FBevelOuter = TBevelCut.bvLowered;
            FBevelWidth = (TBevelWidth)1;
        }

        /// <summary>
        /// Children go first, while this window still exists for them to leave; the window itself
        /// is destroyed before the base class releases the rest.
        /// </summary>
        public override void Dispose()
        {
            if (!Disposed_)
            {
                Destroying();
                if (FDockSite)
                    Controls.RegisterDockSite(this, false);
                if (FParent != null)
                    RemoveFocus(true);
                if (WindowHandle != IntPtr.Zero)
                    DestroyWindowHandle();
                // The children's windows went with this one, so they are only let go.
                int I = ControlCount;
                while (I != 0)
                {
                    TControl LChild = get_Controls(I - 1);
                    Remove(LChild);
                    LChild.Dispose();
                    I = ControlCount;
                }
                FDockManager = null;
                FBrush.Free();
                base.Dispose();
            }
        }

        #region the window
        /// <summary>
        /// The native window, made first when it does not exist yet.
        /// </summary>
        [Browsable(false)]
        public IntPtr Handle
        {
            [return: THandle]
            get
            {
                HandleNeeded();
                return FHandle.FHandle;
            }
        }

        /// <summary>
        /// The window as it is, zero while none has been made.
        /// </summary>
        [Browsable(false)]
        public IntPtr WindowHandle
        {
            [return: THandle]
            get { return FHandle.FHandle; }
            [param: THandle]
            set { FHandle.FHandle = value; }
        }

        public bool HandleAllocated()
        {
            return FHandle.FHandle != IntPtr.Zero;
        }

        /// <summary>
        /// A child's window needs its parent's first.
        /// </summary>
        public void HandleNeeded()
        {
            if (WindowHandle == IntPtr.Zero)
            {
                if (FParent != null)
                    FParent.HandleNeeded();
                CreateHandle();
            }
        }

        /// <summary>
        /// Makes the window and puts it at its place in the parent's z order; children without a
        /// window get their anchor rules against the now real client size.
        /// </summary>
        protected internal virtual void CreateHandle()
        {
            if (WindowHandle == IntPtr.Zero)
            {
                CreateWnd();
                if (FParent != null)
                    Windows.SetWindowPos(WindowHandle, FParent.PrecedingWindow(this), 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE);
                for (int I = 0; I < ControlCount; I++)
                    get_Controls(I).UpdateAnchorRules();
            }
        }

        /// <summary>
        /// The window that comes just before Control among the parent's windowed children, so a
        /// new window keeps the order of FWinControls; zero puts it at the top.
        /// </summary>
        [return: THandle]
        internal IntPtr PrecedingWindow(TWinControl Control)
        {
            int I = FWinControls.IndexOf(Control) + 1;
            while (I < FWinControls.Count)
            {
                IntPtr LWnd = (FWinControls[I] as TWinControl).WindowHandle;
                if (LWnd != IntPtr.Zero)
                    return LWnd;
                I++;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// The window's text, style and place: a child window, not yet visible, at the control's
        /// bounds in the parent's window, registered under the control's class name.
        /// </summary>
        protected internal virtual void CreateParams(ref TCreateParams Params)
        {
            Params = new TCreateParams();
            Params.Caption = FText;
            Params.Style = WS_CHILD | WS_CLIPSIBLINGS;
            if ((ControlStyle & TControlStyle.csAcceptsControls) != 0)
                Params.Style |= WS_CLIPCHILDREN;
            if (FTabStop)
                Params.Style |= WS_TABSTOP;
            // A 3D control trades its flat border for a sunken client edge.
            if (FCtl3D && Controls.NewStyleControls && (Params.Style & WS_BORDER) != 0)
            {
                Params.Style &= ~WS_BORDER;
                Params.ExStyle |= WS_EX_CLIENTEDGE;
            }
            Params.X = FLeft;
            Params.Y = FTop;
            Params.Width = FWidth;
            Params.Height = FHeight;
            Params.WndParent = FParent != null ? FParent.Handle : IntPtr.Zero;
            Params.WindowClass.style = CS_VREDRAW | CS_HREDRAW | CS_DBLCLKS;
            Params.WindowClass.hCursor = Windows.LoadCursor(IntPtr.Zero, IDC_ARROW);
            Params.WindowClass.hInstance = WinUtils.HInstance();
            Params.WinClassName = GetType().Name;
        }

        void IWinControl.CreateParams(ref TCreateParams Params)
        {
            CreateParams(ref Params);
        }

        /// <summary>
        /// Makes the window an instance of a class the system or another library registered (a
        /// list view, a button): its class record is read, and its procedure becomes the one
        /// DefaultHandler hands messages to, while the control's own class name still registers
        /// the class the window is made from.
        /// </summary>
        protected internal void CreateSubClass(ref TCreateParams Params, string ControlClassName)
        {
            if (ControlClassName != null)
            {
                TWndClassInfo LInfo;
                if (Windows.GetClassInfo(WinUtils.HInstance(), ControlClassName, out LInfo) != 0 || Windows.GetClassInfo(IntPtr.Zero, ControlClassName, out LInfo) != 0)
                {
                    // The class registered from it is this module's and local: the system
                    // class's own device-context styles and global scope stay behind.
                    LInfo.style &= ~(CS_OWNDC | CS_CLASSDC | CS_PARENTDC | CS_GLOBALCLASS);
                    LInfo.hInstance = Params.WindowClass.hInstance;
                    Params.WindowClass = LInfo;
                }
            }
        }

        /// <summary>
        /// Registers the window class once per class name, then makes the window. The class's
        /// procedure is InitWndProc, which swaps in this control's MainWndProc on the window's first
        /// message (CreationControl says whose window it is); the procedure the class had before
        /// (DefWindowProc, or a system control's) is what DefaultHandler calls.
        /// </summary>
        protected internal virtual void CreateWnd()
        {
            TCreateParams LParams = new TCreateParams();
            CreateParams(ref LParams);
            if (LParams.WndParent == IntPtr.Zero && (LParams.Style & WS_CHILD) != 0)
            {
                // A child control may live in a foreign window, but it needs one.
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
                    throw EInvalidOperation.CreateFmt(EInvalidOperation.OperationErrorKind.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SParentRequired"), new object[] { Name });
            }
            FDefWndProc = LParams.WindowClass.lpfnWndProc != IntPtr.Zero ? Controls.IntPtrToWndProc(LParams.WindowClass.lpfnWndProc) : Controls.WindowProcDelegate;
            TWndClassInfo LRegistered;
            if (Windows.GetClassInfo(LParams.WindowClass.hInstance, LParams.WinClassName, out LRegistered) == 0)
            {
                tagWNDCLASS LClass = Controls.WndClassFromWndClassInfo(LParams.WindowClass);
                LClass.lpfnWndProc = Controls.InitProcDelegate;
                LClass.lpszClassName = LParams.WinClassName;
                if (Windows.RegisterClass(ref LClass) == 0)
                    SysUtils.RaiseLastOSError();
            }
            Controls.CreationControl = this;
            CreateWindowHandle(LParams);
            if (WindowHandle == IntPtr.Zero)
                SysUtils.RaiseLastOSError();
            // A window procedure that never ran (no message at creation) is installed now.
            if (Controls.FindControl(WindowHandle) == null)
                Controls.InitWndProc(WindowHandle, 0, IntPtr.Zero, IntPtr.Zero);
            Controls.CreationControl = null;
            Perform(48, FFont.Handle, (IntPtr)1);    // WM_SETFONT, redraw
        }

        protected internal virtual void CreateWindowHandle([In] TCreateParams Params)
        {
            WindowHandle = Windows.CreateWindowEx(Params.ExStyle, Params.WinClassName, Params.Caption, Params.Style, Params.X, Params.Y, Params.Width, Params.Height, Params.WndParent, IntPtr.Zero, Params.WindowClass.hInstance, Params.Param);
        }

        /// <summary>
        /// The window's text is kept in FText before the window goes, so a window made later shows
        /// it again.
        /// </summary>
        protected internal virtual void DestroyWnd()
        {
            int LLen = GetTextLen();
            FText = LLen < 1 ? "" : GetTextPiece(LLen);
            DestroyWindowHandle();
        }

        protected internal virtual void DestroyWindowHandle()
        {
            FControlState |= TControlState.csDestroyingHandle;
            try
            {
                if ((int)Windows.DestroyWindow(WindowHandle) == 0)
                    SysUtils.RaiseLastOSError();
            }
            finally
            {
                FControlState &= ~TControlState.csDestroyingHandle;
            }
            HandleDestroyed();
        }

        /// <summary>
        /// Destroying a window destroys its child windows too: this control and its windowed
        /// descendants forget their handles.
        /// </summary>
        private void HandleDestroyed()
        {
            if (WindowHandle != IntPtr.Zero)
            {
                if (Controls.ControlHash != null)
                    Controls.ControlHash.Remove(WindowHandle);
                WindowHandle = IntPtr.Zero;
            }
            FShowing = false;
            for (int I = 0; FWinControls != null && I < FWinControls.Count; I++)
                (FWinControls[I] as TWinControl).HandleDestroyed();
        }

        /// <summary>
        /// Children's windows go before this one.
        /// </summary>
        protected internal virtual void DestroyHandle()
        {
            if (WindowHandle != IntPtr.Zero)
            {
                for (int I = 0; FWinControls != null && I < FWinControls.Count; I++)
                    (FWinControls[I] as TWinControl).DestroyHandle();
                DestroyWnd();
            }
        }

        /// <summary>
        /// Rebuilds the window after a change only CreateParams can express (a style bit); the
        /// next showing makes it again.
        /// </summary>
        public void RecreateWnd()
        {
            if (WindowHandle != IntPtr.Zero)
            {
                FControlState |= TControlState.csRecreating;
                try
                {
                    bool LFocused = Focused();
                    DestroyHandle();
                    UpdateControlState();
                    if (LFocused && HandleAllocated())
                        Windows.SetFocus(WindowHandle);
                }
                finally
                {
                    FControlState &= ~TControlState.csRecreating;
                }
            }
        }

        #endregion

        #region messages
        /// <summary>
        /// The window procedure of this control's window. An exception a handler lets out is the
        /// application's to report; it must not unwind into the system's message dispatch.
        /// </summary>
        [return: THandle]
        internal IntPtr MainWndProc([THandle] IntPtr hWnd, uint Msg, [THandle] IntPtr WParam, [THandle] IntPtr LParam)
        {
            TMessage LMessage = new TMessage(Msg, WParam, LParam);
            try
            {
                get_WindowProc()(ref LMessage);
            }
            catch (Exception E)
            {
                Elrevia.Delphi.Units.System.ExceptObject = E;
                try
                {
                    Forms.Application.HandleException(this);
                }
                finally
                {
                    Elrevia.Delphi.Units.System.ExceptObject = null;
                }
            }
            // The window is gone after WM_NCDESTROY: its handle is forgotten.
            if (Msg == WM_NCDESTROY && hWnd == WindowHandle)
                HandleDestroyed();
            return LMessage.Result;
        }

        /// <summary>
        /// Focus and key messages of a disabled or hidden control still reach the window; what is
        /// special here is that losing or gaining focus first goes past the form, which keeps
        /// track of its active control.
        /// </summary>
        protected internal override void WndProc(ref TMessage Message)
        {
            if (Message.Msg == WM_SETFOCUS)
            {
                TCustomForm LForm = Forms.GetParentForm(this, true);
                if (LForm != null && !LForm.SetFocusedControl(this))
                    return;
            }
            else if (Message.Msg == WM_KILLFOCUS)
            {
                if ((ControlState & TControlState.csFocusing) != 0)
                    return;
            }
            base.WndProc(ref Message);
        }

        /// <summary>
        /// With a window, what no handler took goes to the window class's own procedure; text
        /// messages then reach the window's text. Child controls' colour requests come back to
        /// them (as CN_ messages), so each paints with its own colours. Without a window the base
        /// keeps the text in FText.
        /// </summary>
        public override void DefaultHandler(ref object Message)
        {
            if (WindowHandle != IntPtr.Zero)
            {
                TMessage M = Messages.UnwrapMessage(Message);
                if (M.Msg == WM_CONTEXTMENU && FParent != null)
                {
                    M.Result = FParent.Perform(WM_CONTEXTMENU, M.WParam, M.LParam);
                    if (M.Result != IntPtr.Zero)
                        return;
                }
                if (M.Msg >= WM_CTLCOLORMSGBOX && M.Msg <= WM_CTLCOLORSTATIC)
                    M.Result = Windows.SendMessage(M.LParam, (uint)(CN_BASE + M.Msg), M.WParam, M.LParam);
                else if (M.Msg >= CN_BASE + WM_CTLCOLORMSGBOX && M.Msg <= CN_BASE + WM_CTLCOLORSTATIC)
                {
                    Windows.SetTextColor(M.WParam, (uint)Graphics.ColorToRGB(Font.Color));
                    Windows.SetBkColor(M.WParam, (uint)Graphics.ColorToRGB(FBrush.Color));
                    M.Result = FBrush.Handle;
                }
                else if (M.Msg != WM_PAINT)
                    M.Result = FDefWndProc(WindowHandle, (uint)M.Msg, M.WParam, M.LParam);
                if (M.Msg == WM_SETTEXT)
                    SendDockNotification((uint)M.Msg, M.WParam, M.LParam);
            }
            else
                base.DefaultHandler(ref Message);
        }

        /// <summary>
        /// The window's text lives in the window once there is one; the base keeps it in FText.
        /// </summary>
        public override void SetText([In] [TCaption] string Value)
        {
            if (Elrevia.Delphi.Units.System.StrCompare(GetText(), Value) != 0)
            {
                FText = Value;
                if (HandleAllocated())
                    Perform(WM_SETTEXT, IntPtr.Zero, Value);
                Perform(CM_TEXTCHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        public override int GetTextLen()
        {
            if (HandleAllocated())
                return (int)Perform(WM_GETTEXTLENGTH, IntPtr.Zero, IntPtr.Zero);
            return base.GetTextLen();
        }

        [return: TCaption]
        public override string GetTextPiece(int Size)
        {
            if (HandleAllocated())
            {
                // Room for the terminator and for UTF-8 text, which may take more bytes than
                // characters.
                string LText = null;
                int LBufLen = (Size + 1) * 4;
                Perform(WM_GETTEXT, (IntPtr)LBufLen, ref LText, LBufLen);
                return LText ?? "";
            }
            return base.GetTextPiece(Size);
        }

        [Elrevia.Delphi.MessageMethod(WM_PAINT)]
        public virtual void WMPaint(ref TWMPaint Message)
        {
            PaintHandler(ref Message);
        }

        /// <summary>
        /// Paints the window, then its children without a window over it. A message that brings
        /// its own device context (a parent painting this control into a bitmap) is painted
        /// there instead of between BeginPaint and EndPaint.
        /// </summary>
        protected internal void PaintHandler(ref TWMPaint Message)
        {
            IntPtr LDC = Message.DC;
            IntPtr LPS = IntPtr.Zero;
            if (LDC == IntPtr.Zero)
            {
                LPS = Marshal.AllocHGlobal(72);
                LDC = Windows.BeginPaint(WindowHandle, LPS);
            }
            try
            {
                PaintWindow(LDC);
                PaintControls(LDC, null);
            }
            finally
            {
                if (LPS != IntPtr.Zero)
                {
                    Windows.EndPaint(WindowHandle, LPS);
                    Marshal.FreeHGlobal(LPS);
                }
            }
        }

        /// <summary>
        /// Painting of the window itself is the class procedure's: it gets WM_PAINT with the
        /// device context.
        /// </summary>
        protected internal virtual void PaintWindow([THandle] IntPtr DC)
        {
            if (WindowHandle != IntPtr.Zero)
                FDefWndProc(WindowHandle, WM_PAINT, DC, IntPtr.Zero);
        }

        /// <summary>
        /// Paints the children without a window from First (all when null) on, each with the
        /// device context moved to its top-left and clipped to its bounds.
        /// </summary>
        public void PaintControls([THandle] IntPtr DC, TControl First)
        {
            if (FControls == null)
                return;
            int I = First == null ? 0 : System.Math.Max(FControls.IndexOf(First), 0);
            for (; I < FControls.Count; I++)
            {
                TControl LControl = FControls[I] as TControl;
                if (LControl.Visible || (TComponentHelper.get_ComponentState(LControl) & TComponentState.csDesigning) != 0 && (LControl.ControlStyle & TControlStyle.csNoDesignVisible) == 0)
                {
                    int LSave = Windows.SaveDC(DC);
                    try
                    {
                        Controls.MoveWindowOrg(DC, LControl.Left, LControl.Top);
                        Windows.IntersectClipRect(DC, 0, 0, LControl.Width, LControl.Height);
                        LControl.Perform(WM_PAINT, DC, IntPtr.Zero);
                    }
                    finally
                    {
                        Windows.RestoreDC(DC, LSave);
                    }
                }
            }
        }

        /// <summary>
        /// Paints the control, background first, and its windowed children into DC with its
        /// top-left corner at (X, Y).
        /// </summary>
        public void PaintTo([THandle] IntPtr DC, int X, int Y)
        {
            int LSave = Windows.SaveDC(DC);
            try
            {
                Controls.MoveWindowOrg(DC, X, Y);
                Windows.IntersectClipRect(DC, 0, 0, Width, Height);
                Perform(WM_ERASEBKGND, DC, DC);
                Perform(WM_PAINT, DC, IntPtr.Zero);
                for (int I = 0; FWinControls != null && I < FWinControls.Count; I++)
                {
                    TWinControl LChild = FWinControls[I] as TWinControl;
                    if (LChild.Visible)
                        LChild.PaintTo(DC, LChild.Left, LChild.Top);
                }
            }
            finally
            {
                Windows.RestoreDC(DC, LSave);
            }
        }

        [Elrevia.Delphi.MessageMethod(WM_ERASEBKGND)]
        public virtual void WMEraseBkgnd(ref TWMEraseBkgnd Message)
        {
            TRect LRect = ClientRect;
            Windows.FillRect(Message.DC, ref LRect, FBrush.Handle);
            Message.Result = (IntPtr)1;
        }

        [Elrevia.Delphi.MessageMethod(WM_NCPAINT)]
        public virtual void WMNCPaint(ref TWMNCPaint Message)
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
        }

        /// <summary>
        /// Painting the client area into a given device context (a parent drawing this control
        /// into a bitmap) runs the normal paint with that context.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(WM_PRINTCLIENT)]
        public virtual void WMPrintClient(ref TWMPrint Message)
        {
            if (Message.DC != IntPtr.Zero)
            {
                TMessage LPaint = new TMessage(WM_PAINT, Message.DC, IntPtr.Zero);
                TWMPaint LPaintMessage = new TWMPaint(LPaint);
                PaintHandler(ref LPaintMessage);
            }
            else
            {
                object LMessage = Message;
                DefaultHandler(ref LMessage);
            }
        }

        /// <summary>
        /// The window moved or was resized by someone else (the user, the system): the fields
        /// follow, and the children are aligned again in the new client area.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(WM_SIZE)]
        public virtual void WMSize(ref TWMSize Message)
        {
            UpdateBounds();
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Realign();
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                Resize();
        }

        [Elrevia.Delphi.MessageMethod(WM_DESTROY)]
        public virtual void WMDestroy(ref TWMNoParams Message)
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
        }

        /// <summary>
        /// Notifications and commands from child windows are handed back to the child that sent
        /// them, as CN_NOTIFY and CN_COMMAND, so the child (a list view, a button) handles its own
        /// events.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(WM_NOTIFY)]
        public virtual void WMNotify(ref TWMNotify Message)
        {
            object LMessage = Message;
            if (!Controls.DoControlMsg(Marshal.ReadIntPtr(Message.OriginalMessage.LParam), ref LMessage))
                DefaultHandler(ref LMessage);
        }

        [Elrevia.Delphi.MessageMethod(WM_COMMAND)]
        public virtual void WMCommand(ref TWMCommand Message)
        {
            object LMessage = Message;
            if (!Controls.DoControlMsg(Message.OriginalMessage.LParam, ref LMessage))
                DefaultHandler(ref LMessage);
        }

        [Elrevia.Delphi.MessageMethod(WM_KEYDOWN)]
        public virtual void WMKeyDown(ref TWMKey Message)
        {
            if (!DoKey(ref Message, FOnKeyDown))
            {
                object LMessage = Message;
                DefaultHandler(ref LMessage);
            }
        }

        [Elrevia.Delphi.MessageMethod(WM_KEYUP)]
        public virtual void WMKeyUp(ref TWMKey Message)
        {
            if (!DoKey(ref Message, FOnKeyUp))
            {
                object LMessage = Message;
                DefaultHandler(ref LMessage);
            }
        }

        [Elrevia.Delphi.MessageMethod(WM_CHAR)]
        public virtual void WMChar(ref TWMKey Message)
        {
            if (!DoKeyPress(ref Message))
            {
                object LMessage = Message;
                DefaultHandler(ref LMessage);
            }
        }

        /// <summary>
        /// A key is the control's to handle when the OnKeyDown/OnKeyUp handler leaves it non-zero;
        /// a handler that sets it to zero has eaten it.
        /// </summary>
        private bool DoKey(ref TWMKey Message, TKeyEvent Handler)
        {
            ushort LKey = (ushort)Message.CharCode;
            if (Handler != null)
                Handler(this, ref LKey, Forms.KeyDataToShiftState((int)Message.KeyData));
            Message.OriginalMessage.WParam = (IntPtr)LKey;
            return LKey == 0;
        }

        private bool DoKeyPress(ref TWMKey Message)
        {
            char LKey = (char)Message.CharCode;
            if (FOnKeyPress != null)
                FOnKeyPress(this, ref LKey);
            Message.OriginalMessage.WParam = (IntPtr)LKey;
            return LKey == '\0';
        }

        /// <summary>
        /// Dialog keys (Enter, Escape, accelerators) are offered to every child until one takes
        /// the message by setting its Result.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(CM_DIALOGKEY)]
        public virtual void CMDialogKey(ref TWMKey Message)
        {
            Broadcast(Message.OriginalMessage);
        }

        [Elrevia.Delphi.MessageMethod(CM_DIALOGCHAR)]
        public virtual void CMDialogChar(ref TWMKey Message)
        {
            Broadcast(Message.OriginalMessage);
        }

        public void Broadcast(TMessage Message)
        {
            for (int I = 0; I < ControlCount; I++)
            {
                TControl LControl = get_Controls(I);
                LControl.get_WindowProc()(ref Message);
                if (Message.Result != IntPtr.Zero)
                    return;
            }
        }

        [Elrevia.Delphi.MessageMethod(CM_TEXTCHANGED)]
        public virtual void CMTextChanged(ref TMessage Message)
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
        }

        [Elrevia.Delphi.MessageMethod(CM_SHOWINGCHANGED)]
        public virtual void CMShowingChanged(ref TMessage Message)
        {
            Windows.SetWindowPos(WindowHandle, IntPtr.Zero, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | (FShowing ? SWP_SHOWWINDOW : SWP_HIDEWINDOW));
        }

        /// <summary>
        /// A control that goes hidden gives up the focus; its window follows through
        /// UpdateControlState.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(CM_VISIBLECHANGED)]
        public override void CMVisibleChanged(ref TMessage Message)
        {
            if (!Visible && FParent != null)
                RemoveFocus(false);
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 || (ControlStyle & TControlStyle.csNoDesignVisible) != 0)
                UpdateControlState();
        }

        [Elrevia.Delphi.MessageMethod(CM_ENABLEDCHANGED)]
        public override void CMEnabledChanged(ref TMessage Message)
        {
            if (!Enabled && FParent != null)
                RemoveFocus(false);
            if (HandleAllocated() && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
                Windows.EnableWindow(WindowHandle, (LongBool)(Enabled ? -1 : 0));
        }

        [Elrevia.Delphi.MessageMethod(CM_COLORCHANGED)]
        public override void CMColorChanged(ref TMessage Message)
        {
            FBrush.Color = Color;
            NotifyControls(CM_PARENTCOLORCHANGED);
            Invalidate();
        }

        /// <summary>
        /// The window gets the new font, and children that follow the parent's font take it.
        /// </summary>
        [Elrevia.Delphi.MessageMethod(CM_FONTCHANGED)]
        public override void CMFontChanged(ref TMessage Message)
        {
            if (HandleAllocated())
                Perform(48, Font.Handle, IntPtr.Zero);    // WM_SETFONT
            NotifyControls(CM_PARENTFONTCHANGED);
            Invalidate();
        }

        [Elrevia.Delphi.MessageMethod(CM_SYSCOLORCHANGE)]
        public virtual void CMSysColorChange(ref TMessage Message)
        {
            Broadcast(Message);
        }

        [Elrevia.Delphi.MessageMethod(CM_CTL3DCHANGED)]
        public virtual void CMCtl3DChanged(ref TMessage Message)
        {
            if (Controls.NewStyleControls)
                RecreateWnd();
            NotifyControls(CM_PARENTCTL3DCHANGED);
        }

        [Elrevia.Delphi.MessageMethod(CM_PARENTCTL3DCHANGED)]
        public virtual void CMParentCtl3DChanged(ref TMessage Message)
        {
            if (FParentCtl3D && FParent != null)
            {
                SetCtl3D(FParent.FCtl3D);
                FParentCtl3D = true;
            }
        }

        [Elrevia.Delphi.MessageMethod(CM_BORDERCHANGED)]
        public virtual void CMBorderChanged(ref TMessage Message)
        {
            if (HandleAllocated())
            {
                Windows.SetWindowPos(WindowHandle, IntPtr.Zero, 0, 0, 0, 0, SWP_NOACTIVATE | SWP_NOZORDER | SWP_NOMOVE | SWP_NOSIZE | SWP_FRAMECHANGED);
                if (Visible)
                    Invalidate();
            }
        }

        /// <summary>
        /// Tells every child a parent property changed, so those that follow the parent take it.
        /// </summary>
        public void NotifyControls(int Msg)
        {
            TMessage LMessage = new TMessage((uint)Msg, IntPtr.Zero, IntPtr.Zero);
            Broadcast(LMessage);
        }
        #endregion

        #region children
        [Browsable(false)]
        public int ControlCount
        {
            get { return (FControls != null ? FControls.Count : 0) + (FWinControls != null ? FWinControls.Count : 0); }
        }

        /// <summary>
        /// Children without a window come first, then the windowed ones.
        /// </summary>
        public TControl get_Controls(int Index)
        {
            int N = FControls != null ? FControls.Count : 0;
            if (Index < N)
                return FControls[Index] as TControl;
            return FWinControls[Index - N] as TControl;
        }

        [Browsable(false)]
        public TControl this[int Index]
        {
            get { return FDockClients[Index] as TControl; }
        }

        /// <summary>
        /// Adopts AControl as a child: it takes the parent's font, colour, hints and bidi mode,
        /// gets its window when the parent shows, and is aligned.
        /// </summary>
        public void InsertControl(TControl AControl)
        {
            AControl.ValidateContainer(this);
            Insert(AControl);
            if ((TComponentHelper.get_ComponentState(AControl) & TComponentState.csReading) == 0)
            {
                AControl.Perform(CM_PARENTCOLORCHANGED, IntPtr.Zero, IntPtr.Zero);
                AControl.Perform(CM_PARENTFONTCHANGED, IntPtr.Zero, IntPtr.Zero);
                AControl.Perform(CM_PARENTSHOWHINTCHANGED, IntPtr.Zero, IntPtr.Zero);
                AControl.Perform(CM_PARENTBIDIMODECHANGED, IntPtr.Zero, IntPtr.Zero);
                AControl.Perform(CM_PARENTBACKGROUNDCHANGED, IntPtr.Zero, IntPtr.Zero);
                if (AControl is TWinControl)
                {
                    AControl.Perform(CM_PARENTCTL3DCHANGED, IntPtr.Zero, IntPtr.Zero);
                    (AControl as TWinControl).UpdateControlState();
                }
                else if (HandleAllocated())
                    AControl.Invalidate();
                AlignControl(AControl);
            }
        }

        /// <summary>
        /// Lets AControl go: a windowed child loses focus and its window, one without a window is
        /// painted away, and the rest are aligned again.
        /// </summary>
        public void RemoveControl(TControl AControl)
        {
            if (AControl is TWinControl)
            {
                TWinControl LControl = AControl as TWinControl;
                LControl.RemoveFocus(true);
                LControl.DestroyHandle();
            }
            else if (HandleAllocated())
                AControl.InvalidateControl(AControl.Visible, false);
            Remove(AControl);
            Realign();
        }

        internal void Insert(TControl AControl)
        {
            if (AControl != null)
            {
                if (AControl is TWinControl)
                {
                    Controls.ListAdd(ref FWinControls, AControl);
                    Controls.ListAdd(ref FTabList, AControl);
                }
                else
                    Controls.ListAdd(ref FControls, AControl);
                AControl.FParent = this;
            }
        }

        internal void Remove(TControl AControl)
        {
            if (AControl is TWinControl)
            {
                Controls.ListRemove(ref FTabList, AControl);
                Controls.ListRemove(ref FWinControls, AControl);
            }
            else
                Controls.ListRemove(ref FControls, AControl);
            AControl.FParent = null;
        }

        public bool ContainsControl(TControl Control)
        {
            while (Control != null && Control != this)
                Control = Control.Parent;
            return Control != null;
        }

        /// <summary>
        /// The topmost child under Pos (client coordinates), searching children without a window
        /// and, with AllowWinControls, windowed ones; AllLevels goes on into the child found.
        /// </summary>
        public TControl ControlAtPos([In] TPoint Pos, bool AllowDisabled, [DefaultParameterValue(false)] bool AllowWinControls, [DefaultParameterValue(false)] bool AllLevels)
        {
            TControl LResult = null;
            if (AllowWinControls && FWinControls != null)
                for (int I = FWinControls.Count - 1; I >= 0 && LResult == null; I--)
                    if (Hits(FWinControls[I] as TControl, Pos, AllowDisabled))
                        LResult = FWinControls[I] as TControl;
            if (LResult == null && FControls != null)
                for (int I = FControls.Count - 1; I >= 0 && LResult == null; I--)
                    if (Hits(FControls[I] as TControl, Pos, AllowDisabled))
                        LResult = FControls[I] as TControl;
            if (AllLevels && LResult is TWinControl)
            {
                TControl LInner = (LResult as TWinControl).ControlAtPos(Types.Point(Pos.X - LResult.Left, Pos.Y - LResult.Top), AllowDisabled, true, true);
                if (LInner != null)
                    LResult = LInner;
            }
            return LResult;
        }

        /// <summary>
        /// A child is hit when it shows, takes the point by CM_HITTEST and is enabled (or
        /// disabled ones are allowed).
        /// </summary>
        private static bool Hits(TControl AControl, TPoint Pos, bool AllowDisabled)
        {
            TPoint P = Types.Point(Pos.X - AControl.Left, Pos.Y - AControl.Top);
            return AControl.Visible && (AControl.Enabled || AllowDisabled) && Types.PtInRect(AControl.ClientRect, P) && AControl.Perform(45066, IntPtr.Zero, (IntPtr)((P.Y << 16) | (P.X & 0xFFFF))) != IntPtr.Zero;    // CM_HITTEST
        }

        /// <summary>
        /// A child may be shown only when this control can be: the request goes up the chain.
        /// </summary>
        protected internal virtual void ShowControl(TControl AControl)
        {
            if (FParent != null)
                FParent.ShowControl(this);
        }
        #endregion

        #region showing
        /// <summary>
        /// True while the window is visible on screen as far as the control knows: itself and
        /// every parent up to the top are showing.
        /// </summary>
        [Browsable(false)]
        public bool Showing
        {
            get { return FShowing; }
        }

        /// <summary>
        /// Works out whether the control must be showing now (visible, not being read, parent
        /// showing), makes the window when it must and tells it; children follow.
        /// </summary>
        protected internal void UpdateShowing()
        {
            bool LShow = (FVisible || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && (ControlStyle & TControlStyle.csNoDesignVisible) == 0) && (ControlState & TControlState.csReadingState) == 0;
            if (LShow)
            {
                if (WindowHandle == IntPtr.Zero)
                    CreateHandle();
                for (int I = 0; FWinControls != null && I < FWinControls.Count; I++)
                    (FWinControls[I] as TWinControl).UpdateShowing();
            }
            if (WindowHandle != IntPtr.Zero && FShowing != LShow)
            {
                FShowing = LShow;
                try
                {
                    Perform(CM_SHOWINGCHANGED, IntPtr.Zero, IntPtr.Zero);
                }
                catch
                {
                    FShowing = !LShow;
                    throw;
                }
                if (!FShowing)
                    for (int I = 0; FWinControls != null && I < FWinControls.Count; I++)
                        (FWinControls[I] as TWinControl).UpdateShowing();
            }
        }

        /// <summary>
        /// Showing is only worked out when every parent up the chain shows and the top one is a
        /// form; otherwise the parent's own showing will reach this control later.
        /// </summary>
        protected internal void UpdateControlState()
        {
            TWinControl LControl = this;
            while (LControl.FParent != null)
            {
                LControl = LControl.FParent;
                if (!LControl.Showing)
                    return;
            }
            if (LControl is TCustomForm)
                UpdateShowing();
        }

        /// <summary>
        /// After loading, a control that was read into an existing parent is shown, and the
        /// children laid out, now that all their properties are known.
        /// </summary>
        protected internal override void Loaded()
        {
            base.Loaded();
            if (WindowHandle != IntPtr.Zero)
                UpdateBounds();
            if (FParent != null)
                UpdateControlState();
            Realign();
        }

        protected internal override void ReadState(TReader Reader)
        {
            DisableAlign();
            try
            {
                base.ReadState(Reader);
            }
            finally
            {
                EnableAlign();
            }
        }
        #endregion

        #region bounds and alignment
        /// <summary>
        /// With a window, the window is moved (its WM_SIZE then aligns the children and reports
        /// the resize); otherwise only the fields change, and the window takes them when it is
        /// made.
        /// </summary>
        public override void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
        {
            if (CheckNewSize(ref AWidth, ref AHeight) && (ALeft != FLeft || ATop != FTop || AWidth != FWidth || AHeight != FHeight))
            {
                FLeft = ALeft;
                FTop = ATop;
                FWidth = AWidth;
                FHeight = AHeight;
                if (HandleAllocated())
                    Windows.SetWindowPos(WindowHandle, IntPtr.Zero, ALeft, ATop, AWidth, AHeight, SWP_NOZORDER | SWP_NOACTIVATE);
                UpdateAnchorRules();
                UpdateExplicitBounds();
                RequestAlign();
            }
        }

        /// <summary>
        /// Reads the window's place back into the fields (a child's in its parent's client
        /// coordinates).
        /// </summary>
        protected internal void UpdateBounds()
        {
            TRect LRect;
            Windows.GetWindowRect(WindowHandle, out LRect);
            // A top-level window's place is in screen coordinates already (its GetParent would be
            // its owner).
            if (((long)Windows.GetWindowLong(WindowHandle, GWL_STYLE) & WS_CHILD) != 0)
                Windows.MapWindowPoints(IntPtr.Zero, Windows.GetParent(WindowHandle), ref LRect, 2);
            if (LRect.Left != FLeft || LRect.Top != FTop || LRect.Right - LRect.Left != FWidth || LRect.Bottom - LRect.Top != FHeight)
                UpdateBoundsRect(LRect);
        }

        protected internal override TRect GetClientRect()
        {
            if (HandleAllocated())
            {
                TRect LRect;
                Windows.GetClientRect(WindowHandle, out LRect);
                return LRect;
            }
            return base.GetClientRect();
        }

        protected internal override TPoint GetClientOrigin()
        {
            TPoint LPoint = Types.Point(0, 0);
            Windows.ClientToScreen(Handle, ref LPoint);
            return LPoint;
        }

        /// <summary>
        /// The room left to aligned children; descendants take out their own decoration (tabs,
        /// borders).
        /// </summary>
        protected internal virtual void AdjustClientRect(ref TRect Rect)
        {
            int B = (int)FBorderWidth;
            Rect = Types.Rect(Rect.Left + B, Rect.Top + B, Rect.Right - B, Rect.Bottom - B);
        }

        public void DisableAlign()
        {
            FAlignLevel++;
        }

        /// <summary>
        /// The last EnableAlign catches up on alignment asked for in between.
        /// </summary>
        public void EnableAlign()
        {
            FAlignLevel--;
            if (FAlignLevel == 0 && (ControlState & TControlState.csAlignmentNeeded) != 0)
                Realign();
        }

        public bool AlignDisabled()
        {
            return FAlignLevel != 0;
        }

        public void Realign()
        {
            AlignControl(null);
        }

        /// <summary>
        /// Lays the children out again (AControl is the one that moved, which keeps its place
        /// among equally aligned ones). Without a window there is no client area yet: the
        /// window's first WM_SIZE aligns. Deferred while alignment is disabled or the control is
        /// loading.
        /// </summary>
        protected internal void AlignControl(TControl AControl)
        {
            if (!HandleAllocated() || (TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) != 0)
                return;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0 || AlignDisabled())
            {
                FControlState |= TControlState.csAlignmentNeeded;
                return;
            }
            DisableAlign();
            try
            {
                TRect LRect = GetClientRect();
                AlignControls(AControl, ref LRect);
            }
            finally
            {
                FControlState &= ~TControlState.csAlignmentNeeded;
                FAlignLevel--;
            }
        }

        /// <summary>
        /// Docks the children in Rect in the order top, bottom, left, right, client: each aligned
        /// child takes a strip off the remaining rectangle (with its margins when
        /// AlignWithMargins). Children aligned alNone that are anchored right or bottom then keep
        /// their distance to those edges; alCustom ones keep their bounds.
        /// </summary>
        protected internal virtual void AlignControls(TControl AControl, ref TRect Rect)
        {
            AdjustClientRect(ref Rect);
            TRect LWhole = Rect;
            foreach (TAlign LAlign in new[] { TAlign.alTop, TAlign.alBottom, TAlign.alLeft, TAlign.alRight, TAlign.alClient, TAlign.alNone })
                foreach (TControl C in AlignList(AControl, LAlign))
                    AlignOne(C, ref Rect, LWhole);
        }

        /// <summary>
        /// The visible children aligned to Align, in the order of their position along that side
        /// (the moved control first among equals); alNone only lists those whose anchors need work.
        /// </summary>
        private System.Collections.Generic.List<TControl> AlignList(TControl AControl, TAlign Align)
        {
            var LList = new System.Collections.Generic.List<TControl>();
            for (int I = 0; I < ControlCount; I++)
            {
                TControl C = get_Controls(I);
                if (C.Align == Align && (C.Visible || (TComponentHelper.get_ComponentState(C) & TComponentState.csDesigning) != 0 && (C.ControlStyle & TControlStyle.csNoDesignVisible) == 0)
                    && (Align != TAlign.alNone || C.Anchors != (TAnchors.akLeft | TAnchors.akTop)))
                    LList.Add(C);
            }
            LList.Sort((A, B) =>
            {
                int LA = AlignKey(A, Align), LB = AlignKey(B, Align);
                if (LA != LB)
                    return LA.CompareTo(LB);
                return A == AControl ? -1 : B == AControl ? 1 : ControlIndex(A).CompareTo(ControlIndex(B));
            });
            return LList;
        }

        private int ControlIndex(TControl C)
        {
            for (int I = 0; I < ControlCount; I++)
                if (get_Controls(I) == C)
                    return I;
            return -1;
        }

        private static int AlignKey(TControl C, TAlign Align)
        {
            switch (Align)
            {
                case TAlign.alTop: return C.Top;
                case TAlign.alBottom: return -(C.Top + C.Height);
                case TAlign.alLeft: return C.Left;
                case TAlign.alRight: return -(C.Left + C.Width);
                default: return 0;
            }
        }

        private void AlignOne(TControl C, ref TRect Rect, TRect Whole)
        {
            TMargins M = C.Margins;
            bool LWithMargins = C.AlignWithMargins;
            int ML = LWithMargins ? (int)M.Left : 0, MT = LWithMargins ? (int)M.Top : 0, MR = LWithMargins ? (int)M.Right : 0, MB = LWithMargins ? (int)M.Bottom : 0;
            int L = C.Left, T = C.Top, W = C.Width, H = C.Height;
            switch (C.Align)
            {
                case TAlign.alTop:
                    L = Rect.Left + ML; T = Rect.Top + MT; W = Rect.Right - Rect.Left - ML - MR;
                    Rect.Top += H + MT + MB;
                    break;
                case TAlign.alBottom:
                    L = Rect.Left + ML; T = Rect.Bottom - H - MB; W = Rect.Right - Rect.Left - ML - MR;
                    Rect.Bottom -= H + MT + MB;
                    break;
                case TAlign.alLeft:
                    L = Rect.Left + ML; T = Rect.Top + MT; H = Rect.Bottom - Rect.Top - MT - MB;
                    Rect.Left += W + ML + MR;
                    break;
                case TAlign.alRight:
                    L = Rect.Right - W - MR; T = Rect.Top + MT; H = Rect.Bottom - Rect.Top - MT - MB;
                    Rect.Right -= W + ML + MR;
                    break;
                case TAlign.alClient:
                    L = Rect.Left + ML; T = Rect.Top + MT; W = Rect.Right - Rect.Left - ML - MR; H = Rect.Bottom - Rect.Top - MT - MB;
                    break;
                case TAlign.alNone:
                    AnchorPosition(C, Whole, ref L, ref T, ref W, ref H);
                    break;
            }
            if (W < 0) W = 0;
            if (H < 0) H = 0;
            if (L != C.Left || T != C.Top || W != C.Width || H != C.Height)
            {
                // Layout is no explicit choice: the anchor rules and explicit bounds stay.
                C.FAnchorMove = true;
                C.FControlState |= TControlState.csAligning;
                try
                {
                    C.SetBounds(L, T, W, H);
                }
                finally
                {
                    C.FAnchorMove = false;
                    C.FControlState &= ~TControlState.csAligning;
                }
            }
        }

        /// <summary>
        /// Moves an unaligned child by its anchor rules once the parent has a size other than the
        /// one the rules were recorded against: akRight alone keeps the distance to the right
        /// edge, akLeft with akRight stretches the width, neither keeps the centre; the same for
        /// the vertical axis.
        /// </summary>
        private static void AnchorPosition(TControl C, TRect Whole, ref int L, ref int T, ref int W, ref int H)
        {
            TPoint LSize = C.FOriginalParentSize;
            if (LSize.X == 0 && LSize.Y == 0)
                return;
            int LParentW = Whole.Right - Whole.Left, LParentH = Whole.Bottom - Whole.Top;
            TAnchors A = C.Anchors;
            if (LSize.X != 0 && (A & (TAnchors.akLeft | TAnchors.akRight)) != TAnchors.akLeft)
            {
                if ((A & TAnchors.akRight) == 0)
                    L = C.FAnchorRules.X * LParentW / LSize.X - W / 2;
                else if ((A & TAnchors.akLeft) != 0)
                    W = LParentW - (LSize.X - C.FAnchorRules.X);
                else
                    L = LParentW - (LSize.X - C.FAnchorRules.X);
            }
            if (LSize.Y != 0 && (A & (TAnchors.akTop | TAnchors.akBottom)) != TAnchors.akTop)
            {
                if ((A & TAnchors.akBottom) == 0)
                    T = C.FAnchorRules.Y * LParentH / LSize.Y - H / 2;
                else if ((A & TAnchors.akTop) != 0)
                    H = LParentH - (LSize.Y - C.FAnchorRules.Y);
                else
                    T = LParentH - (LSize.Y - C.FAnchorRules.Y);
            }
        }

        /// <summary>
        /// The parent size anchor rules are measured against: the client size, or the bounds
        /// while there is no window yet.
        /// </summary>
        protected internal virtual void UpdateControlOriginalParentSize(TControl AControl, ref TPoint AOriginalParentSize)
        {
            TRect LRect = GetClientRect();
            AdjustClientRect(ref LRect);
            AOriginalParentSize.X = LRect.Right - LRect.Left;
            AOriginalParentSize.Y = LRect.Bottom - LRect.Top;
        }

        /// <summary>
        /// A windowed control changes its place in the z order through its window.
        /// </summary>
        protected internal override void SetZOrder(bool TopMost)
        {
            if (FParent != null)
            {
                TList L = FParent.FWinControls;
                L.Remove(this);
                if (TopMost)
                    L.Add(this);
                else
                    L.Insert(0, this);
                if (HandleAllocated())
                    Windows.SetWindowPos(WindowHandle, TopMost ? IntPtr.Zero : (IntPtr)1, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE);
            }
        }

        [return: THandle]
        protected internal override IntPtr GetDeviceContext([THandle] ref IntPtr WindowHandle)
        {
            WindowHandle = Handle;
            return Windows.GetDC(WindowHandle);
        }

        [return: THandle]
        protected internal override IntPtr GetDeviceContext(ref THwndWrapper WindowHandle)
        {
            WindowHandle = FHandle;
            return Windows.GetDC(Handle);
        }

        public override void Invalidate()
        {
            if (HandleAllocated())
            {
                TRect LRect = ClientRect;
                Windows.InvalidateRect(WindowHandle, ref LRect, (LongBool)((ControlStyle & TControlStyle.csOpaque) == 0 ? -1 : 0));
            }
        }

        public override void Update()
        {
            if (HandleAllocated())
                Windows.UpdateWindow(WindowHandle);
        }

        public override void Repaint()
        {
            Invalidate();
            Update();
        }
        #endregion

        #region focus
        [Browsable(false)]
        public bool Focused()
        {
            return WindowHandle != IntPtr.Zero && Windows.GetFocus() == WindowHandle;
        }

        /// <summary>
        /// Only a control whose form and every parent are visible and enabled can take the focus.
        /// </summary>
        public virtual bool CanFocus()
        {
            TCustomForm LForm = Forms.GetParentForm(this, true);
            if (LForm == null || !LForm.Visible || !LForm.Enabled)
                return false;
            for (TWinControl C = this; C != LForm; C = C.FParent)
                if (C == null || !C.Visible || !C.Enabled)
                    return false;
            return true;
        }

        /// <summary>
        /// The form decides which of its controls is active; a control outside any form cannot
        /// take the focus (ValidParentForm raises).
        /// </summary>
        public virtual void SetFocus()
        {
            TCustomForm LForm = Forms.GetParentForm(this, true);
            if (LForm != null)
                LForm.FocusControl(this);
            else
                Forms.ValidParentForm(this, true);
        }

        /// <summary>
        /// A control that goes away or hides must not stay its form's active control.
        /// </summary>
        internal void RemoveFocus(bool Removing)
        {
            TCustomForm LForm = Forms.GetParentForm(this, true);
            if (LForm != null)
                LForm.DefocusControl(this, Removing);
        }

        protected internal virtual void FocusChanged(TWinControl NewFocusControl)
        {
            for (int I = 0; I < ControlCount; I++)
                if (get_Controls(I) is TWinControl)
                    (get_Controls(I) as TWinControl).FocusChanged(NewFocusControl);
        }

        void IWinControl.FocusChanged(TWinControl NewFocusControl)
        {
            FocusChanged(NewFocusControl);
        }

        /// <summary>
        /// The next (or previous) tab stop after CurControl among the descendants, wrapping round.
        /// </summary>
        public TWinControl FindNextControl(TWinControl CurControl, bool GoForward, bool CheckTabStop, bool CheckParent)
        {
            var LList = new System.Collections.Generic.List<TWinControl>();
            GetTabOrderList(LList);
            int N = LList.Count;
            if (N == 0)
                return null;
            int I = LList.IndexOf(CurControl);
            if (I < 0)
                I = GoForward ? N - 1 : 0;
            for (int K = 0; K < N; K++)
            {
                I = GoForward ? (I + 1) % N : (I + N - 1) % N;
                TWinControl C = LList[I];
                if ((!CheckTabStop || C.TabStop) && (!CheckParent || C.FParent == this) && C.CanFocus())
                    return C;
            }
            return null;
        }

        private void GetTabOrderList(System.Collections.Generic.List<TWinControl> List)
        {
            for (int I = 0; FTabList != null && I < FTabList.Count; I++)
            {
                TWinControl C = FTabList[I] as TWinControl;
                List.Add(C);
                C.GetTabOrderList(List);
            }
        }

        /// <summary>
        /// Makes the first tab stop among the descendants (else the first control that can take
        /// the focus) its form's active control.
        /// </summary>
        public void SelectFirst()
        {
            TCustomForm LForm = Forms.GetParentForm(this, true);
            if (LForm != null)
            {
                TWinControl LControl = FindNextControl(null, true, true, false) ?? FindNextControl(null, true, false, false);
                if (LControl != null)
                    LForm.ActiveControl = LControl;
            }
        }

        public void SelectNext(TWinControl CurControl, bool GoForward, bool CheckTabStop)
        {
            TWinControl LControl = FindNextControl(CurControl, GoForward, CheckTabStop, !CheckTabStop);
            if (LControl != null)
                LControl.SetFocus();
        }

        void IWinControl.SelectNext(TWinControl CurControl, bool GoForward, bool CheckTabStop)
        {
            SelectNext(CurControl, GoForward, CheckTabStop);
        }

        public bool TabStop
        {
            get { return FTabStop; }
            set
            {
                if (FTabStop != value)
                {
                    FTabStop = value;
                    Perform(CM_TABSTOPCHANGED, IntPtr.Zero, IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// The place in the parent's tab order; -1 until the control has a parent.
        /// </summary>
        public TTabOrder TabOrder
        {
            get { return (TTabOrder)(FParent != null && FParent.FTabList != null ? FParent.FTabList.IndexOf(this) : FTabOrder); }
            set
            {
                int LValue = (int)value;
                if (FParent == null || FParent.FTabList == null)
                {
                    FTabOrder = LValue;
                    return;
                }
                TList L = FParent.FTabList;
                if (LValue < 0 || LValue >= L.Count)
                    LValue = L.Count - 1;
                L.Remove(this);
                L.Insert(LValue, this);
            }
        }
        #endregion

        #region docking
        [Browsable(false)]
        public int DockClientCount
        {
            get { return FDockClients != null ? FDockClients.Count : 0; }
        }

        /// <summary>
        /// A dock site is known to the drag code, which looks for sites under the mouse.
        /// </summary>
        public bool DockSite
        {
            get { return FDockSite; }
            set
            {
                if (FDockSite != value)
                {
                    FDockSite = value;
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
                    {
                        Controls.RegisterDockSite(this, value);
                        if (!value)
                            FDockManager = null;
                        else if (FUseDockManager && FDockManager == null)
                            FDockManager = CreateDockManager();
                    }
                }
            }
        }

        [Browsable(false)]
        public bool UseDockManager
        {
            get { return FUseDockManager; }
            set
            {
                if (FUseDockManager != value)
                {
                    FUseDockManager = value;
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
                        FDockManager = value && FDockSite ? CreateDockManager() : null;
                }
            }
        }

        [Browsable(false)]
        public IDockManager DockManager
        {
            get { return FDockManager; }
            set { FDockManager = value; }
        }

        protected internal virtual IDockManager CreateDockManager()
        {
            return Controls.DefaultDockTreeClass.CreateInstance(this) as IDockManager;
        }

        /// <summary>
        /// Takes a dropped dock client: the client docks at the drop point with its dock size, or
        /// where the dock manager puts it.
        /// </summary>
        protected internal virtual void DockDrop(TDragDockObject Source, int X, int Y)
        {
            if (FDockManager != null)
                FDockManager.BeginUpdate();
            try
            {
                Source.Control.FControlState |= TControlState.csDocking;
                DockClient(Source, Types.Point(X, Y));
                if (FOnDockDrop != null)
                    FOnDockDrop(this, Source, X, Y);
            }
            finally
            {
                Source.Control.FControlState &= ~TControlState.csDocking;
                if (FDockManager != null)
                    FDockManager.EndUpdate();
            }
        }

        /// <summary>
        /// Docks the client into this site: the dock manager gets it at the drop side, or it goes
        /// to the drop point at its docked size. Returns 1 when docked.
        /// </summary>
        protected internal virtual int DockClient(TDragDockObject DockSource, TPoint MousePos)
        {
            TControl LClient = DockSource.Control;
            TRect LRect;
            if (FUseDockManager && FDockManager != null)
            {
                LRect = Types.Bounds(0, 0, LClient.Width, LClient.Height);
                LClient.Dock(this, LRect);
                FDockManager.InsertControl(LClient, DockSource.DropAlign, DockSource.DropOnControl);
            }
            else
            {
                TPoint P = ScreenToClient(DockSource.DockRect.TopLeft);
                LRect = Types.Bounds(P.X, P.Y, DockSource.DockRect.Right - DockSource.DockRect.Left, DockSource.DockRect.Bottom - DockSource.DockRect.Top);
                LClient.Dock(this, LRect);
            }
            if (LClient.Parent == this)
                LClient.Visible = true;
            return 1;
        }

        protected internal virtual void DockOver(TDragDockObject Source, int X, int Y, TDragState State, ref bool Accept)
        {
            if (State == TDragState.dsDragMove)
                PositionDockRect(Source);
            DoDockOver(Source, X, Y, State, ref Accept);
        }

        protected internal virtual void DoDockOver(TDragDockObject Source, int X, int Y, TDragState State, ref bool Accept)
        {
            if (FOnDockOver != null)
                FOnDockOver(this, Source, X, Y, State, ref Accept);
        }

        /// <summary>
        /// Asks whether Client may dock here and where it would land (InfluenceRect, the site's
        /// screen rectangle by default).
        /// </summary>
        protected internal virtual void GetSiteInfo(TControl Client, ref TRect InfluenceRect, TPoint MousePos, ref bool CanDock)
        {
            Windows.GetWindowRect(Handle, out InfluenceRect);
            InfluenceRect = Types.Rect(InfluenceRect.Left - 10, InfluenceRect.Top - 10, InfluenceRect.Right + 10, InfluenceRect.Bottom + 10);
            if (FOnGetSiteInfo != null)
                FOnGetSiteInfo(this, Client, ref InfluenceRect, MousePos, ref CanDock);
        }

        /// <summary>
        /// A site qualifies when it is not the client nor inside it.
        /// </summary>
        protected internal virtual bool IsQualifyingSite(TControl Client)
        {
            return Client != this && !(Client is TWinControl && (Client as TWinControl).ContainsControl(this));
        }

        protected internal virtual void DoAddDockClient(TControl Client, [In] TRect ARect)
        {
            Client.Parent = this;
        }

        protected internal virtual void DoRemoveDockClient(TControl Client)
        {
            if (FDockManager != null)
                FDockManager.RemoveControl(Client);
        }

        /// <summary>
        /// The site may refuse to let Client go (OnUnDock); letting go removes it from the site.
        /// </summary>
        protected internal virtual bool DoUnDock(TWinControl NewTarget, TControl Client)
        {
            bool LAllow = true;
            if (FOnUnDock != null)
                FOnUnDock(this, Client, NewTarget, ref LAllow);
            if (LAllow)
                LAllow = UndockClient(NewTarget, Client);
            return LAllow;
        }

        protected internal virtual bool UndockClient(TControl NewTarget, TControl Client)
        {
            if (FDockManager != null && NewTarget != this)
                FDockManager.RemoveControl(Client);
            return true;
        }

        /// <summary>
        /// Without a dock manager a site cannot swap clients in place: Client just docks into
        /// NewDockSite.
        /// </summary>
        protected internal virtual bool DockReplaceDockClient(TControl Client, TWinControl NewDockSite, TControl DropControl, TAlign ControlSide, TControl ReplacementClient)
        {
            return Client.ManualDock(NewDockSite, DropControl, ControlSide);
        }
        #endregion

        #region properties
        public TBrush Brush
        {
            get { return FBrush; }
        }

        /// <summary>
        /// While true, the control's background is the parent's (csParentBackground).
        /// </summary>
        public bool ParentBackground
        {
            get { return (ControlStyle & TControlStyle.csParentBackground) != 0; }
            set
            {
                if (ParentBackground != value)
                {
                    if (value)
                        ControlStyle |= TControlStyle.csParentBackground;
                    else
                        ControlStyle &= ~TControlStyle.csParentBackground;
                    Invalidate();
                }
            }
        }

        public bool Ctl3D
        {
            get { return FCtl3D; }
            set { SetCtl3D(value); }
        }

        internal void SetCtl3D(bool Value)
        {
            if (FCtl3D != Value)
            {
                FCtl3D = Value;
                FParentCtl3D = false;
                Perform(CM_CTL3DCHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        public bool stored_Ctl3D()
        {
            return !FParentCtl3D;
        }

        public bool DoubleBuffered
        {
            get { return FDoubleBuffered; }
            set
            {
                if (FDoubleBuffered != value)
                {
                    FDoubleBuffered = value;
                    FParentDoubleBuffered = false;
                    Invalidate();
                }
            }
        }

        public bool stored_DoubleBuffered()
        {
            return !FParentDoubleBuffered;
        }

        public bool ParentDoubleBuffered
        {
            get { return FParentDoubleBuffered; }
            set
            {
                FParentDoubleBuffered = value;
                if (value && FParent != null)
                    FDoubleBuffered = FParent.FDoubleBuffered;
            }
        }

        public TBorderWidth BorderWidth
        {
            get { return FBorderWidth; }
            set
            {
                if (FBorderWidth != value)
                {
                    FBorderWidth = value;
                    Perform(CM_BORDERCHANGED, IntPtr.Zero, IntPtr.Zero);
                    Realign();
                }
            }
        }

        public TBevelKind BevelKind
        {
            get { return FBevelKind; }
            set { if (FBevelKind != value) { FBevelKind = value; Perform(CM_BORDERCHANGED, IntPtr.Zero, IntPtr.Zero); } }
        }

        public TBevelEdges BevelEdges
        {
            get { return FBevelEdges; }
            set { if (FBevelEdges != value) { FBevelEdges = value; Perform(CM_BORDERCHANGED, IntPtr.Zero, IntPtr.Zero); } }
        }

        public TBevelCut BevelInner
        {
            get { return FBevelInner; }
            set { if (FBevelInner != value) { FBevelInner = value; Perform(CM_BORDERCHANGED, IntPtr.Zero, IntPtr.Zero); } }
        }

        public TBevelCut BevelOuter
        {
            get { return FBevelOuter; }
            set { if (FBevelOuter != value) { FBevelOuter = value; Perform(CM_BORDERCHANGED, IntPtr.Zero, IntPtr.Zero); } }
        }

        public TBevelWidth BevelWidth
        {
            get { return FBevelWidth; }
            set { if (FBevelWidth != value) { FBevelWidth = value; Perform(CM_BORDERCHANGED, IntPtr.Zero, IntPtr.Zero); } }
        }

        public TNotifyEvent get_OnEnter() { return FOnEnter; }
        public void set_OnEnter(TNotifyEvent Value) { FOnEnter = Value; }
        public event TNotifyEvent OnEnter { add { set_OnEnter(value); } remove { if (get_OnEnter() == value) set_OnEnter(null); } }

        public TNotifyEvent get_OnExit() { return FOnExit; }
        public void set_OnExit(TNotifyEvent Value) { FOnExit = Value; }
        public event TNotifyEvent OnExit { add { set_OnExit(value); } remove { if (get_OnExit() == value) set_OnExit(null); } }

        public TKeyEvent get_OnKeyDown() { return FOnKeyDown; }
        public void set_OnKeyDown(TKeyEvent Value) { FOnKeyDown = Value; }
        public event TKeyEvent OnKeyDown { add { set_OnKeyDown(value); } remove { if (get_OnKeyDown() == value) set_OnKeyDown(null); } }

        public TKeyEvent get_OnKeyUp() { return FOnKeyUp; }
        public void set_OnKeyUp(TKeyEvent Value) { FOnKeyUp = Value; }
        public event TKeyEvent OnKeyUp { add { set_OnKeyUp(value); } remove { if (get_OnKeyUp() == value) set_OnKeyUp(null); } }

        public TKeyPressEvent get_OnKeyPress() { return FOnKeyPress; }
        public void set_OnKeyPress(TKeyPressEvent Value) { FOnKeyPress = Value; }
        public event TKeyPressEvent OnKeyPress { add { set_OnKeyPress(value); } remove { if (get_OnKeyPress() == value) set_OnKeyPress(null); } }

        public TDockDropEvent get_OnDockDrop() { return FOnDockDrop; }
        public void set_OnDockDrop(TDockDropEvent Value) { FOnDockDrop = Value; }
        public event TDockDropEvent OnDockDrop { add { set_OnDockDrop(value); } remove { if (get_OnDockDrop() == value) set_OnDockDrop(null); } }

        public TDockOverEvent get_OnDockOver() { return FOnDockOver; }
        public void set_OnDockOver(TDockOverEvent Value) { FOnDockOver = Value; }
        public event TDockOverEvent OnDockOver { add { set_OnDockOver(value); } remove { if (get_OnDockOver() == value) set_OnDockOver(null); } }

        public TGetSiteInfoEvent get_OnGetSiteInfo() { return FOnGetSiteInfo; }
        public void set_OnGetSiteInfo(TGetSiteInfoEvent Value) { FOnGetSiteInfo = Value; }
        public event TGetSiteInfoEvent OnGetSiteInfo { add { set_OnGetSiteInfo(value); } remove { if (get_OnGetSiteInfo() == value) set_OnGetSiteInfo(null); } }

        public TUnDockEvent get_OnUnDock() { return FOnUnDock; }
        public void set_OnUnDock(TUnDockEvent Value) { FOnUnDock = Value; }
        public event TUnDockEvent OnUnDock { add { set_OnUnDock(value); } remove { if (get_OnUnDock() == value) set_OnUnDock(null); } }
        #endregion

        static TWinControl()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Controls).TypeHandle);
        }

        /// <summary>
        /// The class reference of windowed controls; a floating dock site's class is one.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class DockSiteClass : TControl.ControlClass
        {
            public static new TWinControl.DockSiteClass Instance;

            public DockSiteClass()
            {
                FInstanceTypeHandle = typeof(TWinControl).TypeHandle;
                FClassParent = TControl.ControlClass.Instance;
            }

            static DockSiteClass()
            {
                Instance = new TWinControl.DockSiteClass();
                RuntimeHelpers.RunClassConstructor(typeof(TWinControl).TypeHandle);
            }

            public override object CreateControl(Component AOwner)
            {
                return new TWinControl(AOwner);
            }
        }
    }
}
