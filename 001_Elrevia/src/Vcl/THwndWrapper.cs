using Elrevia.Delphi;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// A windowed control's window: the handle, and the delegate the system calls as the
    /// window's procedure. The delegate is kept here for as long as the control lives, so the
    /// collector cannot free it while the window may still call it.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class THwndWrapper
    {
        [THandle] internal IntPtr FHandle;
        internal TFNWndProc FObjInstance;
    }
}
