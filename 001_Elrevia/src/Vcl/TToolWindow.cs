namespace Elrevia.Vcl
{
    using System.ComponentModel;

    /// <summary>
    /// The windowed base of tool bars.
    /// </summary>
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.ToolWin")]
    public class TToolWindow : TCustomControl
    {
        public TToolWindow(Component AOwner) : base(AOwner) { }
    }
}
