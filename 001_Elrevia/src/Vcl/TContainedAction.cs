/*
 * An action constructed with an owner, adding nothing to TBasicAction.
 */
namespace Elrevia.Vcl
{
    using System.ComponentModel;

    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.ActnList")]
    public class TContainedAction : TBasicAction
    {
        public TContainedAction(Component AOwner) : base(AOwner) { }
    }
}
