/*
 * A control that starts hidden and whose native window can be dropped through ReleaseHandle. Its
 * HintWindowKind metaclass builds instances for code that creates controls by class.
 */
namespace Elrevia.Vcl
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The application's hint window; releasing its handle hides it.
    /// </summary>
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.Forms")]
    public class THintWindow : TCustomControl
    {
        public THintWindow(Component AOwner) : base(AOwner)
        {
            Visible = false;
        }

        public void ReleaseHandle()
        {
            // Only the native window goes; the object and its settings stay for later use.
            DestroyHandle();
        }

        [System.CLSCompliant(false)]
        [ComVisible(false)]
        public class HintWindowKind : TCustomControl.CustomControlClass
        {
            public static THintWindow.HintWindowKind Instance;

            public HintWindowKind()
            {
                FInstanceTypeHandle = typeof(THintWindow).TypeHandle;
                // The link to the parent metaclass lets walks up the class chain reach
                // TCustomControl.
                FClassParent = TCustomControl.CustomControlClass.Instance;
            }

            static HintWindowKind()
            {
                // The singleton is set before THintWindow's static constructor is forced to run,
                // so Instance is ready once the class is initialised.
                Instance = new THintWindow.HintWindowKind();
                RuntimeHelpers.RunClassConstructor(typeof(THintWindow).TypeHandle);
            }

            public override object CreateControl(Component AOwner) { return new THintWindow(AOwner); }
        }
    }
}
