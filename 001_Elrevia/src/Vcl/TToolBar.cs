using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl
{
    /// <summary>
    /// The buttons are TToolButton controls kept in FButtons, in bar order; this bar lays them
    /// out left to right itself and tells the native toolbar each button's index, style and
    /// state, so the button messages (check, press, enable) address the right entry.
    /// </summary>
    [TUnitName("Elrevia.Vcl.ComCtrls")]
    public class TToolBar : TToolWindow
    {
        internal TList FButtons = new TList();
        internal int FButtonWidth = 23;
        internal int FButtonHeight = 22;
        internal bool FFlat, FTransparent, FShowCaptions, FAllowTextButtons;
        internal bool FMenuDropped, FMenuResult;
        internal bool FCaptureChangeCancels = true;
        internal TPopupMenu FTempMenu;

        static TToolBar()
        {
            RuntimeHelpers.RunClassConstructor(typeof(ComCtrls).TypeHandle);
        }

        public TToolBar(Component AOwner) : base(AOwner)
        {
            ControlStyle = TControlStyle.csAcceptsControls | TControlStyle.csCaptureMouse | TControlStyle.csClickEvents
                | TControlStyle.csDoubleClicks | TControlStyle.csMenuEvents | TControlStyle.csSetCaption;
            Width = 150;
            Height = 29;
            Align = TAlign.alTop;
        }

        /// <summary>
        /// The bar neither sizes nor places itself (no-resize, no-parent-align, no divider), since
        /// its bounds come from Align.
        /// </summary>
        protected internal override void CreateParams(ref TCreateParams Params)
        {
            ComCtrls.InitCommonControl(4);
            base.CreateParams(ref Params);
            base.CreateSubClass(ref Params, "ToolbarWindow32");
            Params.Style |= 0x4cu | (FFlat ? 0x800u : 0) | (FTransparent ? 0x8000u : 0) | (FAllowTextButtons ? 0x1000u : 0);
        }

        protected internal override void CreateWnd()
        {
            base.CreateWnd();
            Perform(1054u, (IntPtr)Marshal.SizeOf(typeof(_TBBUTTON)), IntPtr.Zero);
            ResizeButtons();
            RecreateButtons();
        }

        public int ButtonCount { get { return FButtons.Count; } }

        [IndexerName("Buttons")]
        public TToolButton this[int Index] { get { return (TToolButton)FButtons[Index]; } }

        public int ButtonWidth { get { return FButtonWidth; } set { FButtonWidth = value; ResizeButtons(); RepositionButtons(0); } }
        public int ButtonHeight { get { return FButtonHeight; } set { FButtonHeight = value; ResizeButtons(); RepositionButtons(0); } }
        public bool Flat { get { return FFlat; } set { if (FFlat != value) { FFlat = value; RecreateWnd(); } } }
        public bool Transparent { get { return FTransparent; } set { if (FTransparent != value) { FTransparent = value; RecreateWnd(); } } }
        public bool ShowCaptions { get { return FShowCaptions; } set { if (FShowCaptions != value) { FShowCaptions = value; RecreateButtons(); } } }
        public bool AllowTextButtons { get { return FAllowTextButtons; } set { if (FAllowTextButtons != value) { FAllowTextButtons = value; RecreateWnd(); } } }

        internal static bool IsSeparator(TToolButton Button)
        {
            return Button.Style == TToolButtonStyle.tbsSeparator || Button.Style == TToolButtonStyle.tbsDivider;
        }

        /// <summary>
        /// Inserts the native button at Index; its command id is the index, which is how clicks
        /// find the button again.
        /// </summary>
        internal void InsertNativeButton(int Index)
        {
            TToolButton Button = this[Index];
            _TBBUTTON B = default(_TBBUTTON);
            B.iBitmap = Button.ImageIndex;
            B.idCommand = Index;
            B.fsState = Button.GetButtonState();
            B.fsStyle = (byte)ComCtrls.ButtonStyles[(int)Button.Style];
            B.iString = (IntPtr)(-1);
            Perform((uint)ComCtrls._TB_INSERTBUTTON, (IntPtr)Index, ref B);
        }

        /// <summary>
        /// For the button messages that fill or read a TBBUTTON (TB_GETBUTTON, TB_INSERTBUTTON).
        /// </summary>
        public IntPtr Perform(uint Msg, IntPtr WParam, ref _TBBUTTON LParam)
        {
            object O = LParam;
            IntPtr Result = Perform(Msg, WParam, ref O);
            LParam = (_TBBUTTON)O;
            return Result;
        }

        public void InsertButton(TToolButton Button)
        {
            FButtons.Add(Button);
            Button.FToolBar = this;
            if (HandleAllocated()) InsertNativeButton(FButtons.Count - 1);
            RepositionButton(FButtons.Count - 1);
        }

        public void RemoveButton(TToolButton Button)
        {
            int Index = FButtons.IndexOf(Button);
            if (HandleAllocated()) Perform(1046u, (IntPtr)Index, IntPtr.Zero);
            FButtons.Remove(Button);
            Button.FToolBar = null;
            RepositionButtons(Index);
        }

        public void UpdateButton(int Index)
        {
            if (HandleAllocated()) Perform(1041u, (IntPtr)Index, (IntPtr)this[Index].GetButtonState());
        }

        public void UpdateButtonStates()
        {
            for (int i = 0; i < ButtonCount; i++) UpdateButton(i);
        }

        /// <summary>
        /// A style or width change needs a new native entry, not just new state bits.
        /// </summary>
        public void RefreshButton(int Index)
        {
            if (HandleAllocated())
            {
                Perform(1046u, (IntPtr)Index, IntPtr.Zero);
                InsertNativeButton(Index);
            }
            RepositionButton(Index);
        }

        public void RecreateButtons()
        {
            if (HandleAllocated())
            {
                for (int i = ButtonCount - 1; i >= 0; i--) Perform(1046u, (IntPtr)i, IntPtr.Zero);
                for (int i = 0; i < ButtonCount; i++) InsertNativeButton(i);
            }
            RepositionButtons(0);
        }

        /// <summary>
        /// Sends the shared button size, width in the low word and height in the high word.
        /// </summary>
        public void ResizeButtons()
        {
            if (HandleAllocated()) Perform(1055u, IntPtr.Zero, (IntPtr)((ushort)FButtonWidth | (ushort)FButtonHeight << 16));
        }

        /// <summary>
        /// A button sits right after the one before it; separators keep their own width, the
        /// others take the bar's button size. Hidden buttons take no room at run time.
        /// </summary>
        public void RepositionButton(int Index)
        {
            TToolButton Button = this[Index];
            int X = 0;
            if (Index > 0)
            {
                TToolButton Prev = this[Index - 1];
                X = Prev.Left + (Prev.Visible || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 ? Prev.Width : 0);
            }
            Button.BeginUpdate();
            try
            {
                Button.SetBounds(X, 0, IsSeparator(Button) ? Button.Width : FButtonWidth, FButtonHeight);
            }
            finally
            {
                Button.EndUpdate();
            }
        }

        public void RepositionButtons(int Index)
        {
            for (int i = Math.Max(Index, 0); i < ButtonCount; i++) RepositionButton(i);
        }

        /// <summary>
        /// A button dragged to ALeft moves to the place of the first other button that starts
        /// right of it. Returns the index the button ends up at.
        /// </summary>
        public int ReorderButton(int OldIndex, int ALeft, int ATop)
        {
            int NewIndex = 0;
            for (int i = 0; i < ButtonCount; i++)
            {
                if (i != OldIndex && this[i].Left < ALeft) NewIndex++;
            }
            if (NewIndex != OldIndex)
            {
                FButtons.Move(OldIndex, NewIndex);
                if (HandleAllocated()) Perform(1106u, (IntPtr)OldIndex, (IntPtr)NewIndex);
            }
            return NewIndex;
        }

        /// <summary>
        /// Opens the button's drop-down menu under it. While it is open the menu hooks let the
        /// arrow keys and the mouse move on to the neighbouring buttons.
        /// </summary>
        public bool CheckMenuDropdown(TToolButton Button)
        {
            if (FMenuDropped || Button.DropdownMenu == null) return false;
            FTempMenu = Button.DropdownMenu;
            ComCtrls.MenuToolBar = this;
            ComCtrls.MenuButtonIndex = Button.Index;
            ComCtrls.InitToolMenuHooks();
            FMenuDropped = true;
            FMenuResult = false;
            try
            {
                TPoint P = Button.ClientToScreen(Types.Point(0, Button.Height));
                FTempMenu.Popup(P.X, P.Y);
            }
            finally
            {
                CancelMenu();
            }
            return true;
        }

        public void CancelMenu()
        {
            if (FMenuDropped)
            {
                ComCtrls.ReleaseToolMenuHooks();
                FMenuDropped = false;
                FTempMenu = null;
            }
        }

        /// <summary>
        /// Clicks the button as the mouse would, just inside its top-left corner.
        /// </summary>
        public void ClickButton(TToolButton Button)
        {
            IntPtr P = (IntPtr)((ushort)(Button.Left + 1) | (ushort)(Button.Top + 1) << 16);
            Perform(513u, (IntPtr)1, P);
            Perform(514u, IntPtr.Zero, P);
        }

        /// <summary>
        /// Losing the mouse capture closes an open menu, except for the one capture change that
        /// ClickButton's switch between two menus causes.
        /// </summary>
        [MessageMethod(533)]
        public virtual void WMCaptureChanged(ref TMessage Message)
        {
            if (FCaptureChangeCancels) CancelMenu();
            FCaptureChangeCancels = true;
            object M = Message;
            DefaultHandler(ref M);
            Message = M as TMessage;
        }
    }
}
