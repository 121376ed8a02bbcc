/*
 * Links a TToolButton to an action and narrows when the link holds. The button follows the
 * action's Checked and ImageIndex only while its own Down and ImageIndex still equal them.
 * Drop-down menu and enable-drop-down changes reach the button only while its present values match
 * the action's. The casts throw if the client is not a TToolButton or the action not a
 * TCustomAction.
 */
using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    /// <summary>
    /// A tool button follows its action's Checked (as Down) and ImageIndex only while the two
    /// still agree.
    /// </summary>
    [TUnitName("Elrevia.Vcl.ComCtrls")]
    public class TToolButtonActionLink : TControlActionLink
    {
        public TToolButtonActionLink(object AClient) : base(AClient)
        {
        }

        public override bool IsCheckedLinked()
        {
            return base.IsCheckedLinked() && ((TToolButton)FClient).Down == ((TCustomAction)Action).Checked;
        }

        public override bool IsImageIndexLinked()
        {
            return base.IsImageIndexLinked() && ((TToolButton)FClient).ImageIndex == ((TCustomAction)Action).ImageIndex;
        }

        /// <summary>
        /// The drop-down settings pass on only while the button still shows the action's own.
        /// </summary>
        protected internal override void SetDropdownMenu(TPopupMenu Value)
        {
            TCustomControlAction A = Action as TCustomControlAction;
            // A is null when the action is not a TCustomControlAction, and then the button is left
            // unchanged.
            if (IsLinked() && A != null && ((TToolButton)FClient).DropdownMenu == A.DropdownMenu) ((TToolButton)FClient).DropdownMenu = Value;
        }

        protected internal override void SetEnableDropdown(bool Value)
        {
            TCustomControlAction A = Action as TCustomControlAction;
            if (IsLinked() && A != null && ((TToolButton)FClient).EnableDropdown == A.EnableDropdown) ((TToolButton)FClient).EnableDropdown = Value;
        }

        [CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class ToolButtonActionLinkClass : TControlActionLink.ActionLinkKind
        {
            public static TToolButtonActionLink.ToolButtonActionLinkClass Instance;

            public ToolButtonActionLinkClass()
            {
                FInstanceTypeHandle = typeof(TToolButtonActionLink).TypeHandle;
                FClassParent = TControlActionLink.ActionLinkKind.Instance;
            }

            /// <summary>
            /// Creates Instance before the class is first used, so Instance is never null when
            /// read.
            /// </summary>
            static ToolButtonActionLinkClass()
            {
                Instance = new TToolButtonActionLink.ToolButtonActionLinkClass();
            }

            public override object CreateInstance(object AClient)
            {
                return new TToolButtonActionLink(AClient);
            }
        }
    }
}
