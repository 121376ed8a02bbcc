/*
 * Declares a form with one label, plus a nested class-reference object that stands for the form
 * class and builds new forms for a given owner. Reading the nested Instance runs its class
 * constructor, which sets Instance first, then forces the form's class constructor, which forces
 * the About unit's initialization, so all three are ready in that order.
 */
namespace About
{
    using Elrevia.Delphi;
    using Elrevia.Vcl;


    [TUnitName("About")]
    public class TAboutForm : TForm
    {
        public Elrevia.Vcl.TLabel Label1;


        /// <summary>
        /// Forces the unit's initialization to run before the form class is first used.
        /// </summary>
        static TAboutForm()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::About.Units.About).TypeHandle);
        }
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class AboutWindowKind : Elrevia.Vcl.TForm.FormClassRegistry
        {
            public static TAboutForm.AboutWindowKind Instance;
            public AboutWindowKind()
            {
                FInstanceTypeHandle = typeof(TAboutForm).TypeHandle;
                // Points the parent link at the TForm registry's shared instance, so this
                // reference sits under the base form class.
                FClassParent = Elrevia.Vcl.TForm.FormClassRegistry.Instance;
            }
            /// <summary>
            /// The registry instance exists before the form's class constructor is forced to run.
            /// </summary>
            static AboutWindowKind()
            {
                Instance = new TAboutForm.AboutWindowKind();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TAboutForm).TypeHandle);
            }
            public override object CreateInstance(System.ComponentModel.Component AOwner)
            {
                // Each call returns a new form owned by AOwner, typed as object, so callers cast
                // it back.
                object result = new TAboutForm(AOwner);
                return result;
            }
        }


        public TAboutForm(System.ComponentModel.Component AOwner)
        : base(AOwner)
        {
        }
    }
}
