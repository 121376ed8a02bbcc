namespace Elrevia.Vcl
{
    /// <summary>
    /// Joins one client (a control or menu item) to an action. The Set methods push an action's
    /// value to the client; the base ones do nothing, as a client that keeps no such property has
    /// nothing to set. A property counts as linked while the client has an action.
    /// </summary>
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.ActnList")]
    public class TActionLink
    {
        internal TBasicAction FAction;
        internal TNotifyEvent FOnChange;

        public TActionLink(object AClient) { AssignClient(AClient); }

        protected internal virtual void AssignClient(object AClient) { }

        public TBasicAction Action
        {
            get { return FAction; }
            set
            {
                if (value != FAction)
                {
                    if (FAction != null)
                        FAction.UnRegisterChanges(this);
                    if (value != null)
                        value.RegisterChanges(this);
                }
            }
        }

        protected internal virtual void Change()
        {
            if (FOnChange != null)
                FOnChange(this);
        }

        public TNotifyEvent OnChange { get { return FOnChange; } set { FOnChange = value; } }

        public virtual bool Execute(System.ComponentModel.Component AComponent)
        {
            return FAction.Execute();
        }

        public virtual bool Update() { return FAction.Update(); }

        protected internal virtual bool IsLinked() { return FAction is TCustomAction; }
        public virtual bool IsCaptionLinked() { return IsLinked(); }
        public virtual bool IsCheckedLinked() { return IsLinked(); }
        public virtual bool IsEnabledLinked() { return IsLinked(); }
        public virtual bool IsHintLinked() { return IsLinked(); }
        public virtual bool IsHelpContextLinked() { return IsLinked(); }
        public virtual bool IsImageIndexLinked() { return IsLinked(); }
        public virtual bool IsVisibleLinked() { return IsLinked(); }
        public virtual bool IsOnExecuteLinked() { return FAction != null; }

        protected internal virtual void SetCaption(string Value) { }
        protected internal virtual void SetEnabled(bool Value) { }
        protected internal virtual void SetChecked(bool Value) { }
        protected internal virtual void SetHint(string Value) { }
        protected internal virtual void SetImageIndex(int Value) { }
        protected internal virtual void SetVisible(bool Value) { }
        protected internal virtual void SetOnExecute(TNotifyEvent Value) { }

        public void Free()
        {
            Action = null;
        }
    }
}
