namespace Elrevia.Vcl
{
    /// <summary>
    /// The toolbar message that puts a button down, indexed by whether the button is a check
    /// button: press (TB_PRESSBUTTON) for the others, check (TB_CHECKBUTTON) for check buttons.
    /// </summary>
    internal static class ButtonDownMap
    {
        internal static readonly int[] DownMessage = { 1027, 1026 };
    }
}
