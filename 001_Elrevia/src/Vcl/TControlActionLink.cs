using Elrevia.Delphi;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl
{
    /// <summary>
    /// Ties a control to its Action: a property of the action reaches the control only while the
    /// control still shows the action's value for it, so a value the control set itself stays.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TControlActionLink : TActionLink
    {
        internal TControl FClient;

        public TControlActionLink(object AClient) : base(AClient)
        {
        }

        protected internal override void AssignClient(object AClient)
        {
            FClient = AClient as TControl;
        }

        private TCustomAction CustomAction
        {
            get { return Action as TCustomAction; }
        }

        /// <summary>
        /// The action may change the hint text or veto the hint (false).
        /// </summary>
        public virtual bool DoShowHint(ref string HintStr)
        {
            return CustomAction == null || CustomAction.DoHint(ref HintStr);
        }

        public override bool IsCaptionLinked()
        {
            return base.IsCaptionLinked() && FClient.Caption == CustomAction.Caption;
        }

        public override bool IsEnabledLinked()
        {
            return base.IsEnabledLinked() && FClient.Enabled == CustomAction.Enabled;
        }

        public override bool IsHintLinked()
        {
            return base.IsHintLinked() && FClient.Hint == CustomAction.Hint;
        }

        public override bool IsHelpContextLinked()
        {
            return base.IsHelpContextLinked() && FClient.HelpContext == CustomAction.HelpContext;
        }

        public override bool IsVisibleLinked()
        {
            return base.IsVisibleLinked() && FClient.Visible == CustomAction.Visible;
        }

        public override bool IsOnExecuteLinked()
        {
            return base.IsOnExecuteLinked() && Elrevia.Vcl.Units.Classes.DelegatesEqual(FClient.get_OnClick(), Action.get_OnExecute());
        }

        protected internal virtual bool IsPopupMenuLinked()
        {
            return base.IsLinked() && Action is TCustomControlAction && FClient.PopupMenu == (Action as TCustomControlAction).PopupMenu;
        }

        protected internal override void SetCaption(string Value)
        {
            if (IsCaptionLinked())
                FClient.Caption = Value;
        }

        protected internal override void SetEnabled(bool Value)
        {
            if (IsEnabledLinked())
                FClient.Enabled = Value;
        }

        protected internal override void SetHint(string Value)
        {
            if (IsHintLinked())
                FClient.Hint = Value;
        }

        protected internal override void SetVisible(bool Value)
        {
            if (IsVisibleLinked())
                FClient.Visible = Value;
        }

        protected internal override void SetOnExecute(TNotifyEvent Value)
        {
            if (IsOnExecuteLinked())
                FClient.set_OnClick(Value);
        }

        /// <summary>
        /// A plain control has no drop-down menu; links of controls that have one (tool buttons)
        /// pass it on.
        /// </summary>
        protected internal virtual void SetDropdownMenu(TPopupMenu Value)
        {
        }

        protected internal virtual void SetEnableDropdown(bool Value)
        {
        }

        protected internal virtual void SetPopupMenu(TPopupMenu Value)
        {
            if (IsPopupMenuLinked())
                FClient.PopupMenu = Value;
        }

        /// <summary>
        /// The class reference GetActionLinkClass returns; descendants of TControl with their own
        /// link return their link's.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class ActionLinkKind : Elrevia.Delphi.ComponentClassRef
        {
            public static TControlActionLink.ActionLinkKind Instance;

            public ActionLinkKind()
            {
                FInstanceTypeHandle = typeof(TControlActionLink).TypeHandle;
            }

            static ActionLinkKind()
            {
                Instance = new TControlActionLink.ActionLinkKind();
                RuntimeHelpers.RunClassConstructor(typeof(TControlActionLink).TypeHandle);
            }

            public virtual object CreateInstance(object AClient)
            {
                return new TControlActionLink(AClient);
            }
        }
    }
}
