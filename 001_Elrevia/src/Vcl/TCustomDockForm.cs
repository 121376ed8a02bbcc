/*
 * A TCustomForm subclass built with fixed constructor arguments and paired with DockFormClass, the
 * class reference that creates it; its parent reference is TWinControl.DockSiteClass.Instance.
 */
namespace Elrevia.Vcl
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The form a control floats in when it is undocked (TControl.FloatingDockSiteClass).
    /// </summary>
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.Forms")]
    public class TCustomDockForm : TCustomForm
    {
        public TCustomDockForm(Component AOwner) : base(AOwner, 0, default(TCustomForm.FormCreateFlags)) { }

        [System.CLSCompliant(false)]
        [ComVisible(false)]
        public class DockFormClass : TWinControl.DockSiteClass
        {
            public static TCustomDockForm.DockFormClass Instance;

            public DockFormClass()
            {
                FInstanceTypeHandle = typeof(TCustomDockForm).TypeHandle;
                FClassParent = TWinControl.DockSiteClass.Instance;
            }

            static DockFormClass()
            {
                // Instance is set before TCustomDockForm's class constructor is run.
                Instance = new TCustomDockForm.DockFormClass();
                RuntimeHelpers.RunClassConstructor(typeof(TCustomDockForm).TypeHandle);
            }

            /// <summary>
            /// Returns a plain TCustomDockForm for the given owner.
            /// </summary>
            public override object CreateControl(Component AOwner) { return new TCustomDockForm(AOwner); }
        }
    }
}
