/*
 * Implements a toolbar button control that keeps its own state fields (down, indeterminate,
 * marked, wrap, image index, style, dropdown) and mirrors most changes into the TToolBar held in
 * FToolBar. Setters store the new value first and, if a toolbar is attached, either send it a
 * message keyed by the button's Index or ask it to refresh, update, recreate, resize or reposition
 * its buttons; with no toolbar they only store the value. GetButtonState packs those fields into a
 * byte and SetButtonState unpacks a byte back into them. Rebuilds are skipped while the component
 * is loading, and SetBounds hands sizing and placement to the toolbar unless an update count is
 * open. The mouse overrides give dropdown-style buttons press-and-track behaviour through Down.
 */
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Units;
    
    /// <summary>
    /// A graphic control whose size and position are mostly decided by its toolbar: the toolbar's
    /// ButtonWidth and ButtonHeight are applied on load, and SetBounds routes changes through the
    /// toolbar's reorder and reposition calls.
    /// </summary>
    [Elrevia.Delphi.TUnitName(@"Elrevia.Vcl.ComCtrls")]
    public class TToolButton : TGraphicControl
    {
        /// <summary>
        /// Recomputed on every read from the toolbar's FButtons list, so it follows reordering; -1
        /// when the button is on no toolbar. Every toolbar message and refresh call below addresses
        /// the button by this value.
        /// </summary>
        [Browsable(false)]
        public int Index
        {
            get
            {
                return GetIndex();
            }
        }
        
        /// <summary>
        /// A plain stored flag; unlike the other state properties, its setter notifies nothing.
        /// </summary>
        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool AllowAllUp
        {
            get
            {
                return this.FAllowAllUp;
            }
            set
            {
                this.FAllowAllUp = value;
            }
        }
        
        /// <summary>
        /// The setter goes through SetAutoSize, which can reset the toolbar's cached button size
        /// and rebuild every button.
        /// </summary>
        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool AutoSize
        {
            get
            {
                return FAutoSize;
            }
            set
            {
                SetAutoSize(value);
            }
        }
        
        /// <summary>
        /// The setter goes through SetDown, which notifies the toolbar only when the value actually
        /// changes.
        /// </summary>
        public bool Down
        {
            get
            {
                return FDown;
            }
            set
            {
                SetDown(value);
            }
        }
        
        /// <summary>
        /// Returns false while the action link has Checked linked, because ActionChange then
        /// supplies Down from the action's Checked.
        /// </summary>
        public bool stored_Down()
        {
            return IsCheckedStored();
        }
        
        /// <summary>
        /// DragCursor, DragKind and DragMode only forward to the inherited properties; DragKind
        /// also decides the hit-test result in CMHitTest.
        /// </summary>
        [Browsable(true)]
        [DefaultValue((short)(-12))]
        public TCursor DragCursor
        {
            get
            {
                return base.DragCursor;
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
                return base.DragKind;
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
                return base.DragMode;
            }
            set
            {
                base.DragMode = value;
            }
        }
        
        /// <summary>
        /// The setter registers a free notification on the menu, so Notification can clear this
        /// reference when the menu is removed.
        /// </summary>
        [Browsable(true)]
        public TPopupMenu DropdownMenu
        {
            get
            {
                return FDropdownMenu;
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
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }
        
        public bool stored_Enabled()
        {
            return base.stored_Enabled();
        }
        
        /// <summary>
        /// Lets a disabled button keep its dropdown working: GetButtonState and SetEnableDropdown
        /// treat it as an alternative to Enabled.
        /// </summary>
        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool EnableDropdown
        {
            get
            {
                return FEnableDropdown;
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
                return FGrouped;
            }
            set
            {
                SetGrouped(value);
            }
        }
        
        /// <summary>
        /// Forwarded unchanged to the base; see stored_Height for why it is never streamed.
        /// </summary>
        public int Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }
        
        /// <summary>
        /// Always false: height is not kept per button, since ValidateContainer applies the
        /// toolbar's ButtonHeight during load.
        /// </summary>
        public bool stored_Height()
        {
            return false;
        }
        
        /// <summary>
        /// The default is -1, which ActionChange treats as unset when CheckDefaults is on.
        /// </summary>
        public int ImageIndex
        {
            [return: TImageIndex]
            get
            {
                return FImageIndex;
            }
            [param: TImageIndex]
            set
            {
                SetImageIndex(value);
            }
        }
        
        /// <summary>
        /// False while the action link has ImageIndex linked; otherwise true.
        /// </summary>
        public bool stored_ImageIndex()
        {
            return IsImageIndexStored();
        }
        
        /// <summary>
        /// The setter clears Down before setting this flag, so the two are never both true after
        /// SetIndeterminate.
        /// </summary>
        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool Indeterminate
        {
            get
            {
                return this.FIndeterminate;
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
                return this.FMarked;
            }
            set
            {
                SetMarked(value);
            }
        }
        
        /// <summary>
        /// Assigning a non-null item copies several of its properties onto the button; see
        /// SetMenuItem.
        /// </summary>
        [Browsable(true)]
        public TMenuItem MenuItem
        {
            get
            {
                return FMenuItem;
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
                return base.ParentShowHint;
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
                return base.PopupMenu;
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
                return FWrap;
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
                return base.ShowHint;
            }
            set
            {
                base.ShowHint = value;
            }
        }
        
        public bool stored_ShowHint()
        {
            return base.stored_ShowHint();
        }
        
        /// <summary>
        /// Many branches below test whether the style falls in the range from tbsSeparator up to,
        /// but not including, tbsTextButton. Those styles keep their own width; all the others take
        /// the toolbar's ButtonWidth.
        /// </summary>
        [Browsable(true)]
        [DefaultValue((short)0)]
        public TToolButtonStyle Style
        {
            get
            {
                return FStyle;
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
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }
        
        public bool stored_Visible()
        {
            return base.stored_Visible();
        }
        
        public int Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }
        
        /// <summary>
        /// Width is stored only for styles in the tbsSeparator..tbsTextButton range. Other buttons
        /// get their width from the toolbar, as ValidateContainer shows.
        /// </summary>
        public bool stored_Width()
        {
            return IsWidthStored();
        }
        /// <summary>
        /// Backing fields for the properties above; the setters write them before notifying the
        /// toolbar. SetButtonState writes several of them directly, without notifying.
        /// </summary>
        internal bool FAllowAllUp;
        internal bool FAutoSize;
        internal bool FDown;
        internal bool FGrouped;
        /// <summary>
        /// -1 until assigned, set in the constructor.
        /// </summary>
        internal int FImageIndex;
        internal bool FIndeterminate;
        internal bool FMarked;
        internal TMenuItem FMenuItem;
        internal TPopupMenu FDropdownMenu;
        internal bool FEnableDropdown;
        internal bool FWrap;
        internal TToolButtonStyle FStyle;
        /// <summary>
        /// Nesting counter from BeginUpdate/EndUpdate; while it is non-zero, SetBounds skips the
        /// toolbar logic and applies bounds directly.
        /// </summary>
        internal int FUpdateCount;
        /// <summary>
        /// The owning toolbar, or null. Every setter checks it before sending messages, so a button
        /// that is on no toolbar only records state.
        /// </summary>
        protected internal TToolBar FToolBar;
        
        public TToolButton(System.ComponentModel.Component AOwner) : 
                base(AOwner)
        {
            // With themes available, csCaptureMouse is left out of ControlStyle. MouseMove's drag
            // tracking only acts while MouseCapture is true.
            if (Themes.ThemeServices().ThemesAvailable)
            {
                this.ControlStyle = TControlStyle.csClickEvents | TControlStyle.csSetCaption;
            }
            else
            {
                this.ControlStyle = TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | 
                            TControlStyle.csSetCaption;
            }
            // Default geometry, set while FToolBar is still null; once the button is loaded onto a
            // toolbar, ValidateContainer overrides it with the toolbar's sizes.
            this.Width = 23;
            this.Height = 22;
            // -1 is the value ActionChange treats as an unset image index.
            this.FImageIndex = -1;
            this.FStyle = TToolButtonStyle.tbsButton;
        }
        
        /// <summary>
        /// Forces the ComCtrls unit's static initialisation to run first, so tables such as
        /// ButtonStates and helpers like GetComCtlVersion are ready before any instance uses them.
        /// </summary>
        static TToolButton()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.ComCtrls).TypeHandle);
        }
        
        /// <summary>
        /// ORs entries of the ButtonStates table into one byte, one per active flag. Example: a
        /// tbsCheck button that is down, enabled, visible and on an enabled toolbar yields
        /// ButtonStates[0] | ButtonStates[2].
        /// </summary>
        internal byte GetButtonState()
        {
            byte result = (byte)0;
            if (FDown)
            {
                // A check-style button and any other style contribute different table entries for
                // the same down state.
                if (Style == TToolButtonStyle.tbsCheck)
                {
                    result = (byte)(result | Elrevia.Vcl.Units.ComCtrls.ButtonStates[0]);
                }
                else
                {
                    result = (byte)(result | Elrevia.Vcl.Units.ComCtrls.ButtonStates[1]);
                }
            }
            // The enabled bit is set when either Enabled or EnableDropdown is true, and only if
            // the toolbar is absent or itself enabled.
            if (Enabled || FEnableDropdown)
            {
                if (FToolBar == null || FToolBar.Enabled)
                {
                    result = (byte)(result | Elrevia.Vcl.Units.ComCtrls.ButtonStates[2]);
                }
            }
            // The hidden bit is never set at design time, so a hidden button still shows in the
            // designer.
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
        /// Linear IndexOf on the toolbar's list; the list position is the button's identity in all
        /// toolbar calls.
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
        
        internal bool IsCheckedStored()
        {
            bool Stored;
            // ActionLink is cast to TToolButtonActionLink, the type named by GetActionLinkClass.
            if ((ActionLink != null) && (ActionLink as TToolButtonActionLink).IsCheckedLinked())
            {
                Stored = false;
            }
            else
            {
                Stored = true;
            }
            return Stored;
        }
        
        internal bool IsImageIndexStored()
        {
            bool Stored;
            if ((ActionLink != null) && (ActionLink as TToolButtonActionLink).IsImageIndexLinked())
            {
                Stored = false;
            }
            else
            {
                Stored = true;
            }
            return Stored;
        }
        
        /// <summary>
        /// Returns true only for styles in the tbsSeparator..tbsTextButton range; all other styles
        /// report false.
        /// </summary>
        internal bool IsWidthStored()
        {
            TToolButtonStyle ButtonStyle = Style;
            bool Stored;
            if ((ButtonStyle < TToolButtonStyle.tbsSeparator) || (ButtonStyle >= TToolButtonStyle.tbsTextButton))
            {
                Stored = false;
            }
            else
            {
                Stored = true;
            }
            return Stored;
        }
        
        /// <summary>
        /// Reverses GetButtonState using fixed bit masks. FDown, FIndeterminate, FWrap and FMarked
        /// are written straight to the fields, so no messages go back to the toolbar for them;
        /// Enabled and Visible go through their properties.
        /// </summary>
        internal void SetButtonState(byte State)
        {
            // Either of the two lowest bits counts as down, matching the two table entries
            // GetButtonState can use for Down.
            FDown = (State & 3) != 0;
            Enabled = (State & 4) != 0;
            // Visibility is left untouched at design time, matching GetButtonState, which never
            // reports hidden there.
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
            {
                Visible = (State & 8) == 0;
            }
            // Equivalent to "not down and bit 16 set". Example: State 20 (4|16) gives enabled, not
            // down, indeterminate; State 17 (1|16) gives down and not indeterminate, because down
            // wins.
            this.FIndeterminate = !(FDown || (State & 16) == 0);
            FWrap = (State & 32) != 0;
            FMarked = (State & 128) != 0;
        }
        
        /// <summary>
        /// Acts only on a real change; the toolbar is then sent the new down value and asked to
        /// refresh the states of all its buttons.
        /// </summary>
        internal void SetDown(bool Value)
        {
            if (Value != FDown)
            {
                FDown = Value;
                if (FToolBar != null)
                {
                    // The message is picked from DownMessage: index 1 for tbsCheck buttons, index
                    // 0 for every other style. Its arguments are the button's Index and 1 or 0.
                    FToolBar.Perform((uint)ButtonDownMap.DownMessage[(Style == TToolButtonStyle.tbsCheck)?1:0], 
                                (IntPtr)Index, (IntPtr)(Value ? 1 : 0));
                    FToolBar.UpdateButtonStates();
                }
            }
        }
        
        /// <summary>
        /// A replaced menu is not unregistered; only the new, non-null menu gets a free
        /// notification.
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
        /// Works with CMEnabledChanged, which stays silent while EnableDropdown is on. Together
        /// they decide which value message 1025 carries for this button.
        /// </summary>
        internal void SetEnableDropdown(bool Value)
        {
            if (FEnableDropdown != Value)
            {
                FEnableDropdown = Value;
                // Only a disabled button needs the message: if the button is enabled, the
                // toolbar's state for it already follows Enabled through CMEnabledChanged.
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
        /// There is no toolbar message for grouping; UpdateControl has the toolbar re-read the
        /// button.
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
        /// Order: store the index, refresh the toolbar's copy of the button, send message 1067 with
        /// Index and the new value, then repaint and rebuild where needed.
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
                    // Transparent or flat toolbars draw the button through this control, so it is
                    // repainted explicitly.
                    if (FToolBar.Transparent || FToolBar.Flat)
                    {
                        Invalidate();
                    }
                    // Text buttons are rebuilt through RecreateButtons when the image changes,
                    // except while loading, when the toolbar has not yet built its buttons.
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && Style == 
                                TToolButtonStyle.tbsTextButton)
                    {
                        FToolBar.RecreateButtons();
                    }
                }
            }
        }
        
        /// <summary>
        /// Acts only on a change. Setting it to true releases Down through SetDown first, which
        /// also notifies the toolbar, so the down and indeterminate states are not both sent.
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
                    FToolBar.Perform(1029u, (IntPtr)Index, (IntPtr)(Value ? 1 : 0));
                }
            }
        }
        
        /// <summary>
        /// Sends message 1030 with Index and 1 or 0 when a toolbar is attached; otherwise it only
        /// stores the flag.
        /// </summary>
        internal void SetMarked(bool Value)
        {
            if (FMarked != Value)
            {
                FMarked = Value;
                if (FToolBar != null)
                {
                    FToolBar.Perform(1030u, (IntPtr)Index, (IntPtr)(Value ? 1 : 0));
                }
            }
        }
        
        /// <summary>
        /// A non-null item overwrites Action, Caption, Down, Enabled, Hint, ImageIndex and Visible.
        /// Passing null only drops the reference and leaves the copied values in place.
        /// </summary>
        internal void SetMenuItem(TMenuItem Value)
        {
            if (Value != null)
            {
                // Registers a free notification only for a different item, so reassigning the same
                // item does not register twice.
                if (!object.Equals(FMenuItem, Value))
                {
                    Value.FreeNotification(this);
                }
                // Action is assigned first, so the property copies that follow overwrite whatever
                // the action assignment may have set.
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
        /// Always invalidates on a change. If the toolbar is attached and not loading, it then
        /// picks the lightest toolbar update that fits the new style and ends with AdjustSize.
        /// </summary>
        internal void SetStyle(TToolButtonStyle Value)
        {
            if (FStyle != Value)
            {
                FStyle = Value;
                Invalidate();
                // While loading, only the field changes; the toolbar builds its buttons with the
                // final style afterwards.
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && FToolBar != null)
                {
                    // Reads as ShowCaptions or (AllowTextButtons and text-button style). In that
                    // case the toolbar's cached button width and height are zeroed before every
                    // button is recreated, so the sizes are worked out again.
                    if (FToolBar.ShowCaptions || FToolBar.AllowTextButtons && (FStyle == TToolButtonStyle.tbsTextButton))
                    {
                        FToolBar.FButtonWidth = 0;
                        FToolBar.FButtonHeight = 0;
                        FToolBar.RecreateButtons();
                    }
                    else
                    {
                        // Range styles only need a refresh; tbsDropDown needs a full
                        // RecreateButtons; any other style is updated in place. Each of these is
                        // followed by a resize and a reposition from this button onward.
                        TToolButtonStyle ButtonStyle = Style;
                        if ((ButtonStyle >= TToolButtonStyle.tbsSeparator) && (ButtonStyle < TToolButtonStyle.tbsTextButton))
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
                    // Runs in both branches, so the toolbar's size catches up after either rebuild
                    // path.
                    FToolBar.AdjustSize();
                }
            }
        }
        
        /// <summary>
        /// Refreshes the toolbar's copy of this button so the new wrap state reaches it; with no
        /// toolbar, only the field changes.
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
        /// While EnableDropdown is on, this message is skipped, so a disabled button keeps the
        /// state SetEnableDropdown gave it. Otherwise it sends 1025 with Index and 1 when enabled
        /// or 0 when disabled.
        /// </summary>
        [MessageMethod(45068)]
        public virtual void CMEnabledChanged(ref TMessage Message)
        {
            if (FToolBar != null && !FEnableDropdown)
            {
                FToolBar.Perform(1025u, (IntPtr)Index, (IntPtr)(Enabled ? 1 : 0));
            }
        }
        
        /// <summary>
        /// Gives a hit result of 0 for styles in the tbsSeparator..tbsTextButton range, unless
        /// DragKind is dkDock; every other case gives 1.
        /// </summary>
        [MessageMethod(45066)]
        public virtual void CMHitTest(ref TWMPosition Message)
        {
            TWMPosition PositionMessage = Message;
            TToolButtonStyle ButtonStyle = Style;
            int HitResult;
            if ((ButtonStyle >= TToolButtonStyle.tbsSeparator) && (ButtonStyle < TToolButtonStyle.tbsTextButton) 
                        && DragKind != TDragKind.dkDock)
            {
                HitResult = 0;
            }
            else
            {
                HitResult = 1;
            }
            PositionMessage.Result = (IntPtr)HitResult;
        }
        
        /// <summary>
        /// The default handling runs first so the new caption is in place before UpdateControl
        /// copies it to the toolbar. Then the same cache reset and rebuild as SetStyle and
        /// SetAutoSize is applied when captions affect button size.
        /// </summary>
        [MessageMethod(45074)]
        public virtual void CMTextChanged(ref TMessage Message)
        {
            // The message is boxed for DefaultHandler and read back afterwards, so any change the
            // handler makes is kept.
            object MessageObj = Message;
            DefaultHandler(ref MessageObj);
            Message = MessageObj as TMessage;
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
        /// Does nothing at design time, where hidden buttons stay shown, or when the button is on
        /// no toolbar.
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
                // Message 1047 fills Button for this Index. A zero return is taken as failure, and
                // then no state message is sent.
                if (ToolBar_.Perform(1047u, (IntPtr)Index, ref Button) != IntPtr.Zero)
                {
                    // 1 when hidden and 0 when visible; it is sent with message 1028 for the
                    // command id read back from the toolbar, not for the Index.
                    NewState = (ushort)(!Visible ? 1 : 0);
                    Style = NewState | 0;
                    ToolBar_.Perform(1028u, (IntPtr)Button.idCommand, (IntPtr)Style);
                }
                // Resizes an auto-sizing toolbar before the button is updated and the buttons from
                // this one onward are repositioned.
                if (ToolBar_.AutoSize)
                {
                    ToolBar_.AdjustSize();
                }
                UpdateControl();
                FToolBar.RepositionButtons(Index);
            }
        }
        
        /// <summary>
        /// After the base has applied the action, copies Checked and ImageIndex from any
        /// TCustomAction, and PopupMenu, DropdownMenu and EnableDropdown from a
        /// TCustomControlAction.
        /// </summary>
        protected internal override void ActionChange(object Sender, bool CheckDefaults)
        {
            TCustomControlAction Value = default(TCustomControlAction);
            base.ActionChange(Sender, CheckDefaults);
            if (Sender is TCustomAction)
            {
                TCustomAction ActionValue = Sender as TCustomAction;
                // With CheckDefaults on, a value is overwritten only while it still holds its
                // default: Down false, ImageIndex -1, a null menu, EnableDropdown false. Example:
                // ImageIndex 3 is kept, while -1 is replaced by the action's index.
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
                Value = Sender as TCustomControlAction;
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
        /// The reverse of ActionChange for two fields: a TCustomAction destination receives the
        /// button's Down as Checked, and its ImageIndex.
        /// </summary>
        protected internal override void AssignTo(MarshalByRefObject Dest)
        {
            base.AssignTo(Dest);
            if (Dest is TCustomAction)
            {
                TCustomAction DestAction = Dest as TCustomAction;
                DestAction.Checked = Down;
                DestAction.ImageIndex = ImageIndex;
            }
        }
        
        /// <summary>
        /// BeginUpdate and EndUpdate only move FUpdateCount. SetBounds reads it, so calls must be
        /// paired for toolbar-driven bounds handling to resume.
        /// </summary>
        protected internal virtual void BeginUpdate()
        {
            FUpdateCount++;
        }
        
        protected internal virtual void EndUpdate()
        {
            FUpdateCount--;
        }
        
        /// <summary>
        /// Names TToolButtonActionLink's class as the link class. IsCheckedStored and
        /// IsImageIndexStored cast ActionLink to that type.
        /// </summary>
        [return: Elrevia.Delphi.TAliasType(typeof(TControlActionLink.ActionLinkKind))]
        protected internal override TControlActionLink.ActionLinkKind GetActionLinkClass()
        {
            return TToolButtonActionLink.ToolButtonActionLinkClass.Instance;
        }
        
        /// <summary>
        /// A left press on a dropdown-style button toggles Down before the base handling runs. This
        /// happens when the button is enabled, or disabled with EnableDropdown on.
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
        /// While the mouse is captured, a dropdown-style button's Down follows the pointer: pressed
        /// when inside, released when outside.
        /// </summary>
        protected internal override void MouseMove(TShiftState Shift, int X, int Y)
        {
            base.MouseMove(Shift, X, Y);
            if (Style == TToolButtonStyle.tbsDropDown && MouseCapture)
            {
                bool Inside;
                // Inside means 0 ≤ X < ClientWidth and 0 ≤ Y ≤ ClientHeight. Example: with a
                // client area of 23 by 22, X = 23 is outside, but Y = 22 is inside.
                if (X < 0 || X >= ClientWidth || Y < 0 || Y > ClientHeight)
                {
                    Inside = false;
                }
                else
                {
                    Inside = true;
                }
                Down = Inside;
            }
        }
        
        /// <summary>
        /// After the base handling, a left release inside the same bounds MouseMove uses releases a
        /// dropdown-style button.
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
        /// On removal, clears whichever reference matches; the else-if means only the dropdown menu
        /// is cleared when the same component matches both.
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
        /// Draws only what the toolbar does not: extra edges for a dropdown style under one exact
        /// common-controls version, the divider line, and design-time outlines. With no toolbar,
        /// nothing is drawn.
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
                // Applies only to a non-flat toolbar whose menu is not currently dropped, and only
                // when GetComCtlVersion returns exactly 327760.
                if (Style == TToolButtonStyle.tbsDropDown && !FToolBar.Flat && !FToolBar.FMenuDropped && Elrevia.Vcl.Units.ComCtrls.GetComCtlVersion() 
                            == 327760)
                {
                    LCanvas = Canvas;
                    if (!Down)
                    {
                        // The arrow part is the rightmost 14 pixels. Example: Width 36 gives a
                        // rect from x 22 to 36, starting at y 1; the second edge is drawn with top
                        // 0.
                        AButton = Elrevia.Vcl.Units.Types.Rect(Width - 14, 1, Width, Height);
                        Elrevia.Vcl.Units.Windows.DrawEdge(LCanvas.Handle, ref AButton, 1u, 14u);
                        AButton.Top = 0;
                        Elrevia.Vcl.Units.Windows.DrawEdge(LCanvas.Handle, ref AButton, 6u, 1u);
                    }
                    else
                    {
                        // When pressed, the rect starts one pixel further right and one above.
                        // Example: Width 36 gives x 23 to 36 and y from -1.
                        AButton = Elrevia.Vcl.Units.Types.Rect(Width - 14 + 1, -1, Width, Height);
                        Elrevia.Vcl.Units.Windows.DrawEdge(LCanvas.Handle, ref AButton, 10u, 14u);
                        Elrevia.Vcl.Units.Windows.DrawEdge(LCanvas.Handle, ref AButton, 6u, 1u);
                    }
                }
                // A divider is drawn through the theme engine when themes are on, and with a plain
                // edge otherwise.
                if (Style == TToolButtonStyle.tbsDivider)
                {
                    ACanvas = Canvas;
                    // The line starts just left of the centre. Example: Width 8 gives left 3.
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
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
                {
                    TToolButtonStyle ButtonStyle = Style;
                    // At design time, range-style buttons get a dotted XOR rectangle so they can
                    // be seen; XOR drawing means a second identical draw would erase it.
                    if ((ButtonStyle >= TToolButtonStyle.tbsSeparator) && (ButtonStyle < TToolButtonStyle.tbsTextButton))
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
                        // Other buttons get a full-size edge, only on flat or themed toolbars and
                        // only when not pressed. It is themed when themes are on and a plain edge
                        // otherwise.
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
        /// Asks the toolbar to refresh this button by Index; this is the call used for range
        /// styles, while UpdateControl covers the others in SetBounds.
        /// </summary>
        protected internal virtual void RefreshControl()
        {
            if (FToolBar != null)
            {
                FToolBar.RefreshButton(Index);
            }
        }
        
        /// <summary>
        /// Acts only on a change. Like CMTextChanged, it updates the button, then zeroes the
        /// toolbar's cached size and recreates all buttons when captions or text buttons are in
        /// play and the component is not loading.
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
        /// Moving between toolbars: the old toolbar removes the button before Parent changes, and
        /// the new one inserts it only after Parent points at it. Passing null detaches the button
        /// and clears Parent.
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
        /// Asks the toolbar to update this button by Index; it does nothing when the button is on
        /// no toolbar.
        /// </summary>
        protected internal virtual void UpdateControl()
        {
            if (FToolBar != null)
            {
                FToolBar.UpdateButton(Index);
            }
        }
        
        /// <summary>
        /// While loading into a TToolBar, forces the toolbar's sizes on the button. Range styles
        /// keep their own width; every style takes ButtonHeight. Example: ButtonWidth 30 and
        /// ButtonHeight 28 turn a normal 23 by 22 button into 30 by 28.
        /// </summary>
        protected internal override void ValidateContainer(System.ComponentModel.Component AComponent)
        {
            int LWidth = 0;
            base.ValidateContainer(AComponent);
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0 && 
                        AComponent is TToolBar)
            {
                TToolButtonStyle ButtonStyle = Style;
                if (!((ButtonStyle < TToolButtonStyle.tbsSeparator) || (ButtonStyle >= TToolButtonStyle.tbsTextButton)))
                {
                    LWidth = Width;
                }
                else
                {
                    LWidth = (AComponent as TToolBar).ButtonWidth;
                }
                SetBounds(Left, Top, LWidth, (AComponent as TToolBar).ButtonHeight);
            }
        }
        
        /// <summary>
        /// Class-reference object that lets TToolButton instances be created by type through
        /// CreateControl; its parent link points to the graphic-control class object.
        /// </summary>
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

            /// <summary>
            /// Creates the single Instance and also runs TToolButton's static constructor, so
            /// ComCtrls is initialised before any button is built through this class.
            /// </summary>
            static ToolButtonClass()
            {
                Instance = new TToolButton.ToolButtonClass();
                RuntimeHelpers.RunClassConstructor(typeof(TToolButton).TypeHandle);
            }

            public override object CreateControl(System.ComponentModel.Component AOwner)
            {
                return new TToolButton(AOwner);
            }
        }
        
        /// <summary>
        /// False at design time, when there is neither an auto-popup dropdown menu nor a menu item,
        /// or when there is no toolbar. Because of short-circuiting, the toolbar's own
        /// CheckMenuDropdown is asked only when all those checks pass.
        /// </summary>
        public virtual bool CheckMenuDropdown()
        {
            bool CanDrop;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || 
                        ((DropdownMenu == null || !DropdownMenu.AutoPopup) && MenuItem == null) || 
                        FToolBar == null || !FToolBar.CheckMenuDropdown(this))
            {
                CanDrop = false;
            }
            else
            {
                CanDrop = true;
            }
            return CanDrop;
        }
        
        protected internal override void Click()
        {
            base.Click();
        }
        
        /// <summary>
        /// Runs the toolbar-driven path only when the bounds actually change, no update is open,
        /// the component is not loading and a toolbar exists. Every other call goes straight to the
        /// base.
        /// </summary>
        public override void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
        {
            int ButtonIndex = 0;
            bool RePaint = false;
            bool needs_update = false;
            bool width_changes = false;
            TToolButtonStyle bounds_style;
            bool height_changes = false;
            TToolButtonStyle width_style;
            bool needs_bounds = false;
            TToolButtonStyle refresh_style;
            if ((ALeft != Left || ATop != Top || AWidth != Width || AHeight != Height) && 
                        FUpdateCount == 0 && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && 
                        FToolBar != null)
            {
                ButtonIndex = Index;
                // The toolbar's ReorderButton gets the current index and the requested top-left; a
                // result other than ButtonIndex is treated as a move, which needs a repaint but
                // not a direct bounds change.
                RePaint = !(FToolBar.ReorderButton(ButtonIndex, ALeft, ATop) == ButtonIndex);
                if (RePaint)
                {
                    needs_bounds = false;
                    // Index is read again after the reorder, and the smaller of the old and new
                    // positions is kept, so later refreshes start from the earliest affected slot.
                    // Example: 5 to 2 gives 2; 2 to 5 keeps 2.
                    if (Index < ButtonIndex)
                    {
                        ButtonIndex = Index;
                    }
                }
                else
                {
                    bounds_style = Style;
                    // Without a move, only range styles whose width really changes apply new
                    // bounds themselves; on this path the bounds of other styles are never applied
                    // directly.
                    needs_bounds = (bounds_style >= TToolButtonStyle.tbsSeparator) && (bounds_style < TToolButtonStyle.tbsTextButton) && 
                                AWidth != Width;
                    RePaint = needs_bounds;
                }
                if (Style == TToolButtonStyle.tbsDropDown)
                {
                    if (Elrevia.Vcl.Units.ComCtrls.GetComCtlVersion() >= 262215 || 
                                !FToolBar.Flat)
                    {
                        // The requested width is turned into one relative to the toolbar's
                        // ButtonWidth by subtracting the current width. Example: ButtonWidth 23,
                        // Width 36 and a requested 40 give 27.
                        AWidth = FToolBar.ButtonWidth + AWidth - Width;
                    }
                }
                width_style = Style;
                // Range styles never count as a width change. For others, the change is measured
                // against the toolbar's shared ButtonWidth, not the button's own width.
                if ((width_style >= TToolButtonStyle.tbsSeparator) && (width_style < TToolButtonStyle.tbsTextButton)
                            || AWidth == FToolBar.ButtonWidth)
                {
                    width_changes = false;
                }
                else
                {
                    width_changes = true;
                }
                height_changes = !(AHeight == FToolBar.ButtonHeight);
                if (needs_bounds)
                {
                    base.SetBounds(ALeft, ATop, AWidth, AHeight);
                }
                // At design time, resizing one normal button changes the toolbar's shared
                // ButtonWidth or ButtonHeight, and with it every such button.
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
                {
                    if (width_changes)
                    {
                        FToolBar.ButtonWidth = AWidth;
                    }
                    if (height_changes)
                    {
                        FToolBar.ButtonHeight = AHeight;
                    }
                }
                // A full resize and reposition from index 0 happens only for a move or an
                // own-width change with no shared-size change. Otherwise just this button is
                // repositioned, which puts it back where the toolbar places it.
                needs_update = RePaint && !width_changes && !height_changes;
                if (needs_update)
                {
                    if (needs_bounds)
                    {
                        refresh_style = Style;
                        if ((refresh_style >= TToolButtonStyle.tbsSeparator) && (refresh_style < TToolButtonStyle.tbsTextButton))
                        {
                            FToolBar.RefreshButton(ButtonIndex);
                        }
                        else
                        {
                            FToolBar.UpdateButton(ButtonIndex);
                        }
                    }
                    FToolBar.ResizeButtons();
                    FToolBar.RepositionButtons(0);
                }
                else
                {
                    FToolBar.RepositionButton(ButtonIndex);
                }
            }
            else
            {
                // Loading, an open update or no toolbar: the bounds are applied as given, with no
                // toolbar reordering.
                base.SetBounds(ALeft, ATop, AWidth, AHeight);
            }
        }
        
        /// <summary>
        /// Setting an action leads to ActionChange, which can overwrite Down, ImageIndex and the
        /// menus.
        /// </summary>
        [Browsable(true)]
        public TBasicAction Action
        {
            get
            {
                return base.Action;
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
                return base.Caption;
            }
            [param: In][param: TCaption]
            set
            {
                base.Caption = value;
            }
        }
        
        public bool stored_Caption()
        {
            return base.stored_Caption();
        }
        
        /// <summary>
        /// Re-exposes the inherited click event. The add and remove accessors forward to the base
        /// event and are marked Synchronized, so they run under a lock on the instance.
        /// </summary>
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

        /// <summary>
        /// Method-form accessors forwarding to the base, also Synchronized; the same pattern
        /// repeats for each event below.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnClick()
        {
            return base.get_OnClick();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnClick(TNotifyEvent Value)
        {
            base.set_OnClick(Value);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool stored_OnClick()
        {
            return base.stored_OnClick();
        }
        
        /// <summary>
        /// Same forwarding pattern as OnClick, for the context-popup event.
        /// </summary>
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
            return base.get_OnContextPopup();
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
            return base.get_OnDragDrop();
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
            return base.get_OnDragOver();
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
            return base.get_OnEndDock();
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
            return base.get_OnEndDrag();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEndDrag(TEndDragEvent Value)
        {
            base.set_OnEndDrag(Value);
        }
        
        /// <summary>
        /// Same forwarding pattern, for the mouse-activate event.
        /// </summary>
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
            return base.get_OnMouseActivate();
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
            return base.get_OnMouseDown();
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
            return base.get_OnMouseEnter();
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
            return base.get_OnMouseLeave();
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
            return base.get_OnMouseMove();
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
            return base.get_OnMouseUp();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseUp(TMouseEvent Value)
        {
            base.set_OnMouseUp(Value);
        }
        
        /// <summary>
        /// Same forwarding pattern for the dock- and drag-start events, which close the list of
        /// re-exposed events.
        /// </summary>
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
            return base.get_OnStartDock();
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
            return base.get_OnStartDrag();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnStartDrag(TStartDragEvent Value)
        {
            base.set_OnStartDrag(Value);
        }
    }
}
