using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    /// <summary>
    /// Publishes the caption, so a layout and the program can set it by name.
    /// </summary>
    [TUnitName("Elrevia.Vcl.StdCtrls")]
    public class TLabel : TCustomLabel
    {
        static TLabel()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.StdCtrls).TypeHandle);
        }

        public TLabel(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }

        [TCaption]
        [System.ComponentModel.Browsable(true)]
        public new string Caption
        {
            get { return base.Caption; }
            set { base.Caption = value; }
        }
    }
}
