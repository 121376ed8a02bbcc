namespace Elrevia.Vcl
{
    /// <summary>
    /// The result a modal form returns; any value but mrNone ends ShowModal.
    /// </summary>
    public enum TModalResult : int { mrNone = 0, mrCancel = 2 }
}
