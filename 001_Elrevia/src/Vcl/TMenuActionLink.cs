/*
 * Passes an action's caption, checked, enabled, visible and execute changes to the menu item. Each
 * is forwarded only when the base link reports that property as linked.
 */
namespace Elrevia.Vcl
{
    /// <summary>
    /// Passes an action's changes on to its menu item.
    /// </summary>
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.Menus")]
    public class TMenuActionLink : TActionLink
    {
        internal TMenuItem FClient;

        public TMenuActionLink(object AClient) : base(AClient) { }

        /// <summary>
        /// A client that is not a TMenuItem leaves FClient null.
        /// </summary>
        protected internal override void AssignClient(object AClient) { FClient = AClient as TMenuItem; }

        protected internal override void SetCaption(string Value) { if (IsCaptionLinked()) FClient.Caption = Value; }
        protected internal override void SetChecked(bool Value) { if (IsCheckedLinked()) FClient.Checked = Value; }
        protected internal override void SetEnabled(bool Value) { if (IsEnabledLinked()) FClient.Enabled = Value; }
        protected internal override void SetVisible(bool Value) { if (IsVisibleLinked()) FClient.Visible = Value; }
        /// <summary>
        /// Sets the item's click field directly, so the OnClick event accessor is bypassed.
        /// </summary>
        protected internal override void SetOnExecute(TNotifyEvent Value) { if (IsOnExecuteLinked()) FClient.FOnClick = Value; }
    }
}
