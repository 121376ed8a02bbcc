/*
 * An action that stores caption, checked, enabled, hint, image index and visibility. Each change
 * goes to every client link before the field is stored, and Change is called after. DoHint runs
 * the hint through OnHint. CustomActionClass is the class reference that creates instances.
 */
namespace Elrevia.Vcl
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Each setter stores the value and hands it to every link first, so linked clients follow
    /// the action.
    /// </summary>
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.ActnList")]
    public class TCustomAction : TContainedAction
    {
        internal string FCaption = "";
        internal bool FChecked;
        internal bool FEnabled = true;
        internal string FHint = "";
        /// <summary>
        /// Defaults are enabled and visible, with empty caption and hint and image index -1.
        /// </summary>
        internal int FImageIndex = -1;
        internal bool FVisible = true;
        internal THelpContext FHelpContext;
        internal THintEvent FOnHint;

        public TCustomAction(Component AOwner) : base(AOwner) { }

        private TActionLink Link(int I) { return FClients[I] as TActionLink; }

        public string Caption
        {
            get { return FCaption; }
            // An unchanged value returns at once, leaving the links and Change untouched. Links
            // receive the new value while FCaption still holds the old one, and the other setters
            // follow the same order.
            set { if (FCaption != value) { for (int I = 0; I < FClients.Count; I++) Link(I).SetCaption(value); FCaption = value; Change(); } }
        }

        public bool Checked
        {
            get { return FChecked; }
            set { if (FChecked != value) { for (int I = 0; I < FClients.Count; I++) Link(I).SetChecked(value); FChecked = value; Change(); } }
        }

        public bool Enabled
        {
            get { return FEnabled; }
            set { if (FEnabled != value) { for (int I = 0; I < FClients.Count; I++) Link(I).SetEnabled(value); FEnabled = value; Change(); } }
        }

        public string Hint
        {
            get { return FHint; }
            set { if (FHint != value) { for (int I = 0; I < FClients.Count; I++) Link(I).SetHint(value); FHint = value; Change(); } }
        }

        public int ImageIndex
        {
            get { return FImageIndex; }
            set { if (FImageIndex != value) { for (int I = 0; I < FClients.Count; I++) Link(I).SetImageIndex(value); FImageIndex = value; Change(); } }
        }

        public bool Visible
        {
            get { return FVisible; }
            set { if (FVisible != value) { for (int I = 0; I < FClients.Count; I++) Link(I).SetVisible(value); FVisible = value; Change(); } }
        }

        /// <summary>
        /// Read-only here; FHelpContext keeps its default unless set directly.
        /// </summary>
        public THelpContext HelpContext { get { return FHelpContext; } }

        public THintEvent get_OnHint() { return FOnHint; }

        /// <summary>
        /// OnHint is reached through these accessor methods, and setting it replaces any earlier
        /// handler.
        /// </summary>
        public void set_OnHint(THintEvent Value) { FOnHint = Value; }

        /// <summary>
        /// OnHint may change the hint text or forbid the hint; true means show it.
        /// </summary>
        public virtual bool DoHint(ref string HintStr)
        {
            // With no OnHint, the hint is shown as it is.
            bool CanShow = true;
            if (FOnHint != null)
                FOnHint(ref HintStr, ref CanShow);
            return CanShow;
        }

        [System.CLSCompliant(false)]
        [ComVisible(false)]
        public class CustomActionClass : Elrevia.Delphi.ComponentClassRef
        {
            public static TCustomAction.CustomActionClass Instance;

            public CustomActionClass() { FInstanceTypeHandle = typeof(TCustomAction).TypeHandle; }

            static CustomActionClass()
            {
                // Instance is created first, then TCustomAction's class constructor is run.
                Instance = new TCustomAction.CustomActionClass();
                RuntimeHelpers.RunClassConstructor(typeof(TCustomAction).TypeHandle);
            }

            public virtual object CreateInstance(Component AOwner) { return new TCustomAction(AOwner); }
        }
    }
}
