namespace Elrevia.Vcl
{
    /// <summary>
    /// A virtual key in the low byte with the Shift (0x2000), Ctrl (0x4000) and Alt (0x8000) bits
    /// above it; see Menus.ShortCut.
    /// </summary>
    [System.Flags]
    public enum TShortCut : ushort { }

    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.Menus")]
    public class EMenuError : System.Exception
    {
        public EMenuError(string Msg) : base(Msg) { }
    }

    /// <summary>
    /// The popup menus being tracked at the moment.
    /// </summary>
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.Menus")]
    public class TPopupList : TList { }

    /// <summary>
    /// Items whose shortcuts are being looked up, innermost last.
    /// </summary>
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.Menus")]
    public class TMenuItemStack : TStack { }
}
