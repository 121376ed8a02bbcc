using Elrevia.Vcl.Units;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// A native window procedure (as GetClassInfo reports a system class's) callable as a
    /// delegate: the call goes through CallWindowProc.
    /// </summary>
    internal class WndProcWrapper
    {
        private readonly IntPtr FWndProc;

        internal WndProcWrapper(IntPtr WndProc)
        {
            FWndProc = WndProc;
        }

        internal IntPtr WndProc(IntPtr hWnd, uint Msg, IntPtr WParam, IntPtr LParam)
        {
            return Windows.CallWindowProc(FWndProc, hWnd, Msg, WParam, LParam);
        }
    }
}
