namespace Elrevia.Vcl
{
    using System.ComponentModel;

    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.ActnList")]
    public class TContainedAction : TBasicAction
    {
        internal string FCategory;

        public TContainedAction(Component AOwner) : base(AOwner) { }

        public string Category
        {
            get { return FCategory; }
            set { if (FCategory != value) { FCategory = value; Change(); } }
        }
    }
}
