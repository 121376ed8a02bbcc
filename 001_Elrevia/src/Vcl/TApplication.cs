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
        // Stays null (see ShowHint); the screen releases it once no form is left.
        internal THintWindow FHintWindow;
        internal TControl FHintControl;
        internal TIcon FIcon;
        internal IntPtr FTestLib;
        protected internal bool Disposed_;

        public TApplication(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
        }

        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                ShowHint = false;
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

        public bool AutoDragDocking { get { return FAutoDragDocking; } }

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
            else if (!IsHintMsg(ref Msg))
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
        /// Shows the message of the exception in System.ExceptObject.
        /// </summary>
        public void HandleException(object Sender)
        {
            Exception E = Elrevia.Delphi.Units.System.ExceptObject as Exception;
            if (E != null)
                Windows.MessageBox(FMainForm != null && FMainForm.HandleAllocated() ? FMainForm.Handle : IntPtr.Zero, E.Message, FTitle, 0x10);
        }

        /// <summary>
        /// Switching hints off cancels the current hint. No hint window is made: Controls'
        /// initialization switches hints on while the Forms unit, and so Forms.HintWindowClass,
        /// may still be initializing.
        /// </summary>
        public bool ShowHint
        {
            get { return FShowHint; }
            set
            {
                FShowHint = value;
                if (!value)
                    CancelHint();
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
        /// A key or button press cancels the hint; the message itself is never consumed.
        /// </summary>
        public bool IsHintMsg(ref tagMSG Msg)
        {
            if ((Msg.message >= 0x0100 && Msg.message <= 0x0109) || (Msg.message >= 0x0201 && Msg.message <= 0x0209))
                CancelHint();
            return false;
        }

        public void HintTimerExpired() { CancelHint(); }

        public void CancelHint() { FHintControl = null; }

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
        /// No application window is made (Handle stays zero), so there is none to show or hide.
        /// </summary>
        public void UpdateVisible() { }

        public void NotifyForms(int Msg)
        {
            for (int I = 0; I < Forms.Screen.FormCount; I++)
                Forms.Screen.get_Forms(I).Perform((uint)Msg, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Nothing hooks the main window, as no application window is made.
        /// </summary>
        public void UnhookMainWindow(TWindowHook Hook) { }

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
