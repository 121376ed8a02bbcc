using System;

namespace Elrevia.Vcl
{
  /// <summary>
  /// Stands between a native window procedure and a window method: each call becomes a TMessage,
  /// and the Result the method leaves in it goes back to the caller.
  /// </summary>
  internal class WndMethodWrapper
  {
    private readonly TWndMethod FMethod;

    public WndMethodWrapper(TWndMethod Method)
    {
      FMethod = Method;
    }

    public IntPtr WndProc(IntPtr hWnd, uint Msg, IntPtr WParam, IntPtr LParam)
    {
      TMessage Message = new TMessage(Msg, WParam, LParam);
      FMethod(ref Message);
      return Message.Result;
    }
  }
}
