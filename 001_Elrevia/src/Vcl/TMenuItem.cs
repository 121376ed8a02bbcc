/*
 * Menu items form a tree through FItems and FParent, and the root item is held by a TMenu. A
 * change to a displayed property calls MenuChanged. The call passes from child to parent through
 * the FOnChange hook that Insert installs, climbs SubItemChanged to the root and ends at the
 * TMenu. Handle builds the native menu lazily: AppendTo adds each visible child, and a child with
 * children of its own supplies its Handle, which recurses. Find looks up items by command id or
 * handle, Click dispatches to the action or the OnClick handler, and Dispose detaches the item,
 * frees its children and returns its command id to Menus.CommandPool.
 */
namespace Elrevia.Vcl
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Delphi;
    using Elrevia.Vcl.Units;

    /// <summary>
    /// A menu item keeps its own caption, check mark and children; the native menu only mirrors
    /// them and is rebuilt from these objects whenever one changes. Each item takes a command id
    /// from Menus.UniqueCommand, which WM_COMMAND carries back to DispatchCommand.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Menus")]
    public class TMenuItem : Component, IDisposable, IComponentCore
    {
        /// <summary>
        /// Caption "-" makes the item a separator in AppendTo.
        /// </summary>
        internal string FCaption = "";
        internal bool FChecked;
        internal bool FEnabled = true;
        internal bool FVisible = true;
        internal bool FDefault;
        internal string FHint = "";
        internal int FImageIndex = -1;
        internal byte FGroupIndex;
        /// <summary>
        /// Taken from Menus.UniqueCommand at creation; Dispose clears its CommandPool entry so the
        /// id can be handed out again.
        /// </summary>
        internal ushort FCommand;
        internal IntPtr FHandle;
        /// <summary>
        /// Created on first Insert. While null, Count is 0.
        /// </summary>
        internal TList FItems;
        /// <summary>
        /// Set by Insert and cleared by Remove. A null parent marks a root item.
        /// </summary>
        internal TMenuItem FParent;
        internal TMenu FMenu;
        internal TMenuItem FMerged;
        /// <summary>
        /// One handler only; the OnClick accessor and the Action setter both overwrite it.
        /// </summary>
        internal TNotifyEvent FOnClick;
        /// <summary>
        /// Set by the parent's Insert to the parent's SubItemChanged, so this item's changes reach
        /// the parent.
        /// </summary>
        internal TMenuChangeEvent FOnChange;
        internal TMenuActionLink FActionLink;
        protected internal bool Disposed_;

        public TMenuItem(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            // Each item gets its own command id, which AppendTo uses for leaf items and Find
            // matches against.
            FCommand = Menus.UniqueCommand();
        }

        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                // A submenu's handle belongs to its parent's native menu and goes with it; only a
                // root item destroys its own.
                bool Root = FParent == null;
                // Root is read first because Remove clears FParent. Detaching also fires a rebuild
                // on the former parent.
                if (FParent != null)
                    FParent.Remove(this);
                // Children are freed from the end. A child's Dispose calls FParent.Remove, which
                // takes it out of FItems and lowers Count.
                while (Count > 0)
                    this[Count - 1].Free();
                if (Root && FHandle != IntPtr.Zero)
                    Windows.DestroyMenu(FHandle);
                FHandle = IntPtr.Zero;
                if (FActionLink != null)
                    FActionLink.Free();
                FActionLink = null;
                // Frees the command id for reuse by later items.
                Menus.CommandPool[FCommand] = false;
                base.Dispose();
                // Set last so that a repeated call does nothing.
                Disposed_ = true;
            }
        }

        public void Free() { TObjectHelper.Free(this); }

        /// <summary>
        /// An item that never had children reports 0.
        /// </summary>
        public int Count { get { return FItems == null ? 0 : FItems.Count; } }

        [IndexerName("Items")]
        public TMenuItem this[int Index] { get { return FItems[Index] as TMenuItem; } }

        public ushort Command { get { return FCommand; } }

        public void Add(TMenuItem Item) { Insert(Count, Item); }

        public void Insert(int Index, TMenuItem Item)
        {
            // An item that already has a parent is reported with SMenuReinserted.
            if (Item.FParent != null)
                Menus.Error(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMenuReinserted"));
            if (FItems == null)
                FItems = new TList();
            // TList accepts any Index from 0 to Count, so Add appends at the end.
            FItems.Insert(Index, Item);
            Item.FParent = this;
            // Installing the hook routes the child's later changes up through this item.
            Item.FOnChange = SubItemChanged;
            // The new child changes this item's layout, so a rebuild is requested.
            MenuChanged(true);
        }

        public void Remove(TMenuItem Item)
        {
            int I = FItems == null ? -1 : FItems.IndexOf(Item);
            // An item that is not a child here is reported with SMenuNotFound.
            if (I < 0)
                Menus.Error(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMenuNotFound"));
            FItems.Delete(I);
            // The child's parent link and change hook are cleared before the rebuild, so it no
            // longer reports to this item.
            Item.FParent = null;
            Item.FOnChange = null;
            MenuChanged(true);
        }

        /// <summary>
        /// Walks up to the root item and returns the menu that holds it, or null.
        /// </summary>
        public TMenu GetParentMenu()
        {
            TMenuItem Item = this;
            while (Item.FParent != null)
                Item = Item.FParent;
            return Item.FMenu;
        }

        /// <summary>
        /// Tells the parent (or, for the root, its menu) that something changed, so the native
        /// menu is rebuilt from the objects.
        /// </summary>
        protected internal virtual void MenuChanged(bool Rebuild)
        {
            // Example: changing a child C of root R calls R.SubItemChanged(C, R, true), and R,
            // having no parent, passes that on to R.FMenu.MenuChanged.
            TMenuItem Source = FParent == null ? this : FParent;
            // A root item has no hook from a parent, so it reports to its own menu directly.
            if (FOnChange != null)
                FOnChange(this, Source, Rebuild);
            else if (FParent == null && FMenu != null)
                FMenu.MenuChanged(this, Source, Rebuild);
        }

        internal void SubItemChanged(object Sender, TMenuItem Source, bool Rebuild)
        {
            // Sender and Source pass through unchanged, so the menu learns which item changed and
            // its direct parent.
            if (FParent != null)
                FParent.SubItemChanged(Sender, Source, Rebuild);
            else if (FMenu != null)
                FMenu.MenuChanged(Sender, Source, Rebuild);
        }

        /// <summary>
        /// The native menu of an item with children, built on first use from the visible children;
        /// a rebuild of the owning menu destroys it with the rest of the old tree.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                // Built only once. Later changes do not edit it; they go through MenuChanged
                // instead.
                if (FHandle == IntPtr.Zero)
                {
                    // The root of a TMainMenu gets a menu bar; every other item gets a popup menu.
                    FHandle = FParent == null && FMenu is TMainMenu ? Windows.CreateMenu() : Windows.CreatePopupMenu();
                    for (int I = 0; I < Count; I++)
                        this[I].AppendTo(FHandle);
                }
                return FHandle;
            }
        }

        /// <summary>
        /// Forgets the handles of this item and everything below it without destroying them, so the
        /// next Handle read builds a fresh tree.
        /// </summary>
        internal void ReleaseHandles()
        {
            FHandle = IntPtr.Zero;
            for (int I = 0; I < Count; I++)
                this[I].ReleaseHandles();
        }

        internal void AppendTo(IntPtr Menu)
        {
            // Hidden items get no native entry at all.
            if (!FVisible)
                return;
            if (FCaption == "-")
            {
                // Separator flags come from Menus.Separators; the caption is not shown.
                Windows.AppendMenu(Menu, (uint)Menus.Separators[1], IntPtr.Zero, null);
                return;
            }
            // The check and enable flags are taken from the Menus tables, indexed 0 for false and
            // 1 for true.
            uint Flags = Menus.Checks[FChecked ? 1 : 0] | Menus.Enables[FEnabled ? 1 : 0];
            // An item with children passes its own Handle with 0x10 added to the flags, which
            // builds its submenu recursively. A leaf item passes its command id instead.
            if (Count > 0)
                Windows.AppendMenu(Menu, Flags | 0x10u, Handle, FCaption);
            else
                Windows.AppendMenu(Menu, Flags, (IntPtr)FCommand, FCaption);
        }

        /// <summary>
        /// Finds the item with the given command id (or submenu handle) here or below.
        /// </summary>
        internal TMenuItem Find(IntPtr Value, TFindItemKind Kind)
        {
            // A handle search needs a nonzero FHandle, so items not yet built never match a zero
            // value. The search is depth-first, and the first match in child order wins.
            if (Kind == TFindItemKind.fkCommand ? (long)FCommand == (long)Value : Kind == TFindItemKind.fkHandle && FHandle == Value && FHandle != IntPtr.Zero)
                return this;
            for (int I = 0; I < Count; I++)
            {
                TMenuItem Found = this[I].Find(Value, Kind);
                if (Found != null)
                    return Found;
            }
            return null;
        }

        /// <summary>
        /// Calls OnClick with this item as Sender, through the action when the handler is the
        /// action's own. A disabled item does nothing.
        /// </summary>
        public virtual void Click()
        {
            if (!FEnabled)
                return;
            // The action route is taken when there is no handler of its own, or when the handler
            // equals the action's OnExecute, as the Action setter leaves it. Any other handler is
            // called directly.
            if (FActionLink != null && FActionLink.Action != null && (FOnClick == null || Classes.DelegatesEqual(FOnClick, FActionLink.Action.get_OnExecute())))
                FActionLink.Execute(this);
            else if (FOnClick != null)
                FOnClick(this);
        }

        public void AdvancedDrawItem(TCanvas ACanvas, TRect ARect, TOwnerDrawState State, bool TopLevel)
        {
            // Fills the rectangle, then draws the caption with its hotkey marker removed, 2 pixels
            // in from the top-left corner.
            ACanvas.FillRect(ARect);
            ACanvas.TextOut(ARect.Left + 2, ARect.Top + 2, Menus.StripHotkey(FCaption));
        }

        public string Caption
        {
            get { return FCaption; }
            // Caption, Checked, Enabled and Visible rebuild only when the value actually changes.
            set { if (FCaption != value) { FCaption = value; MenuChanged(true); } }
        }

        public bool Checked
        {
            get { return FChecked; }
            set { if (FChecked != value) { FChecked = value; MenuChanged(true); } }
        }

        public bool Enabled
        {
            get { return FEnabled; }
            set { if (FEnabled != value) { FEnabled = value; MenuChanged(true); } }
        }

        public bool Visible
        {
            get { return FVisible; }
            set { if (FVisible != value) { FVisible = value; MenuChanged(true); } }
        }

        public bool Default { get { return FDefault; } }

        public string Hint { get { return FHint; } }

        public int ImageIndex { get { return FImageIndex; } }

        public byte GroupIndex { get { return FGroupIndex; } }

        public TBasicAction Action
        {
            get { return FActionLink == null ? null : FActionLink.Action; }
            set
            {
                // Setting null frees the link and leaves the click handler as it is.
                if (value == null)
                {
                    if (FActionLink != null)
                        FActionLink.Free();
                    FActionLink = null;
                }
                else
                {
                    // An existing link is reused for the new action.
                    if (FActionLink == null)
                        FActionLink = new TMenuActionLink(this);
                    FActionLink.Action = value;
                    TCustomAction A = value as TCustomAction;
                    if (A != null)
                    {
                        // These go through the setters, so each actual change asks for its own
                        // rebuild.
                        Caption = A.Caption;
                        Checked = A.Checked;
                        Enabled = A.Enabled;
                        Visible = A.Visible;
                    }
                    // Setting the handler to the action's OnExecute makes Click take the action
                    // route.
                    FOnClick = value.get_OnExecute();
                }
            }
        }

        public event TNotifyEvent OnClick
        {
            // Adding replaces any handler rather than combining with it.
            add { FOnClick = value; }
            // Only a handler equal to the current one is removed.
            remove { if (FOnClick == value) FOnClick = null; }
        }

        public object Tag
        {
            get { return TComponentHelper.GetTag(this); }
            set { TComponentHelper.SetTag(this, value); }
        }

        public string Name
        {
            get { return TComponentHelper.GetName(this); }
            set { TComponentHelper.SetName(this, value); }
        }

        /// <summary>
        /// Always true, so streaming treats every item as nested in its parent or menu.
        /// </summary>
        public virtual bool HasParent() { return true; }

        public virtual Component GetParentComponent()
        {
            // The parent item if there is one, otherwise the menu that holds a root item.
            return FParent != null ? (Component)FParent : FMenu;
        }

        /// <summary>
        /// The layout reader hands each item the menu or item it is nested in.
        /// </summary>
        public virtual void SetParentComponent(Component Value)
        {
            // Detaches from any current parent first; otherwise Insert would report
            // SMenuReinserted.
            if (FParent != null)
                FParent.Remove(this);
            // Under a menu the item goes into its root Items; under another item it becomes that
            // item's last child.
            if (Value is TMenu)
                (Value as TMenu).Items.Add(this);
            else if (Value is TMenuItem)
                (Value as TMenuItem).Add(this);
        }

        protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
        {
            // Only direct children are reported, in order; each child reports its own.
            for (int I = 0; I < Count; I++)
                Proc(this[I]);
        }

        void IComponentCore.set_Name(string NewName) { Name = NewName; }
        bool IComponentCore.UpdateAction(TBasicAction Action) { return TComponentHelper.UpdateAction(this, Action); }
        void IComponentCore.SetParentComponent(Component Value) { SetParentComponent(Value); }
        bool IComponentCore.HasParent() { return HasParent(); }
        Component IComponentCore.GetParentComponent() { return GetParentComponent(); }
        bool IComponentCore.ExecuteAction(TBasicAction Action) { return TComponentHelper.ExecuteAction(this, Action); }
        void IComponentCore.WriteState(TWriter Writer) { TComponentHelper.WriteState(this, Writer); }
        void IComponentCore.ValidateInsert(Component AComponent) { TComponentHelper.ValidateInsert(this, AComponent); }
        void IComponentCore.ValidateContainer(Component AComponent) { TComponentHelper.ValidateContainer(this, AComponent); }
        void IComponentCore.ValidateRename(Component AComponent, string CurName, string NewName) { TComponentHelper.ValidateRename(this, AComponent, CurName, NewName); }
        void IComponentCore.Updated() { TComponentHelper.Updated(this); }
        void IComponentCore.Updating() { TComponentHelper.Updating(this); }
        void IComponentCore.SetChildOrder(Component Child, int Order) { TComponentHelper.SetChildOrder(this, Child, Order); }
        void IComponentCore.SetName(string NewName) { Name = NewName; }
        void IComponentCore.ReadState(TReader Reader) { TComponentHelper.ReadState(this, Reader); }
        void IComponentCore.PaletteCreated() { TComponentHelper.PaletteCreated(this); }
        void IComponentCore.Notification(Component AComponent, TOperation Operation) { TComponentHelper.Notification(this, AComponent, Operation); }
        void IComponentCore.Loaded() { TComponentHelper.Loaded(this); }
        /// <summary>
        /// Returning this makes streamed children nest under this item.
        /// </summary>
        Component IComponentCore.GetChildParent() { return this; }
        Component IComponentCore.GetChildOwner() { return TComponentHelper.GetChildOwner(this); }
        void IComponentCore.GetChildren(TGetChildProc Proc, Component Root) { GetChildren(Proc, Root); }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaClass : Elrevia.Delphi.ComponentClassRef
        {
            public static TMenuItem.MetaClass Instance;

            /// <summary>
            /// No class parent is set for this metaclass.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TMenuItem).TypeHandle; }

            static MetaClass()
            {
                // The singleton is set before TMenuItem's static constructor is forced to run.
                Instance = new TMenuItem.MetaClass();
                RuntimeHelpers.RunClassConstructor(typeof(TMenuItem).TypeHandle);
            }
        }

        static TMenuItem()
        {
            // Makes sure Menus' static constructor has run before any item exists, since each
            // constructor calls Menus.UniqueCommand.
            RuntimeHelpers.RunClassConstructor(typeof(Menus).TypeHandle);
        }
    }
}
