namespace Elrevia.Vcl
{
    using System.ComponentModel;

    /// <summary>
    /// The windowed base of forms; no form here scrolls, so it adds nothing.
    /// </summary>
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.Forms")]
    public class TScrollingWinControl : TWinControl
    {
        public TScrollingWinControl(Component AOwner) : base(AOwner) { }
    }
}
