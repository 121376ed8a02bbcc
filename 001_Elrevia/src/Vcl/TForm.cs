namespace Elrevia.Vcl
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.Forms")]
    public class TForm : TCustomForm
    {
        public TForm(Component AOwner) : base(AOwner) { }

        [Elrevia.Delphi.TIdentifier("CreateNew")]
        public TForm(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In][DefaultParameterValue(default(TCustomForm.FormCreateFlags))] TCustomForm.FormCreateFlags Flags) : base(AOwner, Dummy, Flags) { }

        /// <summary>
        /// Class reference for TForm; each form class of the program derives its own, with this
        /// Instance as its ClassParent, and Application.CreateForm builds forms through it.
        /// </summary>
        [System.CLSCompliant(false)]
        [ComVisible(false)]
        public class FormClassRegistry : TWinControl.DockSiteClass
        {
            public static TForm.FormClassRegistry Instance;

            public FormClassRegistry()
            {
                FInstanceTypeHandle = typeof(TForm).TypeHandle;
                FClassParent = TWinControl.DockSiteClass.Instance;
            }

            static FormClassRegistry()
            {
                Instance = new TForm.FormClassRegistry();
                RuntimeHelpers.RunClassConstructor(typeof(TForm).TypeHandle);
            }

            public virtual object CreateInstance(Component AOwner) { return new TForm(AOwner); }

            /// <summary>
            /// A form class builds its forms through CreateInstance, which each form class overrides.
            /// </summary>
            public override object CreateControl(Component AOwner) { return CreateInstance(AOwner); }

            public virtual object CreateInstanceWithDummy(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In][DefaultParameterValue(default(TCustomForm.FormCreateFlags))] TCustomForm.FormCreateFlags Flags)
            {
                return new TForm(AOwner, Dummy, Flags);
            }
        }
    }
}
