namespace Elrevia.Vcl
{
    /// <summary>
    /// A hook on the application's main window; true means the message was handled.
    /// </summary>
    public delegate bool TWindowHook(ref TMessage Message);
}
