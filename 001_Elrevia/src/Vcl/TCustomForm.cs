namespace Elrevia.Vcl
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using Elrevia.Delphi;
    using Elrevia.Vcl.Units;

    [TUnitName("Elrevia.Vcl.Forms")]
    public class TCustomForm : TScrollingWinControl
    {
        /// <summary>
        /// Options of the CreateNew constructor; callers pass the default, none are defined.
        /// </summary>
        [Flags]
        public enum FormCreateFlags { }

        internal TMainMenu FMenu;
        internal TModalResult FModalResult;
        internal TFormState FFormState;
        internal TWinControl FActiveControl;
        internal IDesignerHook FDesigner;
        internal TNotifyEvent FOnCreate;

        /// <summary>
        /// Reads the layout of each form class from the form's own class up to TForm, ancestors
        /// first, then runs OnCreate, which the layout may have bound.
        /// </summary>
        public TCustomForm(Component AOwner) : this(AOwner, 0, default(FormCreateFlags))
        {
            ReadLayouts(GetType());
            if (FOnCreate != null)
                FOnCreate(this);
        }

        /// <summary>
        /// Creates the form without reading any layout.
        /// </summary>
        [TIdentifier("CreateNew")]
        public TCustomForm(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In][DefaultParameterValue(default(FormCreateFlags))] FormCreateFlags Flags) : base(AOwner)
        {
            FVisible = false;
            Forms.Screen.AddForm(this);
        }

        /// <summary>
        /// The layout is the _VCLForms resource named after the class in upper case, in the
        /// class's assembly, for the current UI culture. A class without one adds nothing.
        /// </summary>
        internal void ReadLayouts(Type T)
        {
            if (!typeof(TForm).IsAssignableFrom(T) || T == typeof(TForm))
                return;
            ReadLayouts(T.BaseType);
            byte[] Data = null;
            try
            {
                Data = new System.Resources.ResourceManager("_VCLForms", T.Assembly).GetObject(SysUtils.UpperCase(T.Name, TLocaleOptions.loInvariantLocale)) as byte[];
            }
            catch (System.Resources.MissingManifestResourceException)
            {
                // An assembly without _VCLForms resources holds no layout for the class.
            }
            if (Data == null)
                return;
            TMemoryStream Stream = new TMemoryStream();
            try
            {
                Stream.Write(Data, 0, Data.Length);
                Stream.Position = 0;
                TReader Reader = new TReader(Stream, 4096);
                try
                {
                    Reader.ReadRootComponent(this);
                }
                finally
                {
                    Reader.Free();
                }
            }
            finally
            {
                Stream.Free();
            }
        }

        public override void Dispose()
        {
            if (!Disposed_)
            {
                if (Forms.Screen != null)
                    Forms.Screen.RemoveForm(this);
                base.Dispose();
            }
        }

        /// <summary>
        /// A form is a top-level window: no WS_CHILD, but a caption, frame and system menu.
        /// </summary>
        protected internal override void CreateParams(ref TCreateParams Params)
        {
            base.CreateParams(ref Params);
            Params.Style = 0x00CF0000u | 0x02000000u;
        }

        protected internal override void CreateWnd()
        {
            base.CreateWnd();
            if (FMenu != null)
                FMenu.WindowHandle = Handle;
        }

        public new string Caption
        {
            get { return GetText(); }
            set { SetText(value); }
        }

        public TMainMenu Menu
        {
            get { return FMenu; }
            set
            {
                if (FMenu != null && HandleAllocated())
                    FMenu.WindowHandle = IntPtr.Zero;
                FMenu = value;
                if (value != null && HandleAllocated())
                    value.WindowHandle = Handle;
                else if (HandleAllocated())
                    Windows.SetMenu(Handle, IntPtr.Zero);
            }
        }

        public TModalResult ModalResult
        {
            get { return FModalResult; }
            set { FModalResult = value; }
        }

        public TWinControl ActiveControl
        {
            get { return FActiveControl; }
            set { if (value == null) FActiveControl = null; else FocusControl(value); }
        }

        /// <summary>
        /// Read from the window's WS_MINIMIZE and WS_MAXIMIZE style bits, which ShowWindow sets.
        /// </summary>
        public TWindowState WindowState
        {
            get
            {
                long Style = HandleAllocated() ? (long)Windows.GetWindowLong(Handle, -16) : 0;
                return (Style & 0x20000000) != 0 ? TWindowState.wsMinimized : (Style & 0x01000000) != 0 ? TWindowState.wsMaximized : TWindowState.wsNormal;
            }
        }

        public IDesignerHook Designer { get { return FDesigner; } }

        /// <summary>
        /// Showing follows Visible (TWinControl.UpdateShowing); a form's window is a top-level one,
        /// so it is shown or hidden with ShowWindow.
        /// </summary>
        [MessageMethod(0xB019)]
        public override void CMShowingChanged(ref TMessage Message)
        {
            Windows.ShowWindow(Handle, Showing ? 5 : 0);
        }

        /// <summary>
        /// Makes Control the active control and gives its window the focus once the form shows.
        /// </summary>
        public void FocusControl(TWinControl Control)
        {
            FActiveControl = Control;
            if (Showing && Control.HandleAllocated())
                Windows.SetFocus(Control.Handle);
        }

        /// <summary>
        /// Focus arriving at a control of this form makes it the active control; the focus is
        /// never refused.
        /// </summary>
        public bool SetFocusedControl(TWinControl Control)
        {
            if (FActiveControl != Control)
            {
                FActiveControl = Control;
                FocusChanged(Control);
            }
            return true;
        }

        /// <summary>
        /// A control that hides or goes away stops being the active control; when it is removed
        /// and held the focus, the form keeps the focus itself.
        /// </summary>
        public void DefocusControl(TWinControl Control, bool Removing)
        {
            if (FActiveControl == Control || (FActiveControl != null && Control.ContainsControl(FActiveControl)))
            {
                FActiveControl = null;
                if (Removing && HandleAllocated() && Control.HandleAllocated() && Windows.GetFocus() == Control.Handle)
                    Windows.SetFocus(Handle);
            }
        }

        /// <summary>
        /// A modal form only sets ModalResult, which ends its ShowModal loop. Closing the main form
        /// ends the application; any other form is hidden.
        /// </summary>
        public void Close()
        {
            if ((FFormState & TFormState.fsModal) != 0)
                ModalResult = TModalResult.mrCancel;
            else if (Forms.Application.MainForm == this)
                Forms.Application.Terminate();
            else
                Visible = false;
        }

        /// <summary>
        /// Shows the form with the application's other windows disabled and pumps messages until
        /// ModalResult is set (or the application ends); the form is then hidden.
        /// </summary>
        public virtual TModalResult ShowModal()
        {
            object WindowList = Forms.DisableTaskWindows(IntPtr.Zero);
            FFormState |= TFormState.fsModal;
            try
            {
                FModalResult = TModalResult.mrNone;
                Show();
                try
                {
                    while (FModalResult == TModalResult.mrNone)
                    {
                        Forms.Application.HandleMessage();
                        if (Forms.Application.Terminated)
                            FModalResult = TModalResult.mrCancel;
                    }
                }
                finally
                {
                    Visible = false;
                }
            }
            finally
            {
                FFormState &= ~TFormState.fsModal;
                Forms.EnableTaskWindows(WindowList);
            }
            return FModalResult;
        }

        /// <summary>
        /// Cancels a drag or capture held by a control of this form.
        /// </summary>
        public void SendCancelMode(TControl Sender)
        {
            if (Controls.CaptureControl != null)
                Controls.CaptureControl.Perform(0x001F, IntPtr.Zero, IntPtr.Zero);
        }

        [MessageMethod(0x0010)]
        public virtual void WMClose(ref TMessage Message)
        {
            Close();
        }

        /// <summary>
        /// A menu command (no control in LParam) goes to the item with that command id.
        /// </summary>
        [MessageMethod(0x0111)]
        public override void WMCommand(ref TWMCommand Message)
        {
            if (Message.Ctl == IntPtr.Zero && FMenu != null && FMenu.DispatchCommand(Message.ItemID))
                return;
            base.WMCommand(ref Message);
        }

        public event TNotifyEvent OnCreate { add { FOnCreate = value; } remove { if (FOnCreate == value) FOnCreate = null; } }
    }
}
