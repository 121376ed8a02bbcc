/*
 * Implements a tab control in which each tab fronts a TTabSheet page. It keeps two lists in step:
 * FPages holds every sheet in page order, hidden ones included, and the base control's Tabs list
 * holds only shown tabs, each carrying its sheet as the attached object. Selection flows both
 * ways. Setting ActivePage runs SetActivePage, which swaps visibility and focus in
 * ChangeActivePage and then moves TabIndex. A TabIndex change or a Change call maps the tab back
 * to its sheet and calls SetActivePage, and FInSetActivePage stops the two paths from re-entering
 * each other. As a dock site, the control gives each docked control its own sheet and frees that
 * sheet after undocking; the rest of the class republishes inherited properties and events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Elrevia.Delphi;
using Elrevia.Vcl;
using ComponentModel = System.ComponentModel;

namespace Elrevia.Vcl {
    /// <summary>
    /// A tab control whose pages are TTabSheet children; the sheets hold a back-reference in
    /// FPageControl that this class sets and clears.
    /// </summary>
    [TUnitName("Elrevia.Vcl.ComCtrls")]
    public class TPageControl : TCustomTabControl {
        
        /// <summary>
        /// Every sheet owned by this control in page order, including sheets whose tab is hidden,
        /// so its indexes differ from tab indexes whenever a tab is hidden.
        /// </summary>
        internal TList FPages;
        /// <summary>
        /// The sheet currently shown; it only changes inside ChangeActivePage, and it may stay
        /// unchanged when focus cannot leave the old sheet.
        /// </summary>
        internal TTabSheet FActivePage;
        /// <summary>
        /// Non-null only while DockClient runs, so DoAddDockClient knows which new sheet to parent
        /// the arriving control to; DockClient resets it in a finally block.
        /// </summary>
        internal TTabSheet FNewDockSheet;
        /// <summary>
        /// Set by UndockClient to the sheet that loses its docked control; DoRemoveDockClient frees
        /// that sheet and resets this field to null.
        /// </summary>
        internal TTabSheet FUndockingPage;
        /// <summary>
        /// True while SetActivePage runs, so SetTabIndex does not call SetActivePage again when
        /// SetActivePage itself assigns TabIndex.
        /// </summary>
        internal Boolean FInSetActivePage;
        
        /// <summary>
        /// Forces the class constructor of the ComCtrls unit type to run before this class is used.
        /// </summary>
        static TPageControl() {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.ComCtrls).TypeHandle);
        }
        
        /// <summary>
        /// Builds the control with an empty page list; sheets join through InsertPage.
        /// </summary>
        public TPageControl(System.ComponentModel.Component AOwner) : 
                base(AOwner) {
            // Plain assignment, so this replaces any style flags the base constructor set rather
            // than adding to them.
            ControlStyle = TControlStyle.csOpaque | TControlStyle.csDoubleClicks | TControlStyle.csPannable;
            FPages = new TList();
        }
        
        /// <summary>
        /// Disposed_ makes a second call a no-op.
        /// </summary>
        public override void Dispose() {
            if (!Disposed_) {
                // Clears each sheet's back-reference before the list is freed, so no sheet is left
                // pointing at a disposed control.
                for (int i = 0; i <= (FPages.Count - 1); i++) {
                    (this[i] as TTabSheet).FPageControl = null;
                }
                // The sheets themselves stay alive; only the list that held them is released here.
                FPages.Free();
                base.Dispose();
                Disposed_ = true;
            }
        }
        
        /// <summary>
        /// Performs the actual page switch: it hides the old sheet, shows the new one and moves
        /// focus along with it. If the form will not let focus leave the old sheet, it restores
        /// TabIndex to the old tab and returns without changing FActivePage.
        /// </summary>
        internal void ChangeActivePage(TTabSheet Page) {
            if (!object.ReferenceEquals(FActivePage, Page)) {
                // Form may be null for a control that is not on a form; every focus step below
                // checks for that.
                TCustomForm Form = Elrevia.Vcl.Units.Forms.GetParentForm(this, true);
                if ((Form != null) 
                            && ((FActivePage != null) 
                            && FActivePage.ContainsControl(Form.ActiveControl))) {
                    // When focus sits inside the old page, the code first tries to pull focus up
                    // to the page itself. The form can refuse this, for example when validation
                    // keeps focus, and that refusal is detected just below.
                    Form.ActiveControl = FActivePage;
                    // A refused focus move cancels the switch; the tab strip is put back on the
                    // old page's tab so that it matches the page still shown.
                    if (!object.ReferenceEquals(Form.ActiveControl, FActivePage)) {
                        this.TabIndex = FActivePage.TabIndex;
                        return;
                    }
                }
                // The new page is shown before the old one is hidden, so the area is never left
                // without a visible page.
                if (Page != null) {
                    Page.BringToFront();
                    Page.Visible = true;
                    // Focus follows only when the old page itself holds it, which the step above
                    // arranged. If the new page cannot take focus, focus falls back to the tab
                    // control.
                    if ((Form != null) 
                                && ((FActivePage != null) 
                                && object.ReferenceEquals(Form.ActiveControl, FActivePage))) {
                        if (Page.CanFocus()) {
                            Form.ActiveControl = Page;
                        }
                        else {
                            Form.ActiveControl = this;
                        }
                    }
                }
                // A null Page hides the old sheet and leaves no page active.
                if (FActivePage != null) {
                    FActivePage.Visible = false;
                }
                FActivePage = Page;
                // When focus landed on the new page, it is pushed down to the page's first
                // focusable child.
                if ((Form != null) 
                            && ((FActivePage != null) 
                            && object.ReferenceEquals(Form.ActiveControl, FActivePage))) {
                    FActivePage.SelectFirst();
                }
            }
        }
        
        /// <summary>
        /// Removes a tab from the strip. If that tab was the active one, the same index is
        /// reselected, clamped to the last remaining tab. For example, deleting index 2 of three
        /// tabs leaves two tabs and selects index 1, and deleting the only tab gives TabIndex -1.
        /// </summary>
        internal void DeleteTab(TTabSheet Page, Int32 Index) {
            System.Boolean ActiveTabDeleted = object.ReferenceEquals(Page, ActivePage);
            Tabs.Delete(Index);
            if (ActiveTabDeleted) {
                if (Index >= Tabs.Count) {
                    Index = (Tabs.Count - 1);
                }
                TabIndex = Index;
            }
            // Runs even when another tab was deleted, because removing a tab shifts the indexes
            // that follow it.
            UpdateActivePage();
        }
        
        /// <summary>
        /// Searches FPages in a circle from CurPage and returns the first page that qualifies,
        /// optionally skipping sheets whose tab is hidden. CurPage itself is checked last, so it is
        /// returned when it is the only candidate. An empty list gives null.
        /// </summary>
        public TTabSheet FindNextPage(TTabSheet CurPage, Boolean GoForward, Boolean CheckTabVisible) {
            if (FPages.Count != 0) {
                // A page not in the list, such as null, starts at the end when moving forward so
                // that the first step wraps to index 0. Moving backward it starts at 0, so the
                // first step wraps to the last index, and either way every page is visited.
                Int32 StartIndex = FPages.IndexOf(CurPage);
                if (StartIndex == -1) {
                    if (GoForward) {
                        StartIndex = (FPages.Count - 1);
                    }
                    else {
                        StartIndex = 0;
                    }
                }
                // With four pages and CurPage at index 3, forward visits 0, 1, 2 and then 3;
                // backward from 0 visits 3, 2, 1 and then 0.
                Int32 I = StartIndex;
                do {
                    if (GoForward) {
                        I++;
                        if (I == FPages.Count) {
                            I = 0;
                        }
                    }
                    else {
                        if (I == 0) {
                            I = FPages.Count;
                        }
                        I--;
                    }
                    // The loop stops once it is back at StartIndex, after that page has been
                    // checked.
                    TTabSheet Result = (FPages[I] as TTabSheet);
                    if (!CheckTabVisible 
                                || Result.TabVisible) {
                        return Result;
                    }
                } while (I != StartIndex);
            }
            // Reached when the list is empty or no page has a visible tab while CheckTabVisible is
            // true.
            return null;
        }
        
        /// <summary>
        /// Reports every sheet, hidden tabs included, to Proc in FPages order; Root is not used.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        protected internal override void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root) {
            for (int i = 0; i <= (FPages.Count - 1); i++) {
                Proc(FPages[i] as System.ComponentModel.Component);
            }
        }
        
        /// <summary>
        /// Moves to the neighbouring page, skipping hidden tabs by default. Nothing happens when
        /// there is no other candidate or CanChange refuses.
        /// </summary>
        public void SelectNextPage(Boolean GoForward, Boolean CheckTabVisible = true) {
            TTabSheet Page = FindNextPage(ActivePage, GoForward, CheckTabVisible);
            // FindNextPage can return the current page when it is the only candidate, so that case
            // is filtered out here.
            if ((Page != null) 
                        && (!object.ReferenceEquals(Page, ActivePage) 
                        && CanChange())) {
                SetActivePage(Page);
                Change();
            }
        }
        
        /// <summary>
        /// Gives the active sheet's position as reported by its own GetPageIndex, or -1 when no
        /// page is active.
        /// </summary>
        internal Int32 GetActivePageIndex() {
            Int32 Result;
            if (ActivePage != null) {
                Result = ActivePage.GetPageIndex();
            }
            else {
                Result = -1;
            }
            return Result;
        }
        
        /// <summary>
        /// Returns the docked control on the tab under MousePos, or null if the control is not a
        /// dock site, no tab is hit, the sheet is empty, or its first child is docked elsewhere.
        /// </summary>
        internal Elrevia.Vcl.TControl GetDockClientFromMousePos(Elrevia.Vcl.TPoint MousePos) {
            Elrevia.Vcl.TControl Result = null;
            // With DockSite off, no tab can hold a docked client, so the hit test is skipped.
            if (this.DockSite) {
                Elrevia.Vcl.tagTCHITTESTINFO HitTestInfo = new Elrevia.Vcl.tagTCHITTESTINFO();
                HitTestInfo.pt = MousePos;
                // TCM_HITTEST gives the index among shown tabs, or a negative value when the point
                // is on no tab.
                Int32 HitIndex = (Int32)(Elrevia.Vcl.Units.Messages.SendStructMessage(this.Handle, Elrevia.Vcl.Units.CommCtrl.TCM_HITTEST, IntPtr.Zero, HitTestInfo));
                if (HitIndex >= 0) {
                    TTabSheet Page = null;
                    // Converts the shown-tab index into a sheet by stepping forward over visible
                    // tabs HitIndex+1 times from null. With sheets A (hidden), B and C, HitIndex 1
                    // steps to B and then to C.
                    for (Int32 i = 0; i <= HitIndex; i++) {
                        Page = this.FindNextPage(Page, true, true);
                    }
                    if ((Page != null) 
                                && (Page.ControlCount > 0)) {
                        Result = Page.get_Controls(0);
                        // Only a child whose HostDockSite is this control counts as docked here;
                        // an ordinary child placed on a sheet gives null.
                        if (!object.ReferenceEquals(Result.HostDockSite, this)) {
                            Result = null;
                        }
                    }
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Indexes FPages by page index, hidden sheets included, not by tab index.
        /// </summary>
        internal TTabSheet GetPage(Int32 Index) {
            TTabSheet Result = (FPages[Index] as TTabSheet);
            return Result;
        }
        
        internal Int32 GetPageCount() {
            Int32 Result = FPages.Count;
            return Result;
        }
        
        /// <summary>
        /// Appends the sheet to the end of FPages and links it to this control before
        /// UpdateTabShowing runs, so the sheet can decide whether to add its tab.
        /// </summary>
        internal void InsertPage(TTabSheet Page) {
            FPages.Add(Page);
            Page.FPageControl = this;
            Page.UpdateTabShowing();
        }
        
        /// <summary>
        /// Puts the sheet's caption at the sheet's own TabIndex and attaches the sheet as the tab's
        /// object, which is how UpdateActivePage later turns a tab back into a sheet.
        /// </summary>
        internal void InsertTab(TTabSheet Page) {
            Tabs.InsertObject(Page.TabIndex, Page.Caption, Page);
            UpdateActivePage();
        }
        
        /// <summary>
        /// Only reorders the tab strip; FPages order is not touched here.
        /// </summary>
        internal void MoveTab(Int32 CurIndex, Int32 NewIndex) {
            Tabs.Move(CurIndex, NewIndex);
        }
        
        /// <summary>
        /// Converts an index among visible tabs into an index in FPages by counting the hidden
        /// pages up to the page found. For example, with pages A(hidden), B, C(hidden), D, tab 1
        /// gives 1 + 1 for A + 1 for C = 3. The caller must pass an index that is in range for FPages.
        /// </summary>
        internal Int32 PageIndexFromTabIndex(Int32 TabIndex) {
            Int32 Result = TabIndex;
            // The loop bound is read again on every pass, so each hidden page counted extends the
            // range by one.
            for (Int32 i = 0; i <= Result; i++) {
                if (!this[i].TabVisible) {
                    Result++;
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Detaches a sheet and makes its neighbour active. While designing, hidden tabs may be
        /// chosen so the designer still lands on a page.
        /// </summary>
        internal void RemovePage(TTabSheet Page) {
            // The neighbour is found before the sheet leaves FPages, because FindNextPage needs
            // the sheet's position to start from.
            TTabSheet NextPage = FindNextPage(Page, true, (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0);
            // A sheet that is the only candidate would name itself, which would leave a removed
            // sheet active, so it becomes null and no page is active.
            if (object.ReferenceEquals(NextPage, Page)) {
                NextPage = null;
            }
            // The tab is hidden while the sheet still points at this control, and the
            // back-reference is cleared afterwards.
            Page.SetTabShowing(false);
            Page.FPageControl = null;
            FPages.Remove(Page);
            SetActivePage(NextPage);
        }
        
        /// <summary>
        /// Any value outside 0 to PageCount-1, including -1, clears the active page instead of
        /// throwing.
        /// </summary>
        internal void SetActivePageIndex([In] Int32 Value) {
            if (Value > -1 && Value < PageCount) {
                this.ActivePage = this[Value];
            }
            else {
                this.ActivePage = null;
            }
        }
        
        /// <summary>
        /// Refreshes the tab caption at the sheet's TabIndex; this only makes sense for a sheet
        /// whose tab is shown.
        /// </summary>
        internal void UpdateTab(TTabSheet Page) {
            Tabs.set_Strings(Page.TabIndex, Page.Caption);
        }
        
        /// <summary>
        /// Reapplies each sheet's stored FHighlighted flag through SetHighlighted; Loaded calls
        /// this once streaming is finished.
        /// </summary>
        internal void UpdateTabHighlights() {
            for (Int32 i = 0; i <= (PageCount - 1); i++) {
                this[i].SetHighlighted(this[i].FHighlighted);
            }
        }
        
        /// <summary>
        /// Answers a designer hit test at the message's point.
        /// </summary>
        [MessageMethod(45084)]
        public virtual void CMDesignHitTest(ref TWMMouse Message) {
            Elrevia.Vcl.tagTCHITTESTINFO HitTestInfo = new Elrevia.Vcl.tagTCHITTESTINFO();
            // The message carries short coordinates, which are widened into a TPoint for the
            // hit-test structure.
            TSmallPoint Pos = Message.Pos;
            Elrevia.Vcl.TPoint MousePos = new Elrevia.Vcl.TPoint();
            MousePos.X = Pos.X;
            MousePos.Y = Pos.Y;
            HitTestInfo.pt = MousePos;
            Int32 HitIndex = (Int32)(Elrevia.Vcl.Units.Messages.SendStructMessage(this.Handle, Elrevia.Vcl.Units.CommCtrl.TCM_HITTEST, IntPtr.Zero, HitTestInfo));
            // Result becomes 1 only over a tab that is not already selected; clicks on the
            // selected tab or outside the tabs leave Result unchanged.
            if ((HitIndex >= 0) 
                        && (HitIndex != TabIndex)) {
                Message.Result = (IntPtr)1;
            }
        }
        
        /// <summary>
        /// Handles Ctrl+Tab as page cycling when focus is on this control or on any window inside
        /// it; other dialog keys go to the base handler.
        /// </summary>
        [MessageMethod(45061)]
        public virtual void CMDialogKey(ref TWMKey Message) {
            // GetKeyState returns a negative value while the key is held down, which is what the
            // Ctrl test relies on.
            if ((Focused() || ((Int32)Elrevia.Vcl.Units.Windows.IsChild(Handle, Elrevia.Vcl.Units.Windows.GetFocus()) != 0)) 
                        && ((Message.CharCode == Elrevia.Vcl.Units.Windows.VK_TAB) 
                        && (Elrevia.Vcl.Units.Windows.GetKeyState(Elrevia.Vcl.Units.Windows.VK_CONTROL) < 0))) {
                // Shift not held means forward, so Ctrl+Shift+Tab goes back one page; Result 1
                // marks the key as handled.
                SelectNextPage(Elrevia.Vcl.Units.Windows.GetKeyState(Elrevia.Vcl.Units.Windows.VK_SHIFT) >= 0);
                Message.Result = (IntPtr)1;
            }
            else {
                base.CMDialogKey(ref Message);
            }
        }
        
        /// <summary>
        /// Mirrors changes from a docked control onto its sheet's tab. The message is then passed
        /// to DefaultHandler in every case, even when no sheet matches.
        /// </summary>
        [MessageMethod(45378)]
        public virtual void CMDockNotification(ref TCMDockNotification Message) {
            TTabSheet Page = GetPageFromDockClient(Message.Client);
            if (Page != null) {
                switch (Message.NotifyRec.ClientMsg) {
                    case Elrevia.Vcl.Units.Messages.WM_SETTEXT: {
                            // A text change becomes the tab caption, cut at the first line break.
                            // For example, "Tools\r\nPanel" becomes "Tools", and a null pointer
                            // gives a null caption.
                            String Text = System.Runtime.InteropServices.Marshal.PtrToStringAuto(Message.NotifyRec.MsgLParam);
                            Int32 TextLength = (Text == null) ? 0 : Text.Length;
                            // The index i runs from 1, so Text[i - 1] is the current character and
                            // Substring(0, i - 1) keeps everything before it.
                            for (Int32 i = 1; i <= TextLength; i++) {
                                if ((Text[i - 1] == '\n') 
                                            || (Text[i - 1] == '\r')) {
                                    Text = Text.Substring(0, i - 1);
                                    break;
                                }
                            }
                            Page.Caption = Text;
                            break;
                        }
                    // For message 45067, the tab is shown when wParam is nonzero and hidden when
                    // it is zero.
                    case 45067: {
                            Page.TabVisible = (Message.NotifyRec.MsgWParam != IntPtr.Zero);
                            break;
                        }
                }
            }
            // The message is passed to DefaultHandler as an object and cast back, so the handler
            // works on the same message.
            object Msg = Message;
            DefaultHandler(ref Msg);
            Message = Msg as TCMDockNotification;
        }
        
        /// <summary>
        /// After normal click handling, a press on the tab of a docked control starts dragging that
        /// control, but only in tabs style.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Units.Messages.WM_LBUTTONDOWN)]
        public virtual void WMLButtonDown(ref TWMMouse Message) {
            base.WMLButtonDown(ref Message);
            TSmallPoint Pos = Message.Pos;
            Elrevia.Vcl.TPoint MousePos = new Elrevia.Vcl.TPoint();
            MousePos.X = Pos.X;
            MousePos.Y = Pos.Y;
            // The hit-tested client is null unless the tab holds a control docked here.
            Elrevia.Vcl.TControl DockClient = GetDockClientFromMousePos(MousePos);
            if ((DockClient != null) 
                        && (Style == TTabStyle.tsTabs)) {
                // BeginDrag is called with immediate set to false and a threshold of -1.
                DockClient.BeginDrag(false, -1);
            }
        }
        
        /// <summary>
        /// Double-clicking the tab of a docked control calls ManualDock on that control with no
        /// target site.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Units.Messages.WM_LBUTTONDBLCLK)]
        public virtual void WMLButtonDblClk(ref TWMMouse Message) {
            base.WMLButtonDblClk(ref Message);
            TSmallPoint Pos = Message.Pos;
            Elrevia.Vcl.TPoint MousePos = new Elrevia.Vcl.TPoint();
            MousePos.X = Pos.X;
            MousePos.Y = Pos.Y;
            Elrevia.Vcl.TControl DockClient = GetDockClientFromMousePos(MousePos);
            if (DockClient != null) {
                DockClient.ManualDock(null, null, TAlign.alNone);
            }
        }
        
        /// <summary>
        /// With themes on and ParentBackground set, erasing is skipped and reported as done with
        /// Result 1; otherwise the base handler erases.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Units.Messages.WM_ERASEBKGND)]
        public virtual void WMEraseBkGnd(ref TWMEraseBkgnd Message) {
            if (!Elrevia.Vcl.Units.Themes.ThemeServices().ThemesEnabled 
                        || !ParentBackground) {
                base.WMEraseBkgnd(ref Message);
            }
            else {
                Message.Result = (IntPtr)1;
            }
        }
        
        /// <summary>
        /// Maps the shown-tab index to its sheet, and only enabled sheets may be selected.
        /// </summary>
        protected internal override Boolean CanShowTab(Int32 TabIndex) {
            Boolean Result = (FPages[PageIndexFromTabIndex(TabIndex)] as TTabSheet).Enabled;
            return Result;
        }
        
        /// <summary>
        /// Syncs the active page to the tab strip, marks the designer's form as modified when
        /// designing, and then runs the base Change.
        /// </summary>
        protected internal override void Change() {
            if (TabIndex >= 0) {
                UpdateActivePage();
            }
            // Outside design time, no designer is notified.
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) {
                TCustomForm Form = Elrevia.Vcl.Units.Forms.GetParentForm(this, true);
                if ((Form != null) 
                            && (Form.Designer != null)) {
                    Form.Designer.Modified();
                }
            }
            base.Change();
        }
        
        /// <summary>
        /// While DockClient has a fresh sheet in FNewDockSheet, the arriving control is parented to
        /// it; any other call does nothing here. ARect is not used.
        /// </summary>
        protected internal override void DoAddDockClient(Elrevia.Vcl.TControl Client, [In] Elrevia.Vcl.TRect ARect) {
            if (FNewDockSheet != null) {
                Client.Parent = FNewDockSheet;
            }
        }
        
        /// <summary>
        /// Shows the whole window, in screen coordinates, as the dock preview rectangle before the
        /// usual dock-over handling.
        /// </summary>
        protected internal override void DockOver(Elrevia.Vcl.TDragDockObject Source, Int32 X, Int32 Y, Elrevia.Vcl.TDragState State, ref Boolean Accept) {
            TRect ScreenRect;
            Elrevia.Vcl.Units.Windows.GetWindowRect(Handle, out ScreenRect);
            Source.DockRect = ScreenRect;
            DoDockOver(Source, X, Y, State, ref Accept);
        }
        
        /// <summary>
        /// Docks a control onto a new sheet and returns 0. A control already sitting on one of the
        /// sheets only has that sheet moved to the last position.
        /// </summary>
        protected internal override Int32 DockClient(Elrevia.Vcl.TDragDockObject DockSource, Elrevia.Vcl.TPoint MousePos) {
            Int32 Result = 0;
            Elrevia.Vcl.TControl Client = DockSource.Control;
            // The early return also skips creating a sheet, so docking a control that is already
            // hosted never adds a duplicate page.
            for (Int32 i = 0; i <= (PageCount - 1); i++) {
                if (object.ReferenceEquals(Client.Parent, this[i])) {
                    this[i].PageIndex = (PageCount - 1);
                    return Result;
                }
            }
            // FNewDockSheet stays set for the whole docking call so that DoAddDockClient can find
            // it.
            FNewDockSheet = new TTabSheet(this);
            try {
                try {
                    if (Client is TCustomForm) {
                        FNewDockSheet.Caption = (Client as TCustomForm).Caption;
                    }
                    FNewDockSheet.PageControl = this;
                    // Client.Dock runs after the sheet has joined this control, so the sheet is
                    // already in FPages when the client is parented to it.
                    Client.Dock(this, DockSource.DockRect);
                }
                catch {
                    // A failed dock frees the half-built sheet and rethrows, and the finally block
                    // still clears FNewDockSheet.
                    FNewDockSheet.Free();
                    throw;
                }
                // A hidden client gets a hidden tab and does not become the active page.
                Boolean AVisible = Client.Visible;
                FNewDockSheet.TabVisible = AVisible;
                if (AVisible) {
                    this.ActivePage = FNewDockSheet;
                }
                Client.Align = Elrevia.Vcl.TAlign.alClient;
            }
            finally {
                // Clearing the field here stops later DoAddDockClient calls from reusing this
                // sheet.
                FNewDockSheet = null;
            }
            return Result;
        }
        
        /// <summary>
        /// Completes an undock that UndockClient started. It selects the next page and then frees
        /// the now empty sheet, but does nothing while this control is being destroyed.
        /// </summary>
        protected internal override void DoRemoveDockClient(Elrevia.Vcl.TControl Client) {
            if ((FUndockingPage != null) 
                        && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)) {
                SelectNextPage(true);
                FUndockingPage.Free();
                FUndockingPage = null;
            }
        }
        
        /// <summary>
        /// Always allows the undock. It records the client's sheet for DoRemoveDockClient and drops
        /// the client's client-area alignment.
        /// </summary>
        protected internal override Boolean UndockClient(Elrevia.Vcl.TControl NewTarget, Elrevia.Vcl.TControl Client) {
            Boolean Result = true;
            TTabSheet Page = GetPageFromDockClient(Client);
            if (Page != null) {
                FUndockingPage = Page;
                Client.Align = Elrevia.Vcl.TAlign.alNone;
            }
            return Result;
        }
        
        /// <summary>
        /// Returns the image for a shown tab. A handler assigned to OnGetImageIndex takes over
        /// through the base method; otherwise the tab is mapped to its sheet's ImageIndex.
        /// </summary>
        protected internal override Int32 GetImageIndex(Int32 TabIndex) {
            Int32 Result;
            if (FOnGetImageIndex != null) {
                Result = base.GetImageIndex(TabIndex);
            }
            else {
                // Counts the hidden sheets met before the tab's sheet is reached. With sheets A
                // (hidden), B and C, TabIndex 1 sees one hidden sheet, stops at C, and reads
                // GetPage(1 + 1).
                Int32 VisIndex = 0;
                Int32 InVisPreceeding = 0;
                for (Int32 i = 0; i <= (FPages.Count - 1); i++) {
                    if (!GetPage(i).TabVisible) {
                        InVisPreceeding++;
                    }
                    else {
                        VisIndex++;
                    }
                    // The count stops at the target sheet, so hidden sheets after it do not shift
                    // the result.
                    if (VisIndex == (TabIndex + 1)) {
                        break;
                    }
                }
                Result = GetPage(TabIndex + InVisPreceeding).ImageIndex;
            }
            return Result;
        }
        
        /// <summary>
        /// Finds the sheet that directly parents Client, and only if Client is docked to this
        /// control; otherwise it returns null.
        /// </summary>
        protected internal TTabSheet GetPageFromDockClient(Elrevia.Vcl.TControl Client) {
            TTabSheet Result = null;
            for (Int32 i = 0; i <= (PageCount - 1); i++) {
                if (object.ReferenceEquals(Client.Parent, this[i]) 
                            && object.ReferenceEquals(Client.HostDockSite, this)) {
                    Result = this[i];
                    break;
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Refuses a dock from a control that is already docked on one of the sheets, and then lets
        /// the base method adjust the influence rectangle and the answer.
        /// </summary>
        protected internal override void GetSiteInfo(Elrevia.Vcl.TControl Client, ref Elrevia.Vcl.TRect InfluenceRect, Elrevia.Vcl.TPoint MousePos, ref Boolean CanDock) {
            CanDock = (GetPageFromDockClient(Client) == null);
            base.GetSiteInfo(Client, ref InfluenceRect, MousePos, ref CanDock);
        }
        
        /// <summary>
        /// Highlights are applied after base loading, once every sheet has been streamed in.
        /// </summary>
        protected internal override void Loaded() {
            base.Loaded();
            UpdateTabHighlights();
        }
        
        /// <summary>
        /// Activates Page or, when Page is null, clears the selection. A sheet owned by another
        /// control is ignored entirely.
        /// </summary>
        protected internal void SetActivePage(TTabSheet Page) {
            if ((Page == null) 
                        || object.ReferenceEquals(Page.PageControl, this)) {
                FInSetActivePage = true;
                try {
                    ChangeActivePage(Page);
                    if (Page == null) {
                        this.TabIndex = -1;
                    }
                    else {
                        // TabIndex follows only when ChangeActivePage actually switched; after a
                        // refused focus move, ChangeActivePage has already restored the old tab.
                        if (object.ReferenceEquals(Page, FActivePage)) {
                            this.TabIndex = Page.TabIndex;
                        }
                    }
                }
                finally {
                    FInSetActivePage = false;
                }
            }
        }
        
        /// <summary>
        /// While children are being ordered, the position given is applied as the sheet's
        /// PageIndex.
        /// </summary>
        protected internal override void SetChildOrder(ComponentModel.Component Child, Int32 Order) {
            (Child as TTabSheet).PageIndex = Order;
        }
        
        /// <summary>
        /// The base always records the new index first. Outside SetActivePage, the tab index is
        /// then mapped through PageIndexFromTabIndex to pick the sheet to activate.
        /// </summary>
        protected internal override void SetTabIndex(Int32 Value) {
            base.SetTabIndex(Value);
            if (!FInSetActivePage) {
                if ((Value >= 0) 
                            && ((Value < FPages.Count) 
                            && this[Value].TabVisible)) {
                    this.SetActivePage(this[PageIndexFromTabIndex(Value)]);
                }
            }
        }
        
        /// <summary>
        /// Asking to show one of this control's sheets makes it the active page before the base
        /// handling runs.
        /// </summary>
        protected internal override void ShowControl(Elrevia.Vcl.TControl AControl) {
            if ((AControl is TTabSheet) 
                        && object.ReferenceEquals((AControl as TTabSheet).PageControl, this)) {
                SetActivePage(AControl as TTabSheet);
            }
            base.ShowControl(AControl);
        }
        
        /// <summary>
        /// Reads the sheet attached to the selected tab; a negative TabIndex means no tab is
        /// selected, so the active page is cleared.
        /// </summary>
        protected internal virtual void UpdateActivePage() {
            if (TabIndex >= 0) {
                SetActivePage(Tabs.get_Objects(TabIndex) as TTabSheet);
            }
            else {
                SetActivePage(null);
            }
        }
        
        /// <summary>
        /// Runtime-only property (hidden from the browser); reads give -1 when nothing is active,
        /// and out-of-range writes clear the active page.
        /// </summary>
        [ComponentModel.Browsable(false)]
        public Int32 ActivePageIndex {
            get { return GetActivePageIndex(); }
            [param: In]
            set { SetActivePageIndex(value); }
        }
        
        /// <summary>
        /// Counts all sheets, including those whose tab is hidden.
        /// </summary>
        [ComponentModel.Browsable(false)]
        public Int32 PageCount {
            get { return GetPageCount(); }
        }
        
        /// <summary>
        /// Exposed as Pages; it indexes by page index, not tab index, and shares GetPage's range
        /// rules.
        /// </summary>
        [IndexerName("Pages")]
        [ComponentModel.Browsable(false)]
        public TTabSheet this[Int32 Index] {
            get { return GetPage(Index); }
        }
        
        /// <summary>
        /// Writing goes through SetActivePage, so a sheet owned by another control is silently
        /// ignored.
        /// </summary>
        [ComponentModel.Browsable(true)]
        public TTabSheet ActivePage {
            get { return FActivePage; }
            set { SetActivePage(value); }
        }
        
        /// <summary>
        /// The properties from here on re-declare inherited members to set browsing and
        /// default-value attributes, and forward straight to the base.
        /// </summary>
        [ComponentModel.Browsable(true)]
        [ComponentModel.DefaultValue((short)0)]
        public new TAlign Align {
            get { return base.Align; }
            set { base.Align = value; }
        }
        
        /// <summary>
        /// The get_, set_ and stored_ methods pass the inherited value and its storage test through
        /// unchanged.
        /// </summary>
        public TAnchors get_Anchors() {
            return base.Anchors;
        }
        
        public void set_Anchors(TAnchors Value) {
            base.Anchors = Value;
        }
        
        public new Boolean stored_Anchors() {
            return base.stored_Anchors();
        }
        
        public TBiDiMode get_BiDiMode() {
            return base.BiDiMode;
        }
        
        public void set_BiDiMode(TBiDiMode Value) {
            base.BiDiMode = Value;
        }
        
        public new Boolean stored_BiDiMode() {
            return base.stored_BiDiMode();
        }
        
        [ComponentModel.Browsable(true)]
        public new TSizeConstraints Constraints {
            get { return base.Constraints; }
            [param: In]
            set { base.Constraints = value; }
        }
        
        [ComponentModel.Browsable(true)]
        [ComponentModel.DefaultValue((short)0)]
        public new Boolean DockSite {
            get { return base.DockSite; }
            set { base.DockSite = value; }
        }
        
        public Boolean get_DoubleBuffered() {
            return base.DoubleBuffered;
        }
        
        public void set_DoubleBuffered(Boolean Value) {
            base.DoubleBuffered = Value;
        }
        
        public new Boolean stored_DoubleBuffered() {
            return base.stored_DoubleBuffered();
        }
        
        [ComponentModel.Browsable(true)]
        [ComponentModel.DefaultValue((short)(-12))]
        public new TCursor DragCursor {
            get { return base.DragCursor; }
            set { base.DragCursor = value; }
        }
        
        [ComponentModel.Browsable(true)]
        [ComponentModel.DefaultValue((short)0)]
        public new TDragKind DragKind {
            get { return base.DragKind; }
            set { base.DragKind = value; }
        }
        
        [ComponentModel.DefaultValue((short)0)]
        [ComponentModel.Browsable(true)]
        public new TDragMode DragMode {
            get { return base.DragMode; }
            set { base.DragMode = value; }
        }
        
        public Boolean get_Enabled() {
            return base.Enabled;
        }
        
        public void set_Enabled(Boolean Value) {
            base.Enabled = Value;
        }
        
        public new Boolean stored_Enabled() {
            return base.stored_Enabled();
        }
        
        public TFont get_Font() {
            return base.Font;
        }
        
        public void set_Font(TFont Value) {
            base.Font = Value;
        }
        
        public new Boolean stored_Font() {
            return base.stored_Font();
        }
        
        [ComponentModel.DefaultValue((short)0)]
        [ComponentModel.Browsable(true)]
        public new Boolean HotTrack {
            get { return base.HotTrack; }
            set { base.HotTrack = value; }
        }
        
        [ComponentModel.Browsable(true)]
        public new TCustomImageList Images {
            get { return base.Images; }
            set { base.Images = value; }
        }
        
        [ComponentModel.Browsable(true)]
        [ComponentModel.DefaultValue((short)0)]
        public new Boolean MultiLine {
            get { return base.MultiLine; }
            set { base.MultiLine = value; }
        }
        
        [ComponentModel.Browsable(true)]
        [ComponentModel.DefaultValue((short)0)]
        public new Boolean OwnerDraw {
            get { return base.OwnerDraw; }
            set { base.OwnerDraw = value; }
        }
        
        [ComponentModel.Browsable(true)]
        [ComponentModel.DefaultValue((short)(-1))]
        public new Boolean ParentBiDiMode {
            get { return base.ParentBiDiMode; }
            set { base.ParentBiDiMode = value; }
        }
        
        [ComponentModel.Browsable(true)]
        [ComponentModel.DefaultValue((short)(-1))]
        public new Boolean ParentDoubleBuffered {
            get { return base.ParentDoubleBuffered; }
            set { base.ParentDoubleBuffered = value; }
        }
        
        [ComponentModel.Browsable(true)]
        [ComponentModel.DefaultValue((short)(-1))]
        public new Boolean ParentFont {
            get { return base.ParentFont; }
            set { base.ParentFont = value; }
        }
        
        [ComponentModel.Browsable(true)]
        [ComponentModel.DefaultValue((short)(-1))]
        public new Boolean ParentShowHint {
            get { return base.ParentShowHint; }
            set { base.ParentShowHint = value; }
        }
        
        [ComponentModel.Browsable(true)]
        public new TPopupMenu PopupMenu {
            get { return base.PopupMenu; }
            set { base.PopupMenu = value; }
        }
        
        [ComponentModel.Browsable(true)]
        [ComponentModel.DefaultValue((short)0)]
        public new Boolean RaggedRight {
            get { return base.RaggedRight; }
            set { base.RaggedRight = value; }
        }
        
        [ComponentModel.Browsable(true)]
        [ComponentModel.DefaultValue((short)0)]
        public new Boolean ScrollOpposite {
            get { return base.ScrollOpposite; }
            set { base.ScrollOpposite = value; }
        }
        
        public Boolean get_ShowHint() {
            return base.ShowHint;
        }
        
        public void set_ShowHint(Boolean Value) {
            base.ShowHint = Value;
        }
        
        public new Boolean stored_ShowHint() {
            return base.stored_ShowHint();
        }
        
        [ComponentModel.DefaultValue((short)0)]
        [ComponentModel.Browsable(true)]
        public new TTabStyle Style {
            get { return base.Style; }
            set { base.Style = value; }
        }
        
        [ComponentModel.DefaultValue((short)0)]
        [ComponentModel.Browsable(true)]
        public new Int16 TabHeight {
            get { return base.TabHeight; }
            set { base.TabHeight = value; }
        }
        
        public Int32 get_TabIndex() {
            return base.TabIndex;
        }
        
        public void set_TabIndex(Int32 Value) {
            base.TabIndex = Value;
        }
        
        /// <summary>
        /// Always false, so TabIndex is never written out with the control.
        /// </summary>
        public Boolean stored_TabIndex() {
            return false;
        }
        
        [ComponentModel.DefaultValue((short)(-1))]
        [ComponentModel.Browsable(true)]
        public new TTabOrder TabOrder {
            get { return base.TabOrder; }
            set { base.TabOrder = value; }
        }
        
        [ComponentModel.DefaultValue((short)0)]
        [ComponentModel.Browsable(true)]
        public new TTabPosition TabPosition {
            get { return base.TabPosition; }
            set { base.TabPosition = value; }
        }
        
        [ComponentModel.Browsable(true)]
        [ComponentModel.DefaultValue((short)(-1))]
        public new Boolean TabStop {
            get { return base.TabStop; }
            set { base.TabStop = value; }
        }
        
        [ComponentModel.Browsable(true)]
        [ComponentModel.DefaultValue((short)0)]
        public new Int16 TabWidth {
            get { return base.TabWidth; }
            set { base.TabWidth = value; }
        }
        
        public Boolean get_Visible() {
            return base.Visible;
        }
        
        public void set_Visible(Boolean Value) {
            base.Visible = Value;
        }
        
        public new Boolean stored_Visible() {
            return base.stored_Visible();
        }
        
        /// <summary>
        /// Synchronized accessors take a lock on this instance while they read or replace a
        /// handler; the add and remove blocks below do the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnChange() {
            return base.get_OnChange();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnChange(TNotifyEvent Value) {
            base.set_OnChange(Value);
        }
        
        /// <summary>
        /// Adds and removes handlers on the inherited event itself, so handlers attached through
        /// either declaration are the same list.
        /// </summary>
        public new event TNotifyEvent OnChange {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnChange += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnChange -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TTabChangingEvent get_OnChanging() {
            return base.get_OnChanging();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnChanging(TTabChangingEvent Value) {
            base.set_OnChanging(Value);
        }
        
        public new event TTabChangingEvent OnChanging {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnChanging += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnChanging -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TContextPopupEvent get_OnContextPopup() {
            return base.get_OnContextPopup();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnContextPopup(TContextPopupEvent Value) {
            base.set_OnContextPopup(Value);
        }
        
        public new event TContextPopupEvent OnContextPopup {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnContextPopup += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnContextPopup -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDockDropEvent get_OnDockDrop() {
            return base.get_OnDockDrop();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDockDrop(TDockDropEvent Value) {
            base.set_OnDockDrop(Value);
        }
        
        public new event TDockDropEvent OnDockDrop {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnDockDrop += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDockDrop -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDockOverEvent get_OnDockOver() {
            return base.get_OnDockOver();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDockOver(TDockOverEvent Value) {
            base.set_OnDockOver(Value);
        }
        
        public new event TDockOverEvent OnDockOver {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnDockOver += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDockOver -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDragDropEvent get_OnDragDrop() {
            return base.get_OnDragDrop();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDragDrop(TDragDropEvent Value) {
            base.set_OnDragDrop(Value);
        }
        
        public new event TDragDropEvent OnDragDrop {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnDragDrop += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDragDrop -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDragOverEvent get_OnDragOver() {
            return base.get_OnDragOver();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDragOver(TDragOverEvent Value) {
            base.set_OnDragOver(Value);
        }
        
        public new event TDragOverEvent OnDragOver {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnDragOver += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDragOver -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDrawTabEvent get_OnDrawTab() {
            return base.get_OnDrawTab();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDrawTab(TDrawTabEvent Value) {
            base.set_OnDrawTab(Value);
        }
        
        public new event TDrawTabEvent OnDrawTab {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnDrawTab += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDrawTab -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TEndDragEvent get_OnEndDock() {
            return base.get_OnEndDock();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnEndDock(TEndDragEvent Value) {
            base.set_OnEndDock(Value);
        }
        
        public new event TEndDragEvent OnEndDock {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnEndDock += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnEndDock -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TEndDragEvent get_OnEndDrag() {
            return base.get_OnEndDrag();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnEndDrag(TEndDragEvent Value) {
            base.set_OnEndDrag(Value);
        }
        
        public new event TEndDragEvent OnEndDrag {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnEndDrag += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnEndDrag -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnEnter() {
            return base.get_OnEnter();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnEnter(TNotifyEvent Value) {
            base.set_OnEnter(Value);
        }
        
        public new event TNotifyEvent OnEnter {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnEnter += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnEnter -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnExit() {
            return base.get_OnExit();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnExit(TNotifyEvent Value) {
            base.set_OnExit(Value);
        }
        
        public new event TNotifyEvent OnExit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnExit += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnExit -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TTabGetImageEvent get_OnGetImageIndex() {
            return base.get_OnGetImageIndex();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnGetImageIndex(TTabGetImageEvent Value) {
            base.set_OnGetImageIndex(Value);
        }
        
        public new event TTabGetImageEvent OnGetImageIndex {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnGetImageIndex += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnGetImageIndex -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TGetSiteInfoEvent get_OnGetSiteInfo() {
            return base.get_OnGetSiteInfo();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnGetSiteInfo(TGetSiteInfoEvent Value) {
            base.set_OnGetSiteInfo(Value);
        }
        
        public new event TGetSiteInfoEvent OnGetSiteInfo {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnGetSiteInfo += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnGetSiteInfo -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseActivateEvent get_OnMouseActivate() {
            return base.get_OnMouseActivate();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseActivate(TMouseActivateEvent Value) {
            base.set_OnMouseActivate(Value);
        }
        
        public new event TMouseActivateEvent OnMouseActivate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseActivate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseActivate -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseEvent get_OnMouseDown() {
            return base.get_OnMouseDown();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseDown(TMouseEvent Value) {
            base.set_OnMouseDown(Value);
        }
        
        public new event TMouseEvent OnMouseDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseDown += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseDown -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnMouseEnter() {
            return base.get_OnMouseEnter();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseEnter(TNotifyEvent Value) {
            base.set_OnMouseEnter(Value);
        }
        
        public new event TNotifyEvent OnMouseEnter {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseEnter += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseEnter -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnMouseLeave() {
            return base.get_OnMouseLeave();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseLeave(TNotifyEvent Value) {
            base.set_OnMouseLeave(Value);
        }
        
        public new event TNotifyEvent OnMouseLeave {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseLeave += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseLeave -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseMoveEvent get_OnMouseMove() {
            return base.get_OnMouseMove();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseMove(TMouseMoveEvent Value) {
            base.set_OnMouseMove(Value);
        }
        
        public new event TMouseMoveEvent OnMouseMove {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseMove += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseMove -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseEvent get_OnMouseUp() {
            return base.get_OnMouseUp();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseUp(TMouseEvent Value) {
            base.set_OnMouseUp(Value);
        }
        
        public new event TMouseEvent OnMouseUp {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseUp += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseUp -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnResize() {
            return base.get_OnResize();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnResize(TNotifyEvent Value) {
            base.set_OnResize(Value);
        }
        
        public new event TNotifyEvent OnResize {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnResize += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnResize -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TStartDockEvent get_OnStartDock() {
            return base.get_OnStartDock();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnStartDock(TStartDockEvent Value) {
            base.set_OnStartDock(Value);
        }
        
        public new event TStartDockEvent OnStartDock {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnStartDock += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnStartDock -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TStartDragEvent get_OnStartDrag() {
            return base.get_OnStartDrag();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnStartDrag(TStartDragEvent Value) {
            base.set_OnStartDrag(Value);
        }
        
        public new event TStartDragEvent OnStartDrag {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnStartDrag += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnStartDrag -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TUnDockEvent get_OnUnDock() {
            return base.get_OnUnDock();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnUnDock(TUnDockEvent Value) {
            base.set_OnUnDock(Value);
        }
        
        public new event TUnDockEvent OnUnDock {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnUnDock += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnUnDock -= value; }
        }
        
        /// <summary>
        /// Class-reference object for TPageControl, used to create instances by type and linked to
        /// its parent class's metaclass.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaClass : TCustomTabControl.MetaClass {
            
            /// <summary>
            /// Single shared instance, created when the metaclass type is first used.
            /// </summary>
            public static MetaClass Instance = new MetaClass();
            
            /// <summary>
            /// Runs TPageControl's class constructor, and with it the ComCtrls unit setup, before
            /// the metaclass is used.
            /// </summary>
            static MetaClass() {
                RuntimeHelpers.RunClassConstructor(typeof(TPageControl).TypeHandle);
            }
            
            /// <summary>
            /// Records the control's type handle and chains to the TCustomTabControl metaclass as
            /// parent.
            /// </summary>
            public MetaClass() {
                FInstanceTypeHandle = typeof(TPageControl).TypeHandle;
                FClassParent = TCustomTabControl.MetaClass.Instance;
            }
            
            /// <summary>
            /// Creates a new page control owned by AOwner and returns it as an object.
            /// </summary>
            public override object CreateControl(System.ComponentModel.Component AOwner) {
                object Result = new TPageControl(AOwner);
                return Result;
            }
        }
    }
}
