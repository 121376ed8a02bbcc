/*
 * Wraps a native "SysTabControl32" window as a component that holds its own tab captions, image
 * list, layout options and change events. Most property setters store a field and then either
 * rebuild the window with RecreateWnd, so that CreateParams derives the style bits again, or send
 * a message to the live handle. When the window is destroyed while it has tabs, WMDestroy copies
 * the captions and the selected index aside. Tabs returns that copy until CreateWnd restores it
 * and frees it. Native notifications go through CNNotify into CanChange and Change, and owner
 * drawing goes from CNDrawItem into DrawTab, which reach the OnChanging, OnChange and OnDrawTab
 * handlers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;

using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl
{
    [TUnitName("Elrevia.Vcl.ComCtrls")]
    public partial class TCustomTabControl : TWinControl
    {
        /// <summary>
        /// Class-reference object for TCustomTabControl: it records the type handle and the parent
        /// metaclass, and CreateControl builds a new instance for the given owner.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaClass : TWinControl.DockSiteClass
        {

            /// <summary>
            /// Shared metaclass instance, created when this nested class is first initialised.
            /// </summary>
            public static TCustomTabControl.MetaClass Instance = new TCustomTabControl.MetaClass();
            public MetaClass()
            {
                this.FInstanceTypeHandle = typeof(TCustomTabControl).TypeHandle;
                this.FClassParent = TWinControl.DockSiteClass.Instance;
            }
            /// <summary>
            /// Forces TCustomTabControl's own static constructor to run, which in turn runs the
            /// ComCtrls unit's initialisation.
            /// </summary>
            static MetaClass()
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomTabControl).TypeHandle);
            }

            public override object CreateControl(System.ComponentModel.Component AOwner)
            {
                return new TCustomTabControl(AOwner);
            }
        }

        /// <summary>
        /// Runs the ComCtrls unit's static initialisation before any tab control is used.
        /// </summary>
        static TCustomTabControl()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ComCtrls).TypeHandle);
        }

        /// <summary>
        /// Drawing canvas that is bound to a device context only during CNDrawItem and detached
        /// again afterwards.
        /// </summary>
        internal TCanvas FCanvas;
        internal bool FHotTrack;
        internal TChangeLink FImageChangeLink;
        internal TCustomImageList FImages;
        internal bool FMultiLine;
        internal bool FMultiSelect;
        internal bool FOwnerDraw;
        internal bool FRaggedRight;
        /// <summary>
        /// Selected index captured in WMDestroy; it has meaning only while FSaveTabs is non-null.
        /// </summary>
        internal int FSaveTabIndex;
        /// <summary>
        /// Snapshot of the captions, non-null from WMDestroy (when at least one tab existed) until
        /// the next CreateWnd restores and frees it.
        /// </summary>
        internal TStringList FSaveTabs;
        internal bool FScrollOpposite;
        internal TTabStyle FStyle;
        internal TTabPosition FTabPosition;
        internal TStrings FTabs;
        /// <summary>
        /// X is the tab width and Y the tab height. A zero width leaves the fixed-width style bit
        /// out of CreateParams.
        /// </summary>
        internal TSmallPoint FTabSize;
        /// <summary>
        /// While true, TabsChanged does nothing.
        /// </summary>
        internal bool FUpdating;
        /// <summary>
        /// Last adjusted rectangle stored by TCMAdjustRect for non-top positions, used as the
        /// fallback result when the default handling throws.
        /// </summary>
        internal TRect FSavedAdjustRect;
        internal TNotifyEvent FOnChange;
        internal TTabChangingEvent FOnChanging;
        internal TDrawTabEvent FOnDrawTab;
        internal TTabGetImageEvent FOnGetImageIndex;
        /// <summary>
        /// Starts from ClientRect and sends it through the same message number that TCMAdjustRect
        /// handles, with wParam zero, so the control shrinks it to the page area. For top tabs the
        /// result is then moved 2 pixels lower at the top edge.
        /// </summary>
        internal TRect GetDisplayRect()
        {
            TRect result = this.ClientRect;
            // The struct is boxed so that the helper can write the changed rectangle back into the
            // same object, which is unboxed into result afterwards.
            object rect = result;
            Messages.SendGetStructMessage(this.Handle, 4904u, IntPtr.Zero, ref rect, true);
            result = (TRect)rect;
            if (this.TabPosition == TTabPosition.tpTop)
            {
                result.Top += 2;
            }
            return result;
        }
        /// <summary>
        /// The selection is read from the native control on every call, and no field caches it.
        /// </summary>
        internal int GetTabIndex()
        {
            return (int)Windows.SendMessage(this.Handle, 4875u, IntPtr.Zero, IntPtr.Zero);
        }
        /// <summary>
        /// While a snapshot exists (the window is gone), callers see the saved captions that
        /// CreateWnd will put back, not the live list.
        /// </summary>
        internal TStrings GetTabs()
        {
            TStrings result;
            if (this.FSaveTabs != null)
            {
                result = this.FSaveTabs;
            }
            else
            {
                result = this.FTabs;
            }
            return result;
        }
        /// <summary>
        /// Called through FImageChangeLink whenever the registered image list changes. It sends the
        /// list's current handle again with the same message that SetImages uses.
        /// </summary>
        internal void ImageListChange(object Sender)
        {
            this.Perform(4867u, IntPtr.Zero, (Sender as TCustomImageList).Handle);
        }
        /// <summary>
        /// Returns true only when the value actually changes, and it never recreates the window, so
        /// the caller decides that. Turning multi-line off while tabs sit on the left or right
        /// raises TabControlError before any field changes. Turning it off also clears
        /// FScrollOpposite, which SetScrollOpposite pairs with multi-line.
        /// </summary>
        internal bool InternalSetMultiLine(bool Value)
        {
            bool result = this.FMultiLine != Value;
            if (result)
            {
                if (!Value)
                {
                    if (this.TabPosition == TTabPosition.tpLeft || this.TabPosition == TTabPosition.tpRight)
                    {
                        ComCtrls.TabControlError(Elrevia.Delphi.Units.System.LoadResourceString(typeof(ComStrs), "Elrevia.Vcl.ComStrs:sTabMustBeMultiLine"));
                    }
                }
                this.FMultiLine = Value;
                if (!Value)
                {
                    this.FScrollOpposite = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Hot tracking is a creation style bit (and is left out at design time), so a change takes
        /// effect only through RecreateWnd.
        /// </summary>
        internal void SetHotTrack(bool Value)
        {
            if (this.FHotTrack != Value)
            {
                this.FHotTrack = Value;
                this.RecreateWnd();
            }
        }
        /// <summary>
        /// The old list is unregistered first so that it stops calling ImageListChange. The new
        /// list is registered, and FreeNotification makes Notification clear Images when that list
        /// is removed. A null value sends a zero handle so the native control drops its list.
        /// </summary>
        internal void SetImages(TCustomImageList Value)
        {
            if (this.Images != null)
            {
                this.Images.UnRegisterChanges(this.FImageChangeLink);
            }
            this.FImages = Value;
            if (this.Images != null)
            {
                this.Images.RegisterChanges(this.FImageChangeLink);
                this.Images.FreeNotification(this);
                this.Perform(4867u, IntPtr.Zero, this.Images.Handle);
            }
            else
            {
                this.Perform(4867u, IntPtr.Zero, IntPtr.Zero);
            }
        }
        /// <summary>
        /// Recreates the window only when InternalSetMultiLine reports a change, so setting the
        /// same value costs nothing.
        /// </summary>
        internal void SetMultiLine(bool Value)
        {
            if (this.InternalSetMultiLine(Value))
            {
                this.RecreateWnd();
            }
        }
        internal void SetMultiSelect(bool Value)
        {
            if (this.FMultiSelect != Value)
            {
                this.FMultiSelect = Value;
                this.RecreateWnd();
            }
        }
        internal void SetOwnerDraw(bool Value)
        {
            if (this.FOwnerDraw != Value)
            {
                this.FOwnerDraw = Value;
                this.RecreateWnd();
            }
        }
        /// <summary>
        /// Unlike most setters, this one toggles style bit 2048 on the live window through
        /// SetComCtlStyle instead of recreating it. CreateParams reads the same flag for new
        /// windows through RRStyles.
        /// </summary>
        internal void SetRaggedRight(bool Value)
        {
            if (this.FRaggedRight != Value)
            {
                this.FRaggedRight = Value;
                ComCtrls.SetComCtlStyle(this, 2048, Value);
            }
        }
        /// <summary>
        /// Turning scroll-opposite on forces FMultiLine true directly, without
        /// InternalSetMultiLine's position check. Turning it off leaves MultiLine as it was.
        /// </summary>
        internal void SetScrollOpposite(bool Value)
        {
            if (this.FScrollOpposite != Value)
            {
                this.FScrollOpposite = Value;
                if (Value)
                {
                    this.FMultiLine = Value;
                }
                this.RecreateWnd();
            }
        }
        /// <summary>
        /// Any style other than tsTabs is allowed only with tpTop, and an invalid pair throws
        /// EInvalidOperation before any field changes. ParentBackground is true only for tsTabs.
        /// </summary>
        internal void SetStyle(TTabStyle Value)
        {
            if (this.FStyle != Value)
            {
                if (Value != TTabStyle.tsTabs && this.TabPosition != TTabPosition.tpTop)
                {
                    throw new EInvalidOperation(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Elrevia.Vcl.Units.Consts), "Elrevia.Vcl.Consts:SInvalidTabStyle"));
                }
                this.ParentBackground = (Value == TTabStyle.tsTabs);
                this.FStyle = Value;
                this.RecreateWnd();
            }
        }
        /// <summary>
        /// A negative height is rejected with SPropertyOutOfRange, formatted with the class name.
        /// Any other change is passed to UpdateTabSize on the existing window.
        /// </summary>
        internal void SetTabHeight(short Value)
        {
            if (this.FTabSize.Y != Value)
            {
                if (Value < 0)
                {
                    throw EInvalidOperation.CreateFmt(EInvalidOperation.OperationErrorKind.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts),
                        "Elrevia.Vcl.Consts:SPropertyOutOfRange"), new object[] { TControl.ClassName(TObjectHelper.ClassType(this) as MetaClass) });
                }
                this.FTabSize.Y = Value;
                this.UpdateTabSize();
            }
        }
        /// <summary>
        /// Mirrors the rule in SetStyle: a position other than tpTop needs the tsTabs style. Left
        /// and right positions need multi-line, so it is switched on here. Its result is ignored
        /// because RecreateWnd follows in every case.
        /// </summary>
        internal void SetTabPosition(TTabPosition Value)
        {
            if (this.FTabPosition != Value)
            {
                if (Value != TTabPosition.tpTop && this.Style != TTabStyle.tsTabs)
                {
                    throw new EInvalidOperation(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Elrevia.Vcl.Units.Consts), "Elrevia.Vcl.Consts:SInvalidTabPosition"));
                }
                this.FTabPosition = Value;
                if (!this.MultiLine)
                {
                    if (this.FTabPosition == TTabPosition.tpLeft || this.FTabPosition == TTabPosition.tpRight)
                    {
                        this.InternalSetMultiLine(true);
                    }
                }
                this.RecreateWnd();
            }
        }
        /// <summary>
        /// Copies the contents into the control's own FTabs list, and the passed object is not
        /// kept.
        /// </summary>
        internal void SetTabs(TStrings Value)
        {
            this.FTabs.Assign(Value);
        }
        /// <summary>
        /// Moving between zero and non-zero adds or removes the fixed-width bit in CreateParams, so
        /// that needs RecreateWnd. For example, 0 to 80 recreates the window, while 80 to 100 only
        /// calls UpdateTabSize.
        /// </summary>
        internal void SetTabWidth(short Value)
        {
            if (this.FTabSize.X != Value)
            {
                if (Value < 0)
                {
                    throw EInvalidOperation.CreateFmt(EInvalidOperation.OperationErrorKind.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts),
                        "Elrevia.Vcl.Consts:SPropertyOutOfRange"), new object[] { TControl.ClassName(TObjectHelper.ClassType(this) as MetaClass) });
                }
                short num = this.FTabSize.X;
                this.FTabSize.X = Value;
                if (((int)num) == 0 || ((int)Value) == 0)
                {
                    this.RecreateWnd();
                }
                else
                {
                    this.UpdateTabSize();
                }
            }
        }
        /// <summary>
        /// Sends the message number that WMSize handles, with width in the low 16 bits and height
        /// in the high 16 bits (289 by 193 gives 193&lt;&lt;16 | 289), so the native control lays
        /// itself out again. Realign then repositions child controls.
        /// </summary>
        internal void TabsChanged()
        {
            if (!this.FUpdating)
            {
                if (this.HandleAllocated())
                {
                   Windows.SendMessage(this.Handle, 5u, IntPtr.Zero,
                        (IntPtr)((ushort)this.Width | (ushort)this.Height << 16));
                }
                this.Realign();
            }
        }
        /// <summary>
        /// After the base handling, the same size message is sent with zero parameters so that the
        /// native control lays out its tabs for the new font. This happens only when a handle
        /// already exists.
        /// </summary>
        [MessageMethod(45070)]
        public virtual void CMFontChanged(ref TMessage Message)
        {
            base.CMFontChanged(ref Message);
            if (this.HandleAllocated())
            {
                this.Perform(5u, IntPtr.Zero, IntPtr.Zero);
            }
        }
        /// <summary>
        /// Outside loading, the message is renumbered to 21 and passed to DefaultHandler so that
        /// the native window handles it too.
        /// </summary>
        [MessageMethod(45092)]
        public virtual void CMSysColorChange(ref TMessage Message)
        {
            base.CMSysColorChange(ref Message);
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
            {
                Message.Msg = 21;
                object message = Message;
                this.DefaultHandler(ref message);
                Message = message as TMessage;
            }
        }
        /// <summary>
        /// TabStop feeds a creation style bit (32768 when it is off), so a change needs
        /// RecreateWnd, except at design time.
        /// </summary>
        [MessageMethod(45096)]
        public virtual void CMTabStopChanged(ref TMessage Message)
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
            {
                this.RecreateWnd();
            }
        }
        /// <summary>
        /// For code -552, Result starts at 1 and becomes 0 only when CanChange returns true, so
        /// OnChanging can block the switch. Code -551 raises Change. All other codes are ignored
        /// here.
        /// </summary>
        [MessageMethod(48206)]
        public virtual void CNNotify(ref TWMNotify Message)
        {
            tagNMHDR nMHdr = Message.NMHdr;
            int code = nMHdr.code;
            if (code != -552)
            {
                if (code == -551)
                {
                    this.Change();
                }
            }
            else
            {
                Message.Result = (IntPtr)1;
                if (this.CanChange())
                {
                    Message.Result = IntPtr.Zero;
                }
            }
        }
        /// <summary>
        /// Scans the captions in order, and the first accelerator match that CanShowTab allows,
        /// while the control can take focus, claims the key with Result 1 even when CanChange
        /// refuses. The selection changes and Change fires only when CanChange allows it. If no
        /// caption matches, the key goes to the base handler.
        /// </summary>
        [MessageMethod(45062)]
        public virtual void CMDialogChar(ref TWMKey Message)
        {
            for (int i = 0; i <= this.FTabs.Count - 1; i++)
            {
                if (Elrevia.Vcl.Units.Forms.IsAccel(Message.CharCode, this.FTabs[i]) && this.CanShowTab(i) && this.CanFocus())
                {
                    Message.Result = (IntPtr)1;
                    if (this.CanChange())
                    {
                        this.TabIndex = i;
                        this.Change();
                    }
                    return;
                }
            }
            base.CMDialogChar(ref Message);
        }
        /// <summary>
        /// Saves the device context state and locks the canvas. It then points the canvas at the
        /// supplied device context with the control's font and brush, and calls DrawTab with Active
        /// taken from bit 1 of itemState.
        /// </summary>
        [MessageMethod(48171)]
        public virtual void CNDrawItem(ref TWMDrawItem Message)
        {
            tagDRAWITEMSTRUCT drawItemStruct = Message.DrawItemStruct;
            int nSavedDC = Windows.SaveDC(drawItemStruct.hDC);
            this.FCanvas.Lock();
            try
            {
                this.FCanvas.Handle = drawItemStruct.hDC;
                this.FCanvas.Font = this.Font;
                this.FCanvas.Brush = this.Brush;
                this.DrawTab((int)drawItemStruct.itemID, drawItemStruct.rcItem, (drawItemStruct.itemState & 1u) > 0u);
            }
            finally
            {
                this.FCanvas.Handle = IntPtr.Zero;
                this.FCanvas.Unlock();
                Windows.RestoreDC(drawItemStruct.hDC, nSavedDC);
            }
            Message.Result = (IntPtr)1;
        }
        /// <summary>
        /// Default handling computes the rectangle. For non-top positions with Larger equal to
        /// zero, the result is kept. If anything throws, the kept rectangle is returned instead, so
        /// layout still gets a usable value.
        /// </summary>
        [MessageMethod(4904)]
        public virtual void TCMAdjustRect(ref TTCMAdjustRect Message)
        {
            try
            {
                object message = Message;
                this.DefaultHandler(ref message);
                Message = message as TTCMAdjustRect;
                if (this.TabPosition != TTabPosition.tpTop && (int)Message.Larger == 0)
                {
                    this.FSavedAdjustRect = Message.Prc;
                }
            }
            catch (Exception ex)
            {
                // Throws of objects that are not Exception arrive wrapped, and they are unwrapped
                // so that ExceptObject holds the thrown value itself.
                object obj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? 
                    ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                // The exception object is published in ExceptObject only while the fallback rectangle is
                // assigned, and then cleared.
                Elrevia.Delphi.Units.System.ExceptObject = obj;
                Message.Prc = this.FSavedAdjustRect;
                Elrevia.Delphi.Units.System.ExceptObject = null;
            }
        }
        /// <summary>
        /// Captures the captions and selection while the native items still exist. If focus is on
        /// this window or one of its children, focus is cleared first. After the base handling,
        /// WindowHandle is zeroed so that HandleAllocated reports false.
        /// </summary>
        [MessageMethod(2)]
        public virtual void WMDestroy(ref TWMNoParams Message)
        {
            if (this.FTabs != null && this.FTabs.Count > 0)
            {
                // With no tabs, no snapshot is made, so CreateWnd has nothing to restore.
                this.FSaveTabs = new TStringList();
                this.FSaveTabs.Assign(this.FTabs);
                this.FSaveTabIndex = this.GetTabIndex();
            }
            IntPtr focus = Windows.GetFocus();
            if (focus != IntPtr.Zero && (focus == this.Handle || Windows.IsChild(this.Handle, focus) != 0))
            {
                Windows.SetFocus(IntPtr.Zero);
            }
            base.WMDestroy(ref Message);
            this.WindowHandle = IntPtr.Zero;
        }
        /// <summary>
        /// Answered by DefWindowProc directly, with From and Command passed as the two message
        /// parameters.
        /// </summary>
        [MessageMethod(85)]
        public virtual void WMNotifyFormat(ref TWMNotifyFormat Message)
        {
            Message.Result = Windows.DefWindowProc(this.Handle, Message.Msg, Message.From, Message.Command);
        }
        [MessageMethod(5)]
        public virtual void WMSize(ref TWMSize Message)
        {
            // The base resize handling runs first, and then the whole window is redrawn with flags
            // 5.
            base.WMSize(ref Message);
            Windows.RedrawWindow(this.Handle, IntPtr.Zero, IntPtr.Zero, 5u);
        }
        /// <summary>
        /// The incoming rectangle is replaced by the page area before the base adjusts it, so child
        /// controls align inside the tab page.
        /// </summary>
        protected internal override void AdjustClientRect(ref TRect Rect)
        {
            Rect = this.DisplayRect;
            base.AdjustClientRect(ref Rect);
        }
        /// <summary>
        /// Defaults to true, and an OnChanging handler may set the ref flag to false to refuse the
        /// switch.
        /// </summary>
        protected internal virtual bool CanChange()
        {
            bool result = true;
            if (this.FOnChanging != null) this.FOnChanging(this, ref result);
            return result;
        }
        /// <summary>
        /// The base version allows every tab, and CMDialogChar consults it before selecting by
        /// accelerator.
        /// </summary>
        protected internal virtual bool CanShowTab(int TabIndex)
        {
            bool result = true;
            return result;
        }
        protected internal virtual void Change()
        {
            if (this.FOnChange != null) this.FOnChange(this);
        }
        protected internal override void CreateParams(ref TCreateParams Params)
        {
            // The common control class must be initialised before the base builds the parameters
            // and the window is subclassed.
            ComCtrls.InitCommonControl(8);
            base.CreateParams(ref Params);
            base.CreateSubClass(ref Params, "SysTabControl32");
            // Bit 33554432 is always set. Alignment comes from AlignStyles, indexed by
            // right-to-left (0 or 1) and by position. TabStyles and RRStyles add the style and
            // ragged-right bits.
            Params.Style |= 33554432u | TabStyleMap.AlignStyles[this.UseRightToLeftAlignment() ? 1 : 0, (int)this.FTabPosition] |
                TabStyleMap.TabStyles[(int)this.FStyle] | TabStyleMap.RRStyles[this.FRaggedRight ? 1 : 0];
            if (!this.TabStop)
            {
                Params.Style |= 32768u;
            }
            if (this.FMultiLine)
            {
                Params.Style |= 512u;
            }
            if (this.FMultiSelect)
            {
                Params.Style |= 4u;
            }
            // Owner draw and hot tracking are left out at design time.
            if (this.FOwnerDraw && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
            {
                Params.Style |= 8192u;
            }
            if (this.FTabSize.X != 0)
            {
                Params.Style |= 1024u;
            }
            if (this.FHotTrack && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
            {
                Params.Style |= 64u;
            }
            if (this.FScrollOpposite)
            {
                Params.Style |= 1u;
            }
            // Masks out the two lowest class-style bits (AND with ~3) and sets bit 8.
            Params.WindowClass.style = (Params.WindowClass.style & 4294967292u | 8u);
        }
        [System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.LinkDemand,
            Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
        protected internal override void CreateWnd()
        {
            // After the window exists, the image list is reattached if its handle is allocated,
            // and a non-zero tab size is applied again.
            base.CreateWnd();
            if (this.Images != null && this.Images.HandleAllocated())
            {
                this.Perform(4867u, IntPtr.Zero, this.Images.Handle);
            }
            if (this.FTabSize.X != 0 || this.FTabSize.Y != 0)
            {
                this.UpdateTabSize();
            }
            // The captions are assigned before SetTabIndex so that the restored index points at
            // existing items. The snapshot is then freed and nulled, so Tabs returns FTabs again.
            if (this.FSaveTabs != null)
            {
                this.FTabs.Assign(this.FSaveTabs);
                this.SetTabIndex(this.FSaveTabIndex);
                this.FSaveTabs.Free();
                this.FSaveTabs = null;
            }
        }
        /// <summary>
        /// Without an OnDrawTab handler, the tab rectangle is only filled with the canvas brush,
        /// which CNDrawItem set to the control's brush.
        /// </summary>
        protected internal virtual void DrawTab(int TabIndex, [In] TRect Rect, bool Active)
        {
            if (this.FOnDrawTab != null)
            {
                this.FOnDrawTab(this, TabIndex, Rect, Active);
            }
            else
            {
                this.FCanvas.FillRect(Rect);
            }
        }
        /// <summary>
        /// By default a tab's image index equals its position, so tab 3 uses image 3 unless
        /// OnGetImageIndex changes the ref value.
        /// </summary>
        protected internal virtual int GetImageIndex(int TabIndex)
        {
            int result = TabIndex;
            if (this.FOnGetImageIndex != null)
            {
                this.FOnGetImageIndex(this, TabIndex, ref result);
            }
            return result;
        }
        /// <summary>
        /// Images are pushed to the tabs only once loading is finished and a list is set.
        /// </summary>
        protected internal override void Loaded()
        {
            base.Loaded();
            if(this.Images != null){
                this.UpdateTabImages();
            }
        }
        /// <summary>
        /// One item struct, with mask 2 and only iImage filled, is reused for every tab. The first
        /// failed set raises TabControlError with that tab's caption and index, which ends the
        /// loop. On success, TabsChanged lays out the control again.
        /// </summary>
        protected internal void UpdateTabImages()
        {
            tagTCITEM item = new tagTCITEM();
            item.mask = 2u;
            for (int i = 0; i <= this.FTabs.Count - 1; i++)
            {
                item.iImage = this.GetImageIndex(i);
                if (Messages.SendStructMessage(this.Handle, (uint)ComCtrls._TCM_SETITEM, (IntPtr)i, item) == IntPtr.Zero)
                {
                    ComCtrls.TabControlError(Elrevia.Vcl.Units.SysUtils.Format(
                        Elrevia.Delphi.Units.System.LoadResourceString(typeof(ComStrs), "Elrevia.Vcl.ComStrs:sTabFailSet"),
                        new object[] { this.FTabs[i], i }));
                }
            }
            this.TabsChanged();
        }
        /// <summary>
        /// Computed on every read through GetDisplayRect, so each read sends a message to the
        /// window.
        /// </summary>
        protected internal TRect DisplayRect
        {
            get
            {
                return this.GetDisplayRect();
            }
        }
        protected internal bool HotTrack
        {
            get
            {
                return this.FHotTrack;
            }
            set
            {
                this.SetHotTrack(value);
            }
        }
        protected internal TCustomImageList Images
        {
            get
            {
                return this.FImages;
            }
            set
            {
                this.SetImages(value);
            }
        }
        protected internal bool MultiLine
        {
            get
            {
                return this.FMultiLine;
            }
            set
            {
                this.SetMultiLine(value);
            }
        }
        protected internal bool MultiSelect
        {
            get
            {
                return this.FMultiSelect;
            }
            set
            {
                this.SetMultiSelect(value);
            }
        }
        protected internal override void Notification(Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            // When the assigned image list is being removed, it is cleared through the setter,
            // which unregisters the link and detaches it from the native control.
            if (Operation == TOperation.opRemove && object.Equals(AComponent, this.Images))
            {
                this.Images = null;
            }
        }
        /// <summary>
        /// Skipped while the component is being destroyed. It only sends the selection to the
        /// native control and calls neither CanChange nor Change, so setting it in code raises no
        /// events.
        /// </summary>
        protected internal virtual void SetTabIndex(int Value)
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
            {
                Windows.SendMessage(this.Handle, 4876u, (IntPtr)Value, IntPtr.Zero);
            }
        }
        protected internal bool OwnerDraw
        {
            get
            {
                return this.FOwnerDraw;
            }
            set
            {
                this.SetOwnerDraw(value);
            }
        }
        protected internal bool RaggedRight
        {
            get
            {
                return this.FRaggedRight;
            }
            set
            {
                this.SetRaggedRight(value);
            }
        }
        protected internal bool ScrollOpposite
        {
            get
            {
                return this.FScrollOpposite;
            }
            set
            {
                this.SetScrollOpposite(value);
            }
        }
        protected internal TTabStyle Style
        {
            get
            {
                return this.FStyle;
            }
            set
            {
                this.SetStyle(value);
            }
        }
        protected internal short TabHeight
        {
            get
            {
                return this.FTabSize.Y;
            }
            set
            {
                this.SetTabHeight(value);
            }
        }
        /// <summary>
        /// Both reading and writing go straight to the native control.
        /// </summary>
        protected internal int TabIndex
        {
            get
            {
                return this.GetTabIndex();
            }
            set
            {
                this.SetTabIndex(value);
            }
        }
        protected internal TTabPosition TabPosition
        {
            get
            {
                return this.FTabPosition;
            }
            set
            {
                this.SetTabPosition(value);
            }
        }
        /// <summary>
        /// The getter may return the saved snapshot while the window is gone, but the setter always
        /// writes into FTabs.
        /// </summary>
        protected internal TStrings Tabs
        {
            get
            {
                return this.GetTabs();
            }
            set
            {
                this.SetTabs(value);
            }
        }
        protected internal short TabWidth
        {
            get
            {
                return this.FTabSize.X;
            }
            set
            {
                this.SetTabWidth(value);
            }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnChange()
        {
            return this.FOnChange;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnChange(TNotifyEvent Value)
        {
            this.FOnChange = Value;
        }
        /// <summary>
        /// The event stores a single handler: add replaces any current one, and remove clears it
        /// only when the given delegate equals the stored one. The accessors are synchronized on
        /// the instance.
        /// </summary>
        [Browsable(false)]
        protected internal event TNotifyEvent OnChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnChange(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (this.FOnChange == value) this.set_OnChange(null);
            }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTabChangingEvent get_OnChanging()
        {
            return this.FOnChanging;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnChanging(TTabChangingEvent Value)
        {
            this.FOnChanging = Value;
        }
        /// <summary>
        /// Same single-handler behaviour as OnChange, and the handler gets a ref flag that
        /// CanChange returns.
        /// </summary>
        [Browsable(false)]
        protected internal event TTabChangingEvent OnChanging
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnChanging(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (this.FOnChanging == value) this.set_OnChanging(null);
            }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TDrawTabEvent get_OnDrawTab()
        {
            return this.FOnDrawTab;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnDrawTab(TDrawTabEvent Value)
        {
            this.FOnDrawTab = Value;
        }
        /// <summary>
        /// Same single-handler behaviour. When it is set, CNDrawItem's drawing goes to this handler
        /// instead of filling the rectangle.
        /// </summary>
        [Browsable(false)]
        protected internal event TDrawTabEvent OnDrawTab
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnDrawTab(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (this.FOnDrawTab == value) this.set_OnDrawTab(null);
            }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTabGetImageEvent get_OnGetImageIndex()
        {
            return this.FOnGetImageIndex;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnGetImageIndex(TTabGetImageEvent Value)
        {
            this.FOnGetImageIndex = Value;
        }
        /// <summary>
        /// Same single-handler behaviour. The handler may change the image index that
        /// UpdateTabImages sends for each tab.
        /// </summary>
        [Browsable(false)]
        protected internal event TTabGetImageEvent OnGetImageIndex
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnGetImageIndex(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (this.FOnGetImageIndex == value) this.set_OnGetImageIndex(null);
            }
        }
        /// <summary>
        /// Captions are held in a TTabStrings linked back to this control. The image change link calls
        /// ImageListChange.
        /// </summary>
        public TCustomTabControl(Component AOwner)
            : base(AOwner)
        {
            this.Width = 289;
            this.Height = 193;
            this.TabStop = true;
            this.ControlStyle = TControlStyle.csAcceptsControls | TControlStyle.csDoubleClicks | TControlStyle.csPannable;
            this.FTabs = new TTabStrings();
            ((TTabStrings)this.FTabs).FTabControl = this;
            this.FCanvas = new TControlCanvas();
            ((TControlCanvas)this.FCanvas).Control = this;
            this.FImageChangeLink = new TChangeLink();
            // Wiring the link here means that once SetImages registers it with a list, every
            // change to that list calls ImageListChange.
            this.FImageChangeLink.set_OnChange(new TNotifyEvent(this.ImageListChange));
        }
        /// <summary>
        /// Guarded by Disposed_, so a second call does nothing. Each owned object is freed and its
        /// field set to null before the base is disposed.
        /// </summary>
        public override void Dispose()
        {
            if (!this.Disposed_)
            {
                object fCanvas = this.FCanvas;
                SysUtils.FreeAndNil(ref fCanvas);
                this.FCanvas = (fCanvas as TCanvas);
                object fTabs = this.FTabs;
                SysUtils.FreeAndNil(ref fTabs);
                this.FTabs = (fTabs as TStrings);
                object fSaveTabs = this.FSaveTabs;
                SysUtils.FreeAndNil(ref fSaveTabs);
                this.FSaveTabs = (fSaveTabs as TStringList);
                object fImageChangeLink = this.FImageChangeLink;
                SysUtils.FreeAndNil(ref fImageChangeLink);
                this.FImageChangeLink = (fImageChangeLink as TChangeLink);
                base.Dispose();
                this.Disposed_ = true;
            }
        }
        /// <summary>
        /// Returns -1 for a point outside ClientRect without asking the control. Otherwise it
        /// returns whatever the native hit test reports.
        /// </summary>
        public int IndexOfTabAt(int X, int Y)
        {
            int result = -1;
            tagTCHITTESTINFO hitTestInfo = default(tagTCHITTESTINFO);
            if (Types.PtInRect(this.ClientRect, Types.Point(X, Y)))
            {
                hitTestInfo.pt.X = X;
                hitTestInfo.pt.Y = Y;
                result = CommCtrl.TabCtrl_HitTest(this.Handle, ref hitTestInfo);
            }
            return result;
        }
        /// <summary>
        /// Gives an empty set outside ClientRect and htNowhere when the hit test returns -1. With
        /// both bits 2 and 4 set, only htOnItem is added. Otherwise each bit adds htOnItem together
        /// with htOnIcon or htOnLabel, so flags 2 gives htOnItem and htOnIcon, and 6 gives htOnItem
        /// alone.
        /// </summary>
        public THitTests GetHitTestInfoAt(int X, int Y)
        {
            THitTests result = (THitTests)0;
            tagTCHITTESTINFO hitTestInfo = default(tagTCHITTESTINFO);
            if (Types.PtInRect(this.ClientRect, Types.Point(X, Y)))
            {
                hitTestInfo.pt.X = X;
                hitTestInfo.pt.Y = Y;
                if (CommCtrl.TabCtrl_HitTest(this.Handle, ref hitTestInfo) != -1)
                {
                    if ((hitTestInfo.flags & 1u) != 0u)
                    {
                        result |= THitTests.htNowhere;
                    }
                    if ((hitTestInfo.flags & 6u) == 6u)
                    {
                        result |= THitTests.htOnItem;
                    }
                    else
                    {
                        if ((hitTestInfo.flags & 6u) != 0u)
                        {
                            result |= THitTests.htOnItem;
                        }
                        if ((hitTestInfo.flags & 2u) != 0u)
                        {
                            result |= THitTests.htOnIcon;
                        }
                        if ((hitTestInfo.flags & 4u) != 0u)
                        {
                            result |= THitTests.htOnLabel;
                        }
                    }
                }
                else
                {
                    result = THitTests.htNowhere;
                }
            }
            return result;
        }
        /// <summary>
        /// The rectangle starts zeroed and is filled by the native call for tab Index.
        /// </summary>
        public TRect TabRect(int Index)
        {
            TRect result = default(TRect);
            CommCtrl.TabCtrl_GetItemRect(this.Handle, Index, ref result);
            return result;
        }
        /// <summary>
        /// Returns the native control's row count through its handle.
        /// </summary>
        public int RowCount()
        {
            return CommCtrl.TabCtrl_GetRowCount(this.Handle);
        }
        /// <summary>
        /// Works only when a child window of class msctls_updown32 exists, and otherwise it does
        /// nothing. The point lies 2 pixels inside the left edge for a negative Delta or the right
        /// edge for a positive one, and 2 pixels below the top. It sends messages 513 then 514
        /// there |Delta| times, so Delta -3 sends three pairs near the left edge and 0 sends none.
        /// </summary>
        public void ScrollTabs(int Delta)
        {
            ushort nSmallX;
            ushort nSmallX2;
            ushort nSmallX3;
            IntPtr hWnd = Windows.FindWindowEx(this.Handle, IntPtr.Zero, "msctls_updown32", IntPtr.Zero);
            if (hWnd != IntPtr.Zero)
            {
                TPoint point;
                TRect rect;
                Windows.GetClientRect(hWnd, out rect);
                if (Delta < 0)
                {
                    point.X = rect.Left + 2;
                }
                else
                {
                    point.X = rect.Right - 2;
                }
                point.Y = rect.Top + 2;
                for (int i = 0; i <= System.Math.Abs(Delta) - 1; i++)
                {
                    nSmallX2 = (ushort)point.X;
                    nSmallX3 = (ushort)point.Y;
                    // X goes in the low 16 bits and Y in the high 16 bits of the parameter.
                    IntPtr l = (IntPtr)(nSmallX2 | nSmallX3 << 16);
                    Windows.SendMessage(hWnd, 513u, IntPtr.Zero, l);
                    nSmallX = (ushort)point.X;
                    ushort nSmallX4 = (ushort)point.Y;
                    IntPtr l2 = (IntPtr)(nSmallX | nSmallX4 << 16);
                    Windows.SendMessage(hWnd, 514u, IntPtr.Zero, l2);
                }
            }
        }
        /// <summary>
        /// Usable only during CNDrawItem. At other times the canvas has no device context attached.
        /// </summary>
        [Browsable(false)]
        public TCanvas Canvas
        {
            get
            {
                return this.FCanvas;
            }
        }
        /// <summary>
        /// Makes the base TabStop publicly visible, and its value becomes a creation style bit in
        /// CreateParams.
        /// </summary>
        [Browsable(false)]
        public new bool TabStop
        {
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }
    }
}
