using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Units;
    
    [Elrevia.Delphi.TUnitName(@"Elrevia.Vcl.ComCtrls")]
    public class TToolButton : TGraphicControl
    {
        [Browsable(false)]
        public int Index
        {
            get
            {
                int result = GetIndex();
                return result;
            }
        }
        
        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool AllowAllUp
        {
            get
            {
                bool result = this.FAllowAllUp;
                return result;
            }
            set
            {
                this.FAllowAllUp = value;
            }
        }
        
        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool AutoSize
        {
            get
            {
                bool result = FAutoSize;
                return result;
            }
            set
            {
                SetAutoSize(value);
            }
        }
        
        public bool Down
        {
            get
            {
                bool result = FDown;
                return result;
            }
            set
            {
                SetDown(value);
            }
        }
        
        public bool stored_Down()
        {
            bool result = IsCheckedStored();
            return result;
        }
        
        [Browsable(true)]
        [DefaultValue((short)(-12))]
        public TCursor DragCursor
        {
            get
            {
                TCursor result = base.DragCursor;
                return result;
            }
            set
            {
                base.DragCursor = value;
            }
        }
        
        [DefaultValue((short)0)]
        [Browsable(true)]
        public TDragKind DragKind
        {
            get
            {
                TDragKind result = base.DragKind;
                return result;
            }
            set
            {
                base.DragKind = value;
            }
        }
        
        [Browsable(true)]
        [DefaultValue((short)0)]
        public TDragMode DragMode
        {
            get
            {
                TDragMode result = base.DragMode;
                return result;
            }
            set
            {
                base.DragMode = value;
            }
        }
        
        [Browsable(true)]
        public TPopupMenu DropdownMenu
        {
            get
            {
                TPopupMenu result = FDropdownMenu;
                return result;
            }
            set
            {
                SetDropdownMenu(value);
            }
        }
        
        public bool Enabled
        {
            get
            {
                bool result = base.Enabled;
                return result;
            }
            set
            {
                base.Enabled = value;
            }
        }
        
        public bool stored_Enabled()
        {
            bool result = base.stored_Enabled();
            return result;
        }
        
        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool EnableDropdown
        {
            get
            {
                bool result = FEnableDropdown;
                return result;
            }
            set
            {
                SetEnableDropdown(value);
            }
        }
        
        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool Grouped
        {
            get
            {
                bool result = FGrouped;
                return result;
            }
            set
            {
                SetGrouped(value);
            }
        }
        
        public int Height
        {
            get
            {
                int result = base.Height;
                return result;
            }
            set
            {
                base.Height = value;
            }
        }
        
        /// <summary>
        /// Height always comes from the toolbar, so it is never stored.
        /// </summary>
        public bool stored_Height()
        {
            bool result = false;
            return result;
        }
        
        public int ImageIndex
        {
            [return: TImageIndex]
            get
            {
                int result = FImageIndex;
                return result;
            }
            [param: TImageIndex]
            set
            {
                SetImageIndex(value);
            }
        }
        
        public bool stored_ImageIndex()
        {
            bool result = IsImageIndexStored();
            return result;
        }
        
        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool Indeterminate
        {
            get
            {
                bool result = this.FIndeterminate;
                return result;
            }
            set
            {
                SetIndeterminate(value);
            }
        }
        
        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool Marked
        {
            get
            {
                bool result = this.FMarked;
                return result;
            }
            set
            {
                SetMarked(value);
            }
        }
        
        [Browsable(true)]
        public TMenuItem MenuItem
        {
            get
            {
                TMenuItem result = FMenuItem;
                return result;
            }
            set
            {
                SetMenuItem(value);
            }
        }
        
        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool ParentShowHint
        {
            get
            {
                bool result = base.ParentShowHint;
                return result;
            }
            set
            {
                base.ParentShowHint = value;
            }
        }
        
        [Browsable(true)]
        public TPopupMenu PopupMenu
        {
            get
            {
                TPopupMenu result = base.PopupMenu;
                return result;
            }
            set
            {
                base.PopupMenu = value;
            }
        }
        
        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool Wrap
        {
            get
            {
                bool result = FWrap;
                return result;
            }
            set
            {
                SetWrap(value);
            }
        }
        
        public bool ShowHint
        {
            get
            {
                bool result = base.ShowHint;
                return result;
            }
            set
            {
                base.ShowHint = value;
            }
        }
        
        public bool stored_ShowHint()
        {
            bool result = base.stored_ShowHint();
            return result;
        }
        
        [Browsable(true)]
        [DefaultValue((short)0)]
        public TToolButtonStyle Style
        {
            get
            {
                TToolButtonStyle result = FStyle;
                return result;
            }
            set
            {
                SetStyle(value);
            }
        }
        
        public bool Visible
        {
            get
            {
                bool result = base.Visible;
                return result;
            }
            set
            {
                base.Visible = value;
            }
        }
        
        public bool stored_Visible()
        {
            bool result = base.stored_Visible();
            return result;
        }
        
        public int Width
        {
            get
            {
                int result = base.Width;
                return result;
            }
            set
            {
                base.Width = value;
            }
        }
        
        public bool stored_Width()
        {
            bool result = IsWidthStored();
            return result;
        }
        internal bool FAllowAllUp;
        internal bool FAutoSize;
        internal bool FDown;
        internal bool FGrouped;
        internal int FImageIndex;
        internal bool FIndeterminate;
        internal bool FMarked;
        internal TMenuItem FMenuItem;
        internal TPopupMenu FDropdownMenu;
        internal bool FEnableDropdown;
        internal bool FWrap;
        internal TToolButtonStyle FStyle;
        internal int FUpdateCount;
        protected internal TToolBar FToolBar;
        
        /// <summary>
        /// With themes available, mouse capture is left off.
        /// </summary>
        public TToolButton(System.ComponentModel.Component AOwner) : 
                base(AOwner)
        {
            if (Themes.ThemeServices().ThemesAvailable)
            {
                this.ControlStyle = TControlStyle.csClickEvents | TControlStyle.csSetCaption;
            }
            else
            {
                this.ControlStyle = TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | 
                            TControlStyle.csSetCaption;
            }
            // The default size applies until a toolbar assigns its own. ImageIndex -1 means no
            // image.
            this.Width = 23;
            this.Height = 22;
            this.FImageIndex = -1;
            this.FStyle = TToolButtonStyle.tbsButton;
        }
        
        /// <summary>
        /// Makes sure the ComCtrls unit's static data, such as ButtonStates, is initialised before
        /// any button is used.
        /// </summary>
        static TToolButton()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.ComCtrls).TypeHandle);
        }
        
        /// <summary>
        /// Builds the native state byte from the fields. The bits are OR-ed together, so several
        /// states can be set at once.
        /// </summary>
        internal byte GetButtonState()
        {
            byte result = (byte)0;
            if (FDown)
            {
                if (Style == TToolButtonStyle.tbsCheck)
                {
                    result = (byte)(result | Elrevia.Vcl.Units.ComCtrls.ButtonStates[0]);
                }
                else
                {
                    result = (byte)(result | Elrevia.Vcl.Units.ComCtrls.ButtonStates[1]);
                }
            }
            // EnableDropdown keeps the button natively enabled even when Enabled is false, so the
            // arrow stays usable. A disabled toolbar still disables every button.
            if (Enabled || FEnableDropdown)
            {
                if (FToolBar == null || FToolBar.Enabled)
                {
                    result = (byte)(result | Elrevia.Vcl.Units.ComCtrls.ButtonStates[2]);
                }
            }
            // Hidden buttons are flagged only at run time. In the designer they remain visible.
            if (!Visible && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
            {
                result = (byte)(result | Elrevia.Vcl.Units.ComCtrls.ButtonStates[3]);
            }
            if (FIndeterminate)
            {
                result = (byte)(result | Elrevia.Vcl.Units.ComCtrls.ButtonStates[4]);
            }
            if (FWrap)
            {
                result = (byte)(result | Elrevia.Vcl.Units.ComCtrls.ButtonStates[5]);
            }
            if (FMarked)
            {
                result = (byte)(result | Elrevia.Vcl.Units.ComCtrls.ButtonStates[7]);
            }
            return result;
        }
        
        /// <summary>
        /// Returns -1 when the button has no toolbar. Messages sent to the toolbar use this index,
        /// so they are guarded by a null check.
        /// </summary>
        internal int GetIndex()
        {
            int result;
            if (FToolBar != null)
            {
                result = FToolBar.FButtons.IndexOf(this);
            }
            else
            {
                result = -1;
            }
            return result;
        }
        
        /// <summary>
        /// Down is written out only when no action link supplies Checked. Otherwise the action
        /// restores it on load.
        /// </summary>
        internal bool IsCheckedStored()
        {
            int tmp;
            if ((ActionLink != null) && ((ActionLink as TToolButtonActionLink).IsCheckedLinked()))
            {
                tmp = 0;
            }
            else
            {
                tmp = 1;
            }
            bool result = tmp != 0;
            return result;
        }
        
        /// <summary>
        /// ImageIndex is written out only when the linked action does not supply it.
        /// </summary>
        internal bool IsImageIndexStored()
        {
            int tmp;
            if ((ActionLink != null) && ((ActionLink as TToolButtonActionLink).IsImageIndexLinked()))
            {
                tmp = 0;
            }
            else
            {
                tmp = 1;
            }
            bool result = tmp != 0;
            return result;
        }
        
        /// <summary>
        /// Width is stored only for separator styles. Other buttons take their width from the
        /// toolbar.
        /// </summary>
        internal bool IsWidthStored()
        {
            bool result;
            TToolButtonStyle tmp = Style;
            int tmp_2;
            if ((tmp < TToolButtonStyle.tbsSeparator) || (tmp >= TToolButtonStyle.tbsTextButton))
            {
                tmp_2 = 0;
            }
            else
            {
                tmp_2 = 1;
            }
            result = tmp_2 != 0;
            return result;
        }
        
        /// <summary>
        /// Reads a native state byte back into the fields. This is the reverse of GetButtonState,
        /// although the masks here are literal and GetButtonState reads its bits from a table.
        /// </summary>
        internal void SetButtonState(byte State)
        {
            // Either of the two lowest bits counts as down. GetButtonState sets one or the other
            // depending on whether the style is tbsCheck.
            FDown = (State & 3) != 0;
            Enabled = (State & 4) != 0;
            // At design time the button stays visible whatever the native hidden bit says, so
            // hidden buttons can still be edited.
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
            {
                Visible = (State & 8) == 0;
            }
            // Indeterminate is set only when the button is not down and bit 16 is present. Down
            // always clears it.
            this.FIndeterminate = FDown || ((State & 16) == 0)?false:true;
            FWrap = (State & 32) != 0;
            FMarked = (State & 128) != 0;
        }
        
        /// <summary>
        /// Down is stored before the toolbar is told. The message chosen depends on whether the
        /// style is tbsCheck, and the toolbar's group states are then updated to match.
        /// </summary>
        internal void SetDown(bool Value)
        {
            if (Value != FDown)
            {
                FDown = Value;
                if (FToolBar != null)
                {
                    FToolBar.Perform((uint)ButtonDownMap.DownMessage[(Style == TToolButtonStyle.tbsCheck)?1:0], 
                                (IntPtr)Index, (IntPtr)((Value)?1:0));
                    FToolBar.UpdateButtonStates();
                }
            }
        }
        
        /// <summary>
        /// A free notification is requested so that Notification can clear the reference when the
        /// menu is freed.
        /// </summary>
        internal void SetDropdownMenu(TPopupMenu Value)
        {
            if (!object.Equals(Value, FDropdownMenu))
            {
                FDropdownMenu = Value;
                if (Value != null)
                {
                    Value.FreeNotification(this);
                }
            }
        }
        
        /// <summary>
        /// The native enable message is sent only while the control is disabled. When enabled, the
        /// native state is already on, and CMEnabledChanged skips the update while EnableDropdown
        /// is set.
        /// </summary>
        internal void SetEnableDropdown(bool Value)
        {
            if (FEnableDropdown != Value)
            {
                FEnableDropdown = Value;
                if (!Enabled && FToolBar != null)
                {
                    if (FEnableDropdown)
                    {
                        FToolBar.Perform(1025u, (IntPtr)Index, (IntPtr)1);
                    }
                    else
                    {
                        FToolBar.Perform(1025u, (IntPtr)Index, IntPtr.Zero);
                    }
                }
            }
        }
        
        /// <summary>
        /// Only the native entry needs updating, because grouping adds no layout change.
        /// </summary>
        internal void SetGrouped(bool Value)
        {
            if (FGrouped != Value)
            {
                FGrouped = Value;
                UpdateControl();
            }
        }
        
        /// <summary>
        /// The native button gets the new image. Text buttons are recreated because the image can
        /// change their size, but only outside loading. Transparent or flat bars also repaint this
        /// control.
        /// </summary>
        internal void SetImageIndex([TImageIndex] int Value)
        {
            if (FImageIndex != Value)
            {
                FImageIndex = Value;
                if (FToolBar != null)
                {
                    RefreshControl();
                    FToolBar.Perform(1067u, (IntPtr)Index, (IntPtr)Value);
                    if (FToolBar.Transparent || FToolBar.Flat)
                    {
                        Invalidate();
                    }
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && Style == 
                                TToolButtonStyle.tbsTextButton)
                    {
                        FToolBar.RecreateButtons();
                    }
                }
            }
        }
        
        /// <summary>
        /// Setting Indeterminate first clears Down, because the two states are kept mutually
        /// exclusive. SetButtonState applies the same rule.
        /// </summary>
        internal void SetIndeterminate(bool Value)
        {
            if (FIndeterminate != Value)
            {
                if (Value)
                {
                    SetDown(false);
                }
                FIndeterminate = Value;
                if (FToolBar != null)
                {
                    FToolBar.Perform(1029u, (IntPtr)Index, (IntPtr)((Value)?1:0));
                }
            }
        }
        
        internal void SetMarked(bool Value)
        {
            if (FMarked != Value)
            {
                FMarked = Value;
                if (FToolBar != null)
                {
                    FToolBar.Perform(1030u, (IntPtr)Index, (IntPtr)((Value)?1:0));
                }
            }
        }
        
        /// <summary>
        /// Copies the menu item's state into the button. Action is set first, so the values copied
        /// from the item afterwards override the ones the action applies. Passing null only clears
        /// the link and copies nothing.
        /// </summary>
        internal void SetMenuItem(TMenuItem Value)
        {
            if (Value != null)
            {
                // The free notification is registered only when the item changes, so assigning the
                // same item again does not register it twice.
                if (!object.Equals(FMenuItem, Value))
                {
                    Value.FreeNotification(this);
                }
                Action = Value.Action;
                Caption = Value.Caption;
                Down = Value.Checked;
                Enabled = Value.Enabled;
                Hint = Value.Hint;
                ImageIndex = Value.ImageIndex;
                Visible = Value.Visible;
            }
            FMenuItem = Value;
        }
        
        /// <summary>
        /// A style change can change the button's size. How much of the toolbar is rebuilt depends
        /// on the toolbar mode and on the new style. Nothing is rebuilt while loading or when no
        /// toolbar is attached.
        /// </summary>
        internal void SetStyle(TToolButtonStyle Value)
        {
            if (FStyle != Value)
            {
                FStyle = Value;
                Invalidate();
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && FToolBar != null)
                {
                    // With captions shown, or a text button on a bar that allows them, the cached
                    // button width and height are reset to 0. This forces RecreateButtons to
                    // measure them again.
                    if (FToolBar.ShowCaptions || FToolBar.AllowTextButtons && (FStyle == TToolButtonStyle.tbsTextButton))
                    {
                        FToolBar.FButtonWidth = 0;
                        FToolBar.FButtonHeight = 0;
                        FToolBar.RecreateButtons();
                    }
                    else
                    {
                        TToolButtonStyle tmp = Style;
                        // Separator styles only need their own native entry refreshed. Drop-down
                        // buttons need every button recreated. Any other style only needs an
                        // update.
                        if ((tmp >= TToolButtonStyle.tbsSeparator) && (tmp < TToolButtonStyle.tbsTextButton))
                        {
                            RefreshControl();
                        }
                        else
                        {
                            if (Style == TToolButtonStyle.tbsDropDown)
                            {
                                FToolBar.RecreateButtons();
                            }
                            else
                            {
                                UpdateControl();
                            }
                        }
                        FToolBar.ResizeButtons();
                        FToolBar.RepositionButtons(Index);
                    }
                    ((TWinControl)FToolBar).AdjustSize();
                }
            }
        }
        
        /// <summary>
        /// The toolbar entry is refreshed so the line break takes effect.
        /// </summary>
        internal void SetWrap(bool Value)
        {
            if (FWrap != Value)
            {
                FWrap = Value;
                if (FToolBar != null)
                {
                    RefreshControl();
                }
            }
        }
        
        /// <summary>
        /// While EnableDropdown is set, the native button is left enabled so the drop-down stays
        /// usable.
        /// </summary>
        [MessageMethod(45068)]
        public virtual void CMEnabledChanged(ref TMessage Message)
        {
            if (FToolBar != null && !FEnableDropdown)
            {
                FToolBar.Perform(1025u, (IntPtr)Index, (IntPtr)((Enabled)?1:0));
            }
        }
        
        [MessageMethod(45066)]
        public virtual void CMHitTest(ref TWMPosition Message)
        {
            TWMPosition tmp = Message;
            TToolButtonStyle tmp_2 = Style;
            int tmp_3;
            if ((tmp_2 >= TToolButtonStyle.tbsSeparator) && (tmp_2 < TToolButtonStyle.tbsTextButton) 
                        && DragKind != TDragKind.dkDock)
            {
                tmp_3 = 0;
            }
            else
            {
                tmp_3 = 1;
            }
            tmp.Result = (IntPtr)tmp_3;
        }
        
        /// <summary>
        /// The default handler runs first so the caption is stored before the native button and the
        /// toolbar size are updated.
        /// </summary>
        [MessageMethod(45074)]
        public virtual void CMTextChanged(ref TMessage Message)
        {
            object tmp = Message;
            DefaultHandler(ref tmp);
            Message = tmp as TMessage;
            UpdateControl();
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && FToolBar != null)
            {
                if (FToolBar.ShowCaptions || FToolBar.AllowTextButtons && (FStyle == TToolButtonStyle.tbsTextButton))
                {
                    FToolBar.FButtonWidth = 0;
                    FToolBar.FButtonHeight = 0;
                    FToolBar.RecreateButtons();
                }
            }
        }
        
        /// <summary>
        /// The native button is looked up by index, and its hidden state is then set by command id.
        /// The hide call is skipped if the lookup fails. Nothing changes in the designer.
        /// </summary>
        [MessageMethod(45067)]
        public virtual void CMVisibleChanged(ref TMessage Message)
        {
            TToolBar ToolBar_ = default(TToolBar);
            ushort NewState = 0;
            int Style = 0;
            _TBBUTTON Button = default(_TBBUTTON);
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && FToolBar != null)
            {
                ToolBar_ = FToolBar;
                if (ToolBar_.Perform(1047u, (IntPtr)Index, ref Button) != IntPtr.Zero)
                {
                    // A value of 1 marks the button hidden, and 0 shows it.
                    NewState = (ushort)((!Visible)?1:0);
                    Style = NewState | 0;
                    ToolBar_.Perform(1028u, (IntPtr)Button.idCommand, (IntPtr)Style);
                }
                if (ToolBar_.AutoSize)
                {
                    ((TWinControl)ToolBar_).AdjustSize();
                }
                UpdateControl();
                // Buttons after this one shift when it is shown or hidden, so repositioning starts
                // at this index.
                FToolBar.RepositionButtons(Index);
            }
        }
        
        /// <summary>
        /// With CheckDefaults set, a value is copied from the action only where the button still
        /// holds its default: Down false, ImageIndex -1, no menus, EnableDropdown false.
        /// </summary>
        protected internal override void ActionChange(object Sender, bool CheckDefaults)
        {
            TCustomControlAction Value = default(TCustomControlAction);
            base.ActionChange(Sender, CheckDefaults);
            if (Sender is TCustomAction)
            {
                TCustomAction ActionValue = (Sender as TCustomAction);
                if (!CheckDefaults || !Down)
                {
                    Down = ActionValue.Checked;
                }
                if (!CheckDefaults || ImageIndex == -1)
                {
                    ImageIndex = ActionValue.ImageIndex;
                }
            }
            if (Sender is TCustomControlAction)
            {
                Value = (Sender as TCustomControlAction);
                if (!CheckDefaults || PopupMenu == null)
                {
                    PopupMenu = Value.PopupMenu;
                }
                if (!CheckDefaults || DropdownMenu == null)
                {
                    DropdownMenu = Value.DropdownMenu;
                }
                if (!CheckDefaults || !EnableDropdown)
                {
                    EnableDropdown = Value.EnableDropdown;
                }
            }
        }
        
        /// <summary>
        /// Copies Down and ImageIndex to a custom action after the base class copies the common
        /// properties.
        /// </summary>
        protected internal override void AssignTo(MarshalByRefObject Dest)
        {
            base.AssignTo(Dest);
            if ((Dest as object) is TCustomAction)
            {
                TCustomAction tmp = ((Dest as object) as TCustomAction);
                tmp.Checked = Down;
                tmp.ImageIndex = ImageIndex;
            }
        }
        
        /// <summary>
        /// BeginUpdate and EndUpdate must be paired. While the count is above zero, SetBounds
        /// bypasses the toolbar layout.
        /// </summary>
        protected internal virtual void BeginUpdate()
        {
            FUpdateCount++;
        }
        
        protected internal virtual void EndUpdate()
        {
            FUpdateCount--;
        }
        
        [return: Elrevia.Delphi.TAliasType(typeof(TControlActionLink.ActionLinkKind))]
        protected internal override TControlActionLink.ActionLinkKind GetActionLinkClass()
        {
            TControlActionLink.ActionLinkKind result = TToolButtonActionLink.ToolButtonActionLinkClass.Instance;
            return result;
        }
        
        /// <summary>
        /// A left press on a drop-down button toggles Down before the base handler runs, so
        /// handlers see the new state.
        /// </summary>
        protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            if (Style == TToolButtonStyle.tbsDropDown && Button == TMouseButton.mbLeft)
            {
                if (Enabled || EnableDropdown)
                {
                    Down = !Down;
                }
            }
            base.MouseDown(Button, Shift, X, Y);
        }
        
        /// <summary>
        /// While the mouse is captured, a drop-down button is shown down only while the pointer is
        /// inside the client area. The right and bottom edges differ in inclusiveness: X must be
        /// less than ClientWidth, but Y may equal ClientHeight.
        /// </summary>
        protected internal override void MouseMove(TShiftState Shift, int X, int Y)
        {
            base.MouseMove(Shift, X, Y);
            if (Style == TToolButtonStyle.tbsDropDown && MouseCapture)
            {
                int tmp;
                if (X < 0 || X >= ClientWidth || Y < 0 || Y > ClientHeight)
                {
                    tmp = 0;
                }
                else
                {
                    tmp = 1;
                }
                Down = (tmp != 0);
            }
        }
        
        /// <summary>
        /// A left release inside the button releases a drop-down button. A release outside leaves
        /// Down as MouseMove last set it.
        /// </summary>
        protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            base.MouseUp(Button, Shift, X, Y);
            if (Button == TMouseButton.mbLeft && X >= 0 && X < ClientWidth && Y >= 0 && Y <= ClientHeight
                         && Style == TToolButtonStyle.tbsDropDown)
            {
                Down = false;
            }
        }
        
        /// <summary>
        /// A linked drop-down menu or menu item that is being freed is cleared, so the button does
        /// not keep a reference to a destroyed component.
        /// </summary>
        protected internal override void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            if (Operation == TOperation.opRemove)
            {
                if (object.Equals(AComponent, DropdownMenu))
                {
                    DropdownMenu = null;
                }
                else if (object.Equals(AComponent, MenuItem))
                {
                    MenuItem = null;
                }
            }
        }
        
        /// <summary>
        /// Draws only when a toolbar is attached. There are three parts: a drop-down arrow edge,
        /// drawn only for a specific common controls version on non-flat bars with no menu open; a
        /// divider line; and design-time outlines.
        /// </summary>
        protected internal override void Paint()
        {
            TCanvas LCanvas = default(TCanvas);
            TRect AButton = default(TRect);
            TCanvas ACanvas = default(TCanvas);
            TRect AButton_2 = default(TRect);
            TCanvas LCanvas_2 = default(TCanvas);
            TThemedElementDetails Details = default(TThemedElementDetails);
            if (FToolBar != null)
            {
                if (Style == TToolButtonStyle.tbsDropDown && !FToolBar.Flat && !FToolBar.FMenuDropped && Elrevia.Vcl.Units.ComCtrls.GetComCtlVersion() 
                            == 327760)
                {
                    LCanvas = Canvas;
                    if (!Down)
                    {
                        // The arrow part is the rightmost 14 pixels. When down it moves 1 pixel
                        // right and starts 1 pixel higher.
                        AButton = Elrevia.Vcl.Units.Types.Rect(Width - 14, 1, Width, Height);
                        Elrevia.Vcl.Units.Windows.DrawEdge(LCanvas.Handle, ref AButton, 1u, 14u);
                        AButton.Top = 0;
                        Elrevia.Vcl.Units.Windows.DrawEdge(LCanvas.Handle, ref AButton, 6u, 1u);
                    }
                    else
                    {
                        AButton = Elrevia.Vcl.Units.Types.Rect(Width - 14 + 1, -1, Width, Height);
                        Elrevia.Vcl.Units.Windows.DrawEdge(LCanvas.Handle, ref AButton, 10u, 14u);
                        Elrevia.Vcl.Units.Windows.DrawEdge(LCanvas.Handle, ref AButton, 6u, 1u);
                    }
                }
                if (Style == TToolButtonStyle.tbsDivider)
                {
                    ACanvas = Canvas;
                    // The divider is drawn starting 1 pixel left of the centre. For example, Width
                    // 8 starts at x 3.
                    AButton_2 = Elrevia.Vcl.Units.Types.Rect(Width / 2 - 1, 0, Width, Height);
                    if (Themes.ThemeServices().ThemesEnabled)
                    {
                        Details = Themes.ThemeServices().GetElementDetails(TThemedToolBar.ttbSeparatorNormal);
                        Themes.ThemeServices().DrawElement(ACanvas.Handle, Details, AButton_2);
                    }
                    else
                    {
                        Elrevia.Vcl.Units.Windows.DrawEdge(ACanvas.Handle, ref AButton_2, 6u, 1u);
                    }
                }
                // In the designer, separators get a dotted XOR outline so they can be seen.
                // Buttons that are not down on flat or themed bars get an edge, since otherwise
                // they would draw no border.
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
                {
                    TToolButtonStyle tmp = Style;
                    if ((tmp >= TToolButtonStyle.tbsSeparator) && (tmp < TToolButtonStyle.tbsTextButton))
                    {
                        LCanvas_2 = Canvas;
                        LCanvas_2.Pen.Style = TPenStyle.psDot;
                        LCanvas_2.Pen.Mode = TPenMode.pmXor;
                        LCanvas_2.Pen.Color = (TColor)16767182;
                        LCanvas_2.Brush.Style = TBrushStyle.bsClear;
                        LCanvas_2.Rectangle(0, 0, ClientWidth, ClientHeight);
                    }
                    else
                    {
                        if (FToolBar.Flat || Themes.ThemeServices().ThemesEnabled)
                        {
                            if (!Down)
                            {
                                AButton_2 = Elrevia.Vcl.Units.Types.Rect(0, 0, Width, Height);
                                if (Themes.ThemeServices().ThemesEnabled)
                                {
                                    Details = Themes.ThemeServices().GetElementDetails(TThemedToolBar.ttbButtonHot);
                                    Themes.ThemeServices().DrawEdge(Canvas.Handle, Details, AButton_2, 4u, 15u);
                                }
                                else
                                {
                                    Elrevia.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref AButton_2, 4u, 15u);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Asks the toolbar to refresh the native entry at this button's index. Does nothing when
        /// no toolbar is attached.
        /// </summary>
        protected internal virtual void RefreshControl()
        {
            if (FToolBar != null)
            {
                FToolBar.RefreshButton(Index);
            }
        }
        
        /// <summary>
        /// Resizing is deferred while loading. Once the toolbar has been loaded it lays out all the
        /// buttons together.
        /// </summary>
        protected internal override void SetAutoSize(bool Value)
        {
            if (Value != AutoSize)
            {
                FAutoSize = Value;
                UpdateControl();
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && FToolBar != null)
                {
                    if (FToolBar.ShowCaptions || FToolBar.AllowTextButtons && (FStyle == TToolButtonStyle.tbsTextButton))
                    {
                        FToolBar.FButtonWidth = 0;
                        FToolBar.FButtonHeight = 0;
                        FToolBar.RecreateButtons();
                    }
                }
            }
        }
        
        /// <summary>
        /// Detaches from the old toolbar before parenting to the new one, so a button is never
        /// listed by two toolbars. Passing null only detaches.
        /// </summary>
        protected internal void SetToolBar(TToolBar AToolBar)
        {
            if (!object.Equals(FToolBar, AToolBar))
            {
                if (FToolBar != null)
                {
                    FToolBar.RemoveButton(this);
                }
                Parent = AToolBar;
                if (AToolBar != null)
                {
                    AToolBar.InsertButton(this);
                }
            }
        }
        
        /// <summary>
        /// Pushes this button's current state to the toolbar entry at its index. Does nothing when
        /// no toolbar is attached.
        /// </summary>
        protected internal virtual void UpdateControl()
        {
            if (FToolBar != null)
            {
                FToolBar.UpdateButton(Index);
            }
        }
        
        /// <summary>
        /// While loading, a button placed on a toolbar takes the toolbar's height. It also takes
        /// the toolbar's width unless it is a separator-style button, which keeps its own width.
        /// </summary>
        protected internal override void ValidateContainer(System.ComponentModel.Component AComponent)
        {
            int LWidth = 0;
            base.ValidateContainer(AComponent);
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0 && 
                        (AComponent as object) is TToolBar)
            {
                TToolButtonStyle tmp = Style;
                if (!((tmp < TToolButtonStyle.tbsSeparator) || (tmp >= TToolButtonStyle.tbsTextButton)))
                {
                    LWidth = Width;
                }
                else
                {
                    LWidth = ((AComponent as object) as TToolBar).ButtonWidth;
                }
                SetBounds(Left, Top, LWidth, ((AComponent as object) as TToolBar).ButtonHeight);
            }
        }
        
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class ToolButtonClass : TGraphicControl.GraphicControlClass
        {
            public static ToolButtonClass Instance;
            
            public ToolButtonClass()
            {
                FInstanceTypeHandle = typeof(TToolButton).TypeHandle;
                FClassParent = TGraphicControl.GraphicControlClass.Instance;
            }

            static ToolButtonClass()
            {
                Instance = new TToolButton.ToolButtonClass();
                RuntimeHelpers.RunClassConstructor(typeof(TToolButton).TypeHandle);
            }

            public override object CreateControl(System.ComponentModel.Component AOwner)
            {
                object result = new TToolButton(AOwner);
                return result;
            }
        }
        
        /// <summary>
        /// True only at run time, when there is an auto-popup drop-down menu or a menu item and the
        /// toolbar accepts the drop-down.
        /// </summary>
        public virtual bool CheckMenuDropdown()
        {
            int tmp;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || 
                        ((DropdownMenu == null || !DropdownMenu.AutoPopup) && MenuItem == null) || 
                        FToolBar == null || !FToolBar.CheckMenuDropdown(this))
            {
                tmp = 0;
            }
            else
            {
                tmp = 1;
            }
            bool result = tmp != 0;
            return result;
        }
        
        protected internal override void Click()
        {
            base.Click();
        }
        
        /// <summary>
        /// Moves made by the designer or by dragging go through the toolbar, which may reorder the
        /// button, instead of straight to the base bounds. The toolbar path is used only when the
        /// bounds change, no BeginUpdate is open, the component is not loading and a toolbar is
        /// attached. Otherwise the base bounds are set directly.
        /// </summary>
        public override void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
        {
            int ButtonIndex = 0;
            bool RePaint = false;
            bool needs_update = false;
            bool cond = false;
            TToolButtonStyle tmp;
            bool cond_2 = false;
            TToolButtonStyle tmp_3;
            int tmp_4;
            bool needs_bounds = false;
            TToolButtonStyle tmp_5;
            if ((ALeft != Left || ATop != Top || AWidth != Width || AHeight != Height) && 
                        FUpdateCount == 0 && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && 
                        FToolBar != null)
            {
                ButtonIndex = Index;
                // ReorderButton returns the index the button ends up at. Any result other than the
                // current index means the order changed and the whole bar must be laid out again.
                RePaint = !(FToolBar.ReorderButton(ButtonIndex, ALeft, ATop) == ButtonIndex);
                if (RePaint)
                {
                    needs_bounds = false;
                    // After a reorder, the lower of the old and new indexes is kept, so the
                    // refresh starts at the first position that moved.
                    if (Index < ButtonIndex)
                    {
                        ButtonIndex = Index;
                    }
                }
                else
                {
                    tmp = Style;
                    // Without a reorder, only a separator-style button whose width changed needs
                    // its own bounds stored. Other styles take their width from the toolbar.
                    needs_bounds = (tmp >= TToolButtonStyle.tbsSeparator) && (tmp < TToolButtonStyle.tbsTextButton) && 
                                AWidth != Width;
                    RePaint = needs_bounds;
                }
                if (Style == TToolButtonStyle.tbsDropDown)
                {
                    if (Elrevia.Vcl.Units.ComCtrls.GetComCtlVersion() >= 262215 || 
                                !FToolBar.Flat)
                    {
                        // A drop-down button's width is adjusted by the same delta from the
                        // toolbar's button width. For example, ButtonWidth 23, Width 36 and a
                        // requested AWidth 40 give 23 + 40 - 36 = 27.
                        AWidth = FToolBar.ButtonWidth + AWidth - Width;
                    }
                }
                tmp_3 = Style;
                // The width counts as a change for the whole toolbar only for non-separator styles
                // whose width differs from ButtonWidth. Separators keep their own widths.
                if ((tmp_3 >= TToolButtonStyle.tbsSeparator) && (tmp_3 < TToolButtonStyle.tbsTextButton)
                            || AWidth == FToolBar.ButtonWidth)
                {
                    tmp_4 = 0;
                }
                else
                {
                    tmp_4 = 1;
                }
                cond = tmp_4 != 0;
                cond_2 = !(AHeight == FToolBar.ButtonHeight);
                if (needs_bounds)
                {
                    base.SetBounds(ALeft, ATop, AWidth, AHeight);
                }
                // Only at design time does resizing one button change the shared ButtonWidth or
                // ButtonHeight of the toolbar.
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
                {
                    if (cond)
                    {
                        FToolBar.ButtonWidth = AWidth;
                    }
                    if (cond_2)
                    {
                        FToolBar.ButtonHeight = AHeight;
                    }
                }
                // A full resize and reposition runs only when something needs repainting and the
                // shared sizes were left alone. In all other cases only this button is
                // repositioned.
                needs_update = (RePaint && !cond && !cond_2)?true:false;
                if (needs_update)
                {
                    if (needs_bounds)
                    {
                        tmp_5 = Style;
                        if ((tmp_5 >= TToolButtonStyle.tbsSeparator) && (tmp_5 < TToolButtonStyle.tbsTextButton))
                        {
                            FToolBar.RefreshButton(ButtonIndex);
                        }
                        else
                        {
                            FToolBar.UpdateButton(ButtonIndex);
                        }
                    }
                    FToolBar.ResizeButtons();
                    // Repositioning starts from index 0, because a changed width or order can
                    // shift every button after the first one.
                    FToolBar.RepositionButtons(0);
                }
                else
                {
                    FToolBar.RepositionButton(ButtonIndex);
                }
            }
            else
            {
                base.SetBounds(ALeft, ATop, AWidth, AHeight);
            }
        }
        
        [Browsable(true)]
        public TBasicAction Action
        {
            get
            {
                TBasicAction result = base.Action;
                return result;
            }
            set
            {
                base.Action = value;
            }
        }
        
        public string Caption
        {
            [return: TCaption]
            get
            {
                string result = base.Caption;
                return result;
            }
            [param: In][param: TCaption]
            set
            {
                base.Caption = value;
            }
        }
        
        public bool stored_Caption()
        {
            bool result = base.stored_Caption();
            return result;
        }
        
        public event TNotifyEvent OnClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnClick += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnClick -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnClick()
        {
            TNotifyEvent result = base.get_OnClick();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnClick(TNotifyEvent Value)
        {
            base.set_OnClick(Value);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool stored_OnClick()
        {
            bool result = base.stored_OnClick();
            return result;
        }
        
        public event TContextPopupEvent OnContextPopup
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnContextPopup += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnContextPopup -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TContextPopupEvent get_OnContextPopup()
        {
            TContextPopupEvent result = base.get_OnContextPopup();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnContextPopup(TContextPopupEvent Value)
        {
            base.set_OnContextPopup(Value);
        }
        
        public event TDragDropEvent OnDragDrop
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnDragDrop += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnDragDrop -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TDragDropEvent get_OnDragDrop()
        {
            TDragDropEvent result = base.get_OnDragDrop();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDragDrop(TDragDropEvent Value)
        {
            base.set_OnDragDrop(Value);
        }
        
        public event TDragOverEvent OnDragOver
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnDragOver += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnDragOver -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TDragOverEvent get_OnDragOver()
        {
            TDragOverEvent result = base.get_OnDragOver();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDragOver(TDragOverEvent Value)
        {
            base.set_OnDragOver(Value);
        }
        
        public event TEndDragEvent OnEndDock
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnEndDock += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnEndDock -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TEndDragEvent get_OnEndDock()
        {
            TEndDragEvent result = base.get_OnEndDock();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEndDock(TEndDragEvent Value)
        {
            base.set_OnEndDock(Value);
        }
        
        public event TEndDragEvent OnEndDrag
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnEndDrag += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnEndDrag -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TEndDragEvent get_OnEndDrag()
        {
            TEndDragEvent result = base.get_OnEndDrag();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEndDrag(TEndDragEvent Value)
        {
            base.set_OnEndDrag(Value);
        }
        
        public event TMouseActivateEvent OnMouseActivate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnMouseActivate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnMouseActivate -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMouseActivateEvent get_OnMouseActivate()
        {
            TMouseActivateEvent result = base.get_OnMouseActivate();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseActivate(TMouseActivateEvent Value)
        {
            base.set_OnMouseActivate(Value);
        }
        
        public event TMouseEvent OnMouseDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnMouseDown += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnMouseDown -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMouseEvent get_OnMouseDown()
        {
            TMouseEvent result = base.get_OnMouseDown();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseDown(TMouseEvent Value)
        {
            base.set_OnMouseDown(Value);
        }
        
        public event TNotifyEvent OnMouseEnter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnMouseEnter += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnMouseEnter -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnMouseEnter()
        {
            TNotifyEvent result = base.get_OnMouseEnter();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseEnter(TNotifyEvent Value)
        {
            base.set_OnMouseEnter(Value);
        }
        
        public event TNotifyEvent OnMouseLeave
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnMouseLeave += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnMouseLeave -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnMouseLeave()
        {
            TNotifyEvent result = base.get_OnMouseLeave();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseLeave(TNotifyEvent Value)
        {
            base.set_OnMouseLeave(Value);
        }
        
        public event TMouseMoveEvent OnMouseMove
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnMouseMove += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnMouseMove -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMouseMoveEvent get_OnMouseMove()
        {
            TMouseMoveEvent result = base.get_OnMouseMove();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseMove(TMouseMoveEvent Value)
        {
            base.set_OnMouseMove(Value);
        }
        
        public event TMouseEvent OnMouseUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnMouseUp += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnMouseUp -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMouseEvent get_OnMouseUp()
        {
            TMouseEvent result = base.get_OnMouseUp();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseUp(TMouseEvent Value)
        {
            base.set_OnMouseUp(Value);
        }
        
        public event TStartDockEvent OnStartDock
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnStartDock += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnStartDock -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TStartDockEvent get_OnStartDock()
        {
            TStartDockEvent result = base.get_OnStartDock();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnStartDock(TStartDockEvent Value)
        {
            base.set_OnStartDock(Value);
        }
        
        public event TStartDragEvent OnStartDrag
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnStartDrag += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnStartDrag -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TStartDragEvent get_OnStartDrag()
        {
            TStartDragEvent result = base.get_OnStartDrag();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnStartDrag(TStartDragEvent Value)
        {
            base.set_OnStartDrag(Value);
        }
    }
}
