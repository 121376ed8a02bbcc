namespace Elrevia.Vcl
{
    using System;
    using System.ComponentModel;
    using Elrevia.Delphi;
    using Elrevia.Vcl.Units;

    /// <summary>
    /// Holds the root item (Items), whose children are the menu's entries. A change anywhere in
    /// the tree drops the native handles, and the next Handle read builds them again.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Menus")]
    public class TMenu : Component, IDisposable, IComponentCore
    {
        internal TMenuItem FItems;
        internal TBiDiMode FBiDiMode;
        protected internal bool Disposed_;

        public TMenu(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            FItems = new TMenuItem(this);
            FItems.FMenu = this;
        }

        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                FItems.Free();
                base.Dispose();
                Disposed_ = true;
            }
        }

        public void Free() { TObjectHelper.Free(this); }

        public TMenuItem Items { get { return FItems; } }

        public virtual IntPtr Handle { get { return FItems.Handle; } }

        public bool HandleAllocated() { return FItems.FHandle != IntPtr.Zero; }

        public bool IsRightToLeft() { return SysUtils.SysLocale.MiddleEast && FBiDiMode != TBiDiMode.bdLeftToRight; }

        public TMenuItem FindItem(int Value, TFindItemKind Kind) { return FItems.Find((IntPtr)Value, Kind); }

        /// <summary>
        /// Runs the Click of the item whose command id came with WM_COMMAND; false when no item
        /// of this menu has it.
        /// </summary>
        public bool DispatchCommand(ushort ACommand)
        {
            TMenuItem Item = FindItem(ACommand, TFindItemKind.fkCommand);
            if (Item == null || Item == FItems)
                return false;
            Item.Click();
            return true;
        }

        protected internal virtual void MenuChanged(object Sender, TMenuItem Source, bool Rebuild)
        {
            if (Rebuild && HandleAllocated())
            {
                // The window gets the new menu before the old one (with its submenus) goes.
                IntPtr Old = FItems.FHandle;
                FItems.ReleaseHandles();
                UpdateHandle();
                Windows.DestroyMenu(Old);
            }
        }

        /// <summary>
        /// Called after the handles were dropped; a menu shown in a window sets the new handle there.
        /// </summary>
        protected internal virtual void UpdateHandle() { }

        /// <summary>
        /// A popup menu follows the BiDiMode of the control it is set on.
        /// </summary>
        public void ParentBiDiModeChanged(object AControl)
        {
            if (AControl is TControl)
                FBiDiMode = (AControl as TControl).BiDiMode;
        }

        public void RemoveFreeNotification(Component AComponent) { TComponentHelper.RemoveFreeNotification(this, AComponent); }

        public string Name
        {
            get { return TComponentHelper.GetName(this); }
            set { TComponentHelper.SetName(this, value); }
        }

        void IComponentCore.set_Name(string NewName) { Name = NewName; }
        bool IComponentCore.UpdateAction(TBasicAction Action) { return TComponentHelper.UpdateAction(this, Action); }
        void IComponentCore.SetParentComponent(Component Value) { TComponentHelper.SetParentComponent(this, Value); }
        bool IComponentCore.HasParent() { return TComponentHelper.HasParent(this); }
        Component IComponentCore.GetParentComponent() { return TComponentHelper.GetParentComponent(this); }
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
        /// Items read inside the menu's block are added to the menu.
        /// </summary>
        Component IComponentCore.GetChildParent() { return this; }
        Component IComponentCore.GetChildOwner() { return TComponentHelper.GetChildOwner(this); }
        void IComponentCore.GetChildren(TGetChildProc Proc, Component Root) { FItems.GetChildren(Proc, Root); }
    }
}
