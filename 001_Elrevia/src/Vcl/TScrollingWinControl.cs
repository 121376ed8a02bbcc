namespace Elrevia.Vcl
{
    using System.ComponentModel;

    /// <summary>
    /// The windowed base of forms; scrolling is not used by any form here, so it adds nothing yet.
    /// </summary>
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.Forms")]
    public class TScrollingWinControl : TWinControl
    {
        public TScrollingWinControl(Component AOwner) : base(AOwner) { }
    }
}
