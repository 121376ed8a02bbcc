/*
 * Wraps the native SysListView32 control. Option fields and the item, column and group collections
 * are the real state, and CreateParams and CreateWnd turn that state into window styles and
 * messages. Setters take one of two paths: window-style options store the value and call
 * RecreateWnd, so the next CreateParams and CreateWnd apply it, while extended-style options call
 * UpdateExStyle on the live window. Image lists sit in four slots, 0 to 3, with free notification.
 * Calls that may come before the window exists check HandleAllocated first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl
{
    /// <summary>
    /// The items, columns and groups live in this object; the native list view only gets told
    /// about them (LVM_* messages), and is told everything again whenever its window is created.
    /// </summary>
    [TUnitName("Elrevia.Vcl.ComCtrls")]
    public class TCustomListView : TWinControl
    {
        internal TListItems FListItems;
        internal TListColumns FListColumns;
        internal TListGroups FListGroups;
        internal TIconOptions FIconOptions;
        internal TViewStyle FViewStyle;
        internal TSortType FSortType;
        internal TBorderStyle FBorderStyle;
        internal TListHotTrackStyles FHotTrackStyles;
        internal TCustomImageList FLargeImages, FSmallImages, FStateImages, FGroupHeaderImages;
        internal int FAllocBy;
        internal int FHoverTime;
        internal bool FCheckboxes, FColumnClick, FFlatScrollBars, FFullDrag, FGridLines, FGroupView, FHideSelection,
            FHotTrack, FMultiSelect, FOwnerData, FOwnerDraw, FReadOnly, FRowSelect, FShowColumnHeaders, FShowWorkAreas;

        /// <summary>
        /// Runs the ComCtrls unit's class constructor before any list view is used.
        /// </summary>
        static TCustomListView()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ComCtrls).TypeHandle);
        }

        public TCustomListView(Component AOwner) : base(AOwner)
        {
            // Constructor defaults. The collections and icon options are created once here; their
            // setters later copy into them rather than replace them.
            Width = 250;
            Height = 150;
            TabStop = true;
            ParentColor = false;
            Color = TColor.clWindow;
            FBorderStyle = TBorderStyle.bsSingle;
            FColumnClick = true;
            FHideSelection = true;
            FShowColumnHeaders = true;
            FHoverTime = -1;
            FListItems = new TListItems(this);
            FListColumns = new TListColumns(this);
            FListGroups = new TListGroups(this);
            FIconOptions = new TIconOptions(this);
        }

        /// <summary>
        /// The view style's ordinal indexes the native view codes: icon 0, small icon 2, list 3,
        /// report 1.
        /// </summary>
        protected internal override void CreateParams(ref TCreateParams Params)
        {
            ComCtrls.InitCommonControl(1);
            base.CreateParams(ref Params);
            // Makes the window a subclass of the native SysListView32 class.
            base.CreateSubClass(ref Params, "SysListView32");
            // The border style picks its bits from StdCtrls.BorderStyles by ordinal, and 0x40u is
            // added whatever the options.
            Params.Style |= StdCtrls.BorderStyles[(int)FBorderStyle] | new uint[] { 0, 2, 3, 1 }[(int)FViewStyle] | 0x40u;
            // Several options add their bit when false: with MultiSelect, HideSelection and
            // ReadOnly all false, 4u, 8u and 0x200u are added.
            if (!FMultiSelect) Params.Style |= 4u;
            if (!FHideSelection) Params.Style |= 8u;
            if (!FIconOptions.WrapText) Params.Style |= 0x80u;
            if (FIconOptions.AutoArrange) Params.Style |= 0x100u;
            if (!FReadOnly) Params.Style |= 0x200u;
            if (FOwnerDraw) Params.Style |= 0x400u;
            if (FIconOptions.Arrangement == TIconArrangement.iaLeft) Params.Style |= 0x800u;
            if (FOwnerData) Params.Style |= 0x1000u;
            if (!FShowColumnHeaders) Params.Style |= 0x4000u;
            if (!FColumnClick) Params.Style |= 0x8000u;
        }

        /// <summary>
        /// A new window knows nothing yet: styles, image lists, columns, groups and items are all
        /// sent to it here, in the order the native control needs them (columns before item texts).
        /// </summary>
        protected internal override void CreateWnd()
        {
            // base.CreateWnd makes the handle that every following call sends to.
            base.CreateWnd();
            UpdateExStyle();
            // -1 is skipped, leaving the native hover time untouched.
            if (FHoverTime != -1) CommCtrl.ListView_SetHoverTime(Handle, (uint)FHoverTime);
            // All four slots are resent, with empty ones as IntPtr.Zero.
            for (int i = 0; i < 4; i++) SetNativeImages(i);
            for (int i = 0; i < FListColumns.Count; i++) InsertNativeColumn(i);
            for (int i = 0; i < FListGroups.Count; i++)
            {
                // Groups are inserted at their list position carrying only their ID; UpdateGroups
                // then sends headers and states.
                tagLVGROUP G = default(tagLVGROUP);
                G.cbSize = (uint)Marshal.SizeOf(G);
                G.mask = 20u;
                G.iGroupId = FListGroups[i].GroupID;
                CommCtrl.ListView_InsertGroup(Handle, i, G);
            }
            // Group view is switched to match FGroupView on every new window; the GroupView setter
            // sends the same message.
            Windows.SendMessage(Handle, 0x109Du, (IntPtr)(FGroupView ? 1 : 0), IntPtr.Zero);
            UpdateGroups();
            // Items come last, after the groups their FGroupID values name; each insert also sends
            // its texts.
            for (int i = 0; i < FListItems.Count; i++) InsertNativeItem(i);
        }

        /// <summary>
        /// Built from scratch on each call, so a cleared option also clears its bit. GridLines and
        /// RowSelect alone give 0x21, and each hot-track style flag adds its own bit.
        /// </summary>
        internal uint GetExStyle()
        {
            uint S = 0;
            if (FGridLines) S |= 1u;
            if (FCheckboxes) S |= 4u;
            if (FHotTrack) S |= 8u;
            if (FFullDrag) S |= 0x10u;
            if (FRowSelect) S |= 0x20u;
            if ((FHotTrackStyles & TListHotTrackStyles.htHandPoint) != 0) S |= 0x40u;
            if (FFlatScrollBars) S |= 0x100u;
            if ((FHotTrackStyles & TListHotTrackStyles.htUnderlineHot) != 0) S |= 0x800u;
            if ((FHotTrackStyles & TListHotTrackStyles.htUnderlineCold) != 0) S |= 0x1000u;
            return S;
        }

        internal void UpdateExStyle()
        {
            // Without a window the option stays stored; CreateWnd applies it.
            if (HandleAllocated()) CommCtrl.ListView_SetExtendedListViewStyle(Handle, GetExStyle());
        }

        /// <summary>
        /// Properties that are window styles take effect by recreating the window; those that are
        /// extended styles are sent to the live window.
        /// </summary>
        internal void SetStyle(ref bool Field, bool Value)
        {
            // Equal values return without recreating the window.
            if (Field != Value)
            {
                Field = Value;
                RecreateWnd();
            }
        }

        internal void SetExStyle(ref bool Field, bool Value)
        {
            if (Field != Value)
            {
                Field = Value;
                UpdateExStyle();
            }
        }

        internal TCustomImageList GetImages(int Kind)
        {
            // Any Kind above 2 reads the group header slot.
            return Kind == 0 ? FLargeImages : Kind == 1 ? FSmallImages : Kind == 2 ? FStateImages : FGroupHeaderImages;
        }

        /// <summary>
        /// Kind is the native image list slot: 0 large, 1 small, 2 state, 3 group header.
        /// </summary>
        internal void SetImages(int Kind, TCustomImageList Value)
        {
            if (Kind == 0) FLargeImages = Value; else if (Kind == 1) FSmallImages = Value; else if (Kind == 2) FStateImages = Value; else FGroupHeaderImages = Value;
            // FreeNotification makes the freed list call Notification here, which empties the
            // slot.
            if (Value != null) Value.FreeNotification(this);
            SetNativeImages(Kind);
        }

        internal void SetNativeImages(int Kind)
        {
            TCustomImageList L = GetImages(Kind);
            // An empty slot sends IntPtr.Zero; before the window exists nothing is sent.
            if (HandleAllocated()) CommCtrl.ListView_SetImageList(Handle, L == null ? IntPtr.Zero : L.Handle, Kind);
        }

        /// <summary>
        /// A freed image list is dropped from whichever slot held it.
        /// </summary>
        protected internal override void Notification(Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            if (Operation == TOperation.opRemove)
            {
                // All four slots are checked, so a list used in two slots is dropped from both.
                for (int i = 0; i < 4; i++)
                {
                    if (object.Equals(AComponent, GetImages(i))) SetImages(i, null);
                }
            }
        }

        /// <summary>
        /// Strings are handed over in a native copy that lives only for the call.
        /// </summary>
        internal void SetNativeText(int Item, int SubItem, string S)
        {
            // null is sent as an empty string; the copy is freed even if the send throws.
            IntPtr P = Marshal.StringToHGlobalAuto(S ?? "");
            try
            {
                CommCtrl.ListView_SetItemText(Handle, Item, SubItem, P);
            }
            finally
            {
                Marshal.FreeHGlobal(P);
            }
        }

        internal void InsertNativeItem(int Index)
        {
            tagLVITEM I = default(tagLVITEM);
            I.iItem = Index;
            // FGroupID -1 leaves the mask empty, so only the position goes with the insert;
            // otherwise the group ID is sent with it.
            if (FListItems[Index].FGroupID != -1)
            {
                I.mask = 0x100u;
                I.iGroupId = FListItems[Index].FGroupID;
            }
            CommCtrl.ListView_InsertItem(Handle, I);
            // Texts are set only after the row exists.
            UpdateNativeItem(Index);
        }

        /// <summary>
        /// Sends the caption as column 0 and each sub-item as the column after it.
        /// </summary>
        internal void UpdateNativeItem(int Index)
        {
            TListItem Item = FListItems[Index];
            SetNativeText(Index, 0, Item.Caption);
            // Caption "a" with sub-items "b" and "c" fills columns 0, 1 and 2.
            for (int i = 0; i < Item.SubItems.Count; i++) SetNativeText(Index, i + 1, Item.SubItems[i]);
        }

        /// <summary>
        /// The caller owns Text and must free it with FreeHGlobal after the native call, as both
        /// column methods do in finally. The width comes from the column object.
        /// </summary>
        internal tagLVCOLUMN NativeColumn(int Index, out IntPtr Text)
        {
            tagLVCOLUMN C = default(tagLVCOLUMN);
            C.mask = 6u;
            C.cx = FListColumns[Index].Width;
            Text = Marshal.StringToHGlobalAuto(FListColumns[Index].Caption ?? "");
            C.pszText = Text;
            return C;
        }

        internal void InsertNativeColumn(int Index)
        {
            IntPtr P;
            tagLVCOLUMN C = NativeColumn(Index, out P);
            try { CommCtrl.ListView_InsertColumn(Handle, Index, C); } finally { Marshal.FreeHGlobal(P); }
        }

        internal void UpdateNativeColumn(int Index)
        {
            IntPtr P;
            tagLVCOLUMN C = NativeColumn(Index, out P);
            try { CommCtrl.ListView_SetColumn(Handle, Index, C); } finally { Marshal.FreeHGlobal(P); }
        }

        /// <summary>
        /// Sends each group's header and state to the native control; until the window exists
        /// the groups are only kept here.
        /// </summary>
        public void UpdateGroups()
        {
            if (!HandleAllocated()) return;
            for (int i = 0; i < FListGroups.Count; i++)
            {
                TListGroup Group = FListGroups[i];
                tagLVGROUP G = default(tagLVGROUP);
                G.cbSize = (uint)Marshal.SizeOf(G);
                G.mask = 5u;
                // The header copy is freed after each group's send, even if it throws.
                IntPtr P = Marshal.StringToHGlobalUni(Group.FHeader ?? "");
                G.pszHeader = P;
                // State flags: collapsed 1, hidden 2, no header 4, collapsible 8.
                TListGroupStateSet S = Group.FState;
                // The mask covers all four flags, so flags absent from FState are cleared;
                // lgsCollapsed with lgsCollapsible gives state 9.
                G.stateMask = 15u;
                G.state = ((S & TListGroupStateSet.lgsCollapsed) != 0 ? 1u : 0) | ((S & TListGroupStateSet.lgsHidden) != 0 ? 2u : 0)
                    | ((S & TListGroupStateSet.lgsNoHeader) != 0 ? 4u : 0) | ((S & TListGroupStateSet.lgsCollapsible) != 0 ? 8u : 0);
                // wParam carries the group's ID, not its list position.
                try { Messages.SendStructMessage(Handle, 0x1093u, (IntPtr)Group.FGroupID, G); } finally { Marshal.FreeHGlobal(P); }
            }
        }

        /// <summary>
        /// Sorts the items with OnCompare, or by caption when no handler is set. The sort is
        /// stable, so items that compare equal keep their order. The native rows are then told
        /// their new texts.
        /// </summary>
        public bool AlphaSort()
        {
            Comparison<TListItem> Compare = delegate (TListItem Item1, TListItem Item2)
            {
                // Result starts at 0, so a handler that leaves it alone reports the two items as
                // equal; the Data argument is always 0.
                int Result = 0;
                if (OnCompare != null) OnCompare(this, Item1, Item2, 0, ref Result);
                else Result = string.Compare(Item1.Caption, Item2.Caption);
                return Result;
            };
            // The sorted order is a new list assigned back to FListItems.FItems.
            FListItems.FItems = FListItems.FItems.OrderBy(Item => Item, Comparer<TListItem>.Create(Compare)).ToList();
            if (HandleAllocated())
            {
                // Rows keep their native positions; each row is rewritten with the texts of the
                // item now at that index.
                for (int i = 0; i < FListItems.Count; i++) UpdateNativeItem(i);
            }
            return true;
        }

        protected internal virtual TListItem CreateListItem()
        {
            TListItem.ListItemClass ItemClass = TListItem.ListItemClass.Instance;
            // OnCreateItemClass may swap the class reference, whose CreateInstance then builds the
            // item for FListItems.
            if (OnCreateItemClass != null) OnCreateItemClass(this, ref ItemClass);
            return (TListItem)ItemClass.CreateInstance(FListItems);
        }

        protected internal virtual void ColClick(TListColumn Column)
        {
            if (OnColumnClick != null) OnColumnClick(this, Column);
        }

        /// <summary>
        /// A column click (LVN_COLUMNCLICK, -108) carries an NMLISTVIEW, whose iSubItem follows
        /// the NMHDR and iItem; it is the index of the clicked column.
        /// </summary>
        [MessageMethod(48206)]
        public virtual void CNNotify(ref TWMNotify Message)
        {
            if (Message.NMHdr.code == -108)
            {
                // The offset skips NMHDR and the four-byte iItem: 12 + 4 = 16 in a 32-bit process,
                // 24 + 4 = 28 in a 64-bit one.
                int Column = Marshal.ReadInt32(Message.OriginalMessage.LParam, Marshal.SizeOf(typeof(tagNMHDR)) + 4);
                ColClick(FListColumns[Column]);
            }
        }

        protected internal int AllocBy
        {
            get { return FAllocBy; }
            // Always stored; a live window is also sent the count.
            set { FAllocBy = value; if (HandleAllocated()) CommCtrl.ListView_SetItemCount(Handle, value); }
        }
        protected internal TBorderStyle BorderStyle
        {
            get { return FBorderStyle; }
            // Border bits are window styles, so the window is recreated.
            set { if (FBorderStyle != value) { FBorderStyle = value; RecreateWnd(); } }
        }
        /// <summary>
        /// Checkboxes, FlatScrollBars, FullDrag, GridLines, HotTrack and RowSelect go through
        /// SetExStyle and change the live window. ColumnClick, HideSelection, MultiSelect,
        /// OwnerData, OwnerDraw, ReadOnly and ShowColumnHeaders go through SetStyle and recreate
        /// it.
        /// </summary>
        protected internal bool Checkboxes { get { return FCheckboxes; } set { SetExStyle(ref FCheckboxes, value); } }
        protected internal bool ColumnClick { get { return FColumnClick; } set { SetStyle(ref FColumnClick, value); } }
        /// <summary>
        /// Assign copies into the existing collection, so the field keeps the same object; Groups,
        /// IconOptions and Items work the same way.
        /// </summary>
        protected internal TListColumns Columns { get { return FListColumns; } set { FListColumns.Assign(value); } }
        protected internal bool FlatScrollBars { get { return FFlatScrollBars; } set { SetExStyle(ref FFlatScrollBars, value); } }
        protected internal bool FullDrag { get { return FFullDrag; } set { SetExStyle(ref FFullDrag, value); } }
        protected internal bool GridLines { get { return FGridLines; } set { SetExStyle(ref FGridLines, value); } }
        protected internal TCustomImageList GroupHeaderImages { get { return FGroupHeaderImages; } set { SetImages(3, value); } }
        protected internal bool GroupView
        {
            get { return FGroupView; }
            // Stored and sent without comparing, so setting the same value sends the message
            // again.
            set { FGroupView = value; if (HandleAllocated()) Windows.SendMessage(Handle, 0x109Du, (IntPtr)(value ? 1 : 0), IntPtr.Zero); }
        }
        protected internal TListGroups Groups { get { return FListGroups; } set { FListGroups.Assign(value); } }
        /// <summary>
        /// Groups are stored only when there is at least one.
        /// </summary>
        protected internal bool stored_Groups() { return FListGroups.Count > 0; }
        protected internal bool HideSelection { get { return FHideSelection; } set { SetStyle(ref FHideSelection, value); } }
        protected internal bool HotTrack { get { return FHotTrack; } set { SetExStyle(ref FHotTrack, value); } }
        /// <summary>
        /// Any assignment rebuilds and resends the whole extended style.
        /// </summary>
        protected internal TListHotTrackStyles HotTrackStyles { get { return FHotTrackStyles; } set { FHotTrackStyles = value; UpdateExStyle(); } }
        /// <summary>
        /// -1 leaves the system's hover time.
        /// </summary>
        protected internal int HoverTime
        {
            get { return FHoverTime; }
            set { FHoverTime = value; if (HandleAllocated()) CommCtrl.ListView_SetHoverTime(Handle, (uint)value); }
        }
        protected internal TIconOptions IconOptions { get { return FIconOptions; } set { FIconOptions.Assign(value); } }
        [Browsable(false)]
        public TListItems Items { get { return FListItems; } set { FListItems.Assign(value); } }
        /// <summary>
        /// With owner data the program supplies items on demand, so there are none to store.
        /// </summary>
        protected internal bool stored_Items() { return !FOwnerData; }
        protected internal TCustomImageList LargeImages { get { return FLargeImages; } set { SetImages(0, value); } }
        protected internal bool MultiSelect { get { return FMultiSelect; } set { SetStyle(ref FMultiSelect, value); } }
        protected internal bool OwnerData { get { return FOwnerData; } set { SetStyle(ref FOwnerData, value); } }
        protected internal bool OwnerDraw { get { return FOwnerDraw; } set { SetStyle(ref FOwnerDraw, value); } }
        protected internal bool ReadOnly { get { return FReadOnly; } set { SetStyle(ref FReadOnly, value); } }
        protected internal bool RowSelect { get { return FRowSelect; } set { SetExStyle(ref FRowSelect, value); } }
        protected internal bool ShowColumnHeaders { get { return FShowColumnHeaders; } set { SetStyle(ref FShowColumnHeaders, value); } }
        /// <summary>
        /// No work areas are defined, so it changes nothing on screen.
        /// </summary>
        protected internal bool ShowWorkAreas { get { return FShowWorkAreas; } set { FShowWorkAreas = value; } }
        protected internal TCustomImageList SmallImages { get { return FSmallImages; } set { SetImages(1, value); } }
        /// <summary>
        /// Any sort type other than stNone sorts the items at once.
        /// </summary>
        protected internal TSortType SortType
        {
            get { return FSortType; }
            // Setting the same non-stNone value sorts again, and sorting happens even without a
            // window.
            set { FSortType = value; if (value != TSortType.stNone) AlphaSort(); }
        }
        protected internal TCustomImageList StateImages { get { return FStateImages; } set { SetImages(2, value); } }
        /// <summary>
        /// The view code is part of the window style built in CreateParams, so a change needs a new
        /// window.
        /// </summary>
        protected internal TViewStyle ViewStyle { get { return FViewStyle; } set { if (FViewStyle != value) { FViewStyle = value; RecreateWnd(); } } }

        /// <summary>
        /// Of these events, OnCompare, OnColumnClick and OnCreateItemClass are raised by AlphaSort,
        /// ColClick and CreateListItem.
        /// </summary>
        protected internal event TLVAdvancedCustomDrawEvent OnAdvancedCustomDraw;
        protected internal event TLVAdvancedCustomDrawItemEvent OnAdvancedCustomDrawItem;
        protected internal event TLVAdvancedCustomDrawSubItemEvent OnAdvancedCustomDrawSubItem;
        protected internal event TLVChangeEvent OnChange;
        protected internal event TLVChangingEvent OnChanging;
        protected internal event TLVColumnClickEvent OnColumnClick;
        protected internal event TNotifyEvent OnColumnDragged;
        protected internal event TLVColumnRClickEvent OnColumnRightClick;
        protected internal event TLVCompareEvent OnCompare;
        protected internal event TLVCustomDrawEvent OnCustomDraw;
        protected internal event TLVCustomDrawItemEvent OnCustomDrawItem;
        protected internal event TLVCustomDrawSubItemEvent OnCustomDrawSubItem;
        protected internal event TLVCreateItemClassEvent OnCreateItemClass;
        protected internal event TLVOwnerDataEvent OnData;
        protected internal event TLVOwnerDataFindEvent OnDataFind;
        protected internal event TLVOwnerDataHintEvent OnDataHint;
        protected internal event TLVOwnerDataStateChangeEvent OnDataStateChange;
        protected internal event TLVDeletedEvent OnDeletion;
        protected internal event TLVDrawItemEvent OnDrawItem;
        protected internal event TLVEditedEvent OnEdited;
        protected internal event TLVEditingEvent OnEditing;
        protected internal event TLVNotifyEvent OnGetImageIndex;
        protected internal event TLVSubItemImageEvent OnGetSubItemImage;
        protected internal event TLVInfoTipEvent OnInfoTip;
        protected internal event TLVDeletedEvent OnInsert;
        protected internal event TLVSelectItemEvent OnSelectItem;
        protected internal event TLVCheckedItemEvent OnItemChecked;

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class CustomListViewClass : TWinControl.DockSiteClass
        {
            public static CustomListViewClass Instance;

            public CustomListViewClass()
            {
                FInstanceTypeHandle = typeof(TCustomListView).TypeHandle;
                // The parent class reference is TWinControl.DockSiteClass.Instance.
                FClassParent = TWinControl.DockSiteClass.Instance;
            }

            static CustomListViewClass()
            {
                // Instance is created before TCustomListView's class constructor runs.
                Instance = new CustomListViewClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomListView).TypeHandle);
            }

            public override object CreateControl(Component AOwner)
            {
                return new TCustomListView(AOwner);
            }
        }
    }
}
