namespace Elrevia.Vcl
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Elrevia.Delphi;
    using Elrevia.Vcl.Units;

    /// <summary>
    /// Owns the forms, knows the main form, and runs the message loop: Run shows the main form
    /// and dispatches messages until Terminate (closing the main form) posts WM_QUIT.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Forms")]
    public class TApplication : Component, IDisposable
    {
        internal IntPtr FHandle;
        internal bool FHandleCreated;
        internal bool FAppIconic;
        internal bool FRunning;
        internal bool FTerminate;
        internal bool FShowHint;
        internal bool FAutoDragDocking = true;
        internal string FTitle = "";
        internal TForm FMainForm;
        internal THintWindow FHintWindow;
        internal TControl FHintControl;
        internal TIcon FIcon;
        internal IntPtr FTestLib;
        internal TList FWindowHooks;
        internal TExceptionEvent FOnException;
        protected internal bool Disposed_;

        public TApplication(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            FWindowHooks = new TList();
        }

        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                ShowHint = false;
                FWindowHooks.Free();
                base.Dispose();
                Disposed_ = true;
            }
        }

        public void Free() { TObjectHelper.Free(this); }

        public void Destroying() { TComponentHelper.Destroying(this); }

        public void DestroyComponents() { TComponentHelper.DestroyComponents(this); }

        /// <summary>
        /// Nothing is left to do by now: Controls' initialization made Application and Screen, and
        /// no unit here registers a start-up procedure to run.
        /// </summary>
        public void Initialize() { }

        public string Title { get { return FTitle; } set { FTitle = value; } }

        /// <summary>
        /// The application's own window. None is made here (the forms are top-level windows
        /// themselves), so it is zero, which every caller tests for.
        /// </summary>
        [THandle]
        public IntPtr Handle { get { return FHandle; } }

        public TForm MainForm { get { return FMainForm; } }

        public bool Terminated { get { return FTerminate; } }

        public bool AutoDragDocking { get { return FAutoDragDocking; } set { FAutoDragDocking = value; } }

        /// <summary>
        /// Creates a form owned by the application and stores it in Reference. The first form
        /// created becomes the main form.
        /// </summary>
        public void CreateForm(TForm.FormClassRegistry InstanceClass, ref object Reference)
        {
            object Instance = InstanceClass.CreateInstance(this);
            Reference = Instance;
            if (FMainForm == null && Instance is TForm)
                FMainForm = Instance as TForm;
        }

        public void Run()
        {
            FRunning = true;
            try
            {
                if (FMainForm != null)
                {
                    FMainForm.Show();
                    while (!FTerminate)
                        HandleMessage();
                }
            }
            finally
            {
                FRunning = false;
            }
        }

        /// <summary>
        /// Waits for the next message and dispatches it; WM_QUIT ends the application instead.
        /// </summary>
        public void HandleMessage()
        {
            tagMSG Msg;
            if ((int)Windows.GetMessage(out Msg, IntPtr.Zero, 0, 0) <= 0)
                FTerminate = true;
            else
                DispatchOne(ref Msg);
        }

        /// <summary>
        /// Dispatches every message already queued, without waiting.
        /// </summary>
        public void ProcessMessages()
        {
            tagMSG Msg;
            while (!FTerminate && (int)Windows.PeekMessage(out Msg, IntPtr.Zero, 0, 0, 1) != 0)
            {
                if (Msg.message == 0x0012)
                    FTerminate = true;
                else
                    DispatchOne(ref Msg);
            }
        }

        internal void DispatchOne(ref tagMSG Msg)
        {
            if (!IsHintMsg(ref Msg))
            {
                Windows.TranslateMessage(ref Msg);
                Windows.DispatchMessage(ref Msg);
            }
        }

        public void Terminate()
        {
            Windows.PostQuitMessage(0);
        }

        /// <summary>
        /// Hands the exception in System.ExceptObject to OnException, or shows its message.
        /// </summary>
        public void HandleException(object Sender)
        {
            object E = Elrevia.Delphi.Units.System.ExceptObject;
            if (!(E is Exception))
                return;
            if (FOnException != null)
                FOnException(Sender, E as Exception);
            else
                Windows.MessageBox(FMainForm != null && FMainForm.HandleAllocated() ? FMainForm.Handle : IntPtr.Zero, (E as Exception).Message, FTitle, 0x10);
        }

        public TExceptionEvent get_OnException() { return FOnException; }
        public void set_OnException(TExceptionEvent Value) { FOnException = Value; }

        /// <summary>
        /// Switching hints off cancels the current hint and frees its window. No window is made
        /// when they are switched on: Controls' initialization does that while the Forms unit, and
        /// so Forms.HintWindowClass, may still be initializing.
        /// </summary>
        public bool ShowHint
        {
            get { return FShowHint; }
            set
            {
                if (FShowHint == value)
                    return;
                FShowHint = value;
                if (!value)
                {
                    CancelHint();
                    if (FHintWindow != null)
                        FHintWindow.Free();
                    FHintWindow = null;
                }
            }
        }

        /// <summary>
        /// Tracks the control under the mouse that shows hints; moving to another one cancels the
        /// current hint.
        /// </summary>
        public void HintMouseMessage(TControl Control, ref TMessage Message)
        {
            TControl NewHintControl = Forms.GetHintControl(Control);
            if (NewHintControl != FHintControl)
            {
                CancelHint();
                FHintControl = NewHintControl;
            }
        }

        /// <summary>
        /// A key or button press hides the hint; the message itself is never consumed.
        /// </summary>
        public bool IsHintMsg(ref tagMSG Msg)
        {
            if (FHintWindow != null && FHintWindow.HandleAllocated() && ((Msg.message >= 0x0100 && Msg.message <= 0x0109) || (Msg.message >= 0x0201 && Msg.message <= 0x0209 && Msg.message != 0x0200)))
                CancelHint();
            return false;
        }

        public void HintTimerExpired() { CancelHint(); }

        public void CancelHint()
        {
            if (FHintWindow != null && FHintWindow.HandleAllocated())
                FHintWindow.ReleaseHandle();
            FHintControl = null;
        }

        public void ControlDestroyed(TControl Control)
        {
            if (FMainForm == Control)
                FMainForm = null;
            if (FHintControl == Control)
                FHintControl = null;
        }

        /// <summary>
        /// Lets each updatable component of the forms update its action state.
        /// </summary>
        public void DoActionIdle()
        {
            for (int I = 0; I < Forms.Screen.CustomFormCount; I++)
            {
                TCustomForm Form = Forms.Screen[I];
                if (Form.HandleAllocated() && Form.Visible)
                    Form.InitiateAction();
            }
        }

        /// <summary>
        /// Shows the application's window while any form is visible.
        /// </summary>
        public void UpdateVisible()
        {
            if (FHandle == IntPtr.Zero)
                return;
            bool Visible = false;
            for (int I = 0; I < Forms.Screen.FormCount; I++)
                if (Forms.Screen.get_Forms(I).Visible)
                    Visible = true;
            Windows.ShowWindow(FHandle, Visible ? 8 : 0);
        }

        public void NotifyForms(int Msg)
        {
            for (int I = 0; I < Forms.Screen.FormCount; I++)
                Forms.Screen.get_Forms(I).Perform((uint)Msg, IntPtr.Zero, IntPtr.Zero);
        }

        public void HookMainWindow(TWindowHook Hook) { FWindowHooks.Add(Hook); }

        public void UnhookMainWindow(TWindowHook Hook)
        {
            for (int I = FWindowHooks.Count - 1; I >= 0; I--)
                if (Classes.DelegatesEqual(FWindowHooks[I] as Delegate, Hook))
                    FWindowHooks.Delete(I);
        }

        /// <summary>
        /// Main-window hook: changed system settings (WM_SETTINGCHANGE, 0x1A) make the screen read
        /// its fonts again. The message is left for other handlers.
        /// </summary>
        public bool CheckIniChange(ref TMessage Message)
        {
            if (Message.Msg == 0x001A && Forms.Screen != null)
                Forms.Screen.GetMetricSettings();
            return false;
        }
    }
}
