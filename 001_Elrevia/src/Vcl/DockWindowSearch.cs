using Elrevia.Delphi;
using Elrevia.Vcl.Units;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// Looks through the thread's windows, top first, for one that lies over the mouse before
    /// the dock target's window is reached: such a window would cover the drop area. The dragged
    /// client's own window does not count.
    /// </summary>
    internal class DockWindowSearch
    {
        internal IntPtr CurrentWnd;
        internal IntPtr TargetWnd;
        internal IntPtr ClientWnd;
        internal bool Found;
        internal TPoint MousePos;

        /// <summary>
        /// EnumThreadWindows callback: false stops the enumeration.
        /// </summary>
        internal LongBool IsBeforeTargetWindow(IntPtr Window, IntPtr Data)
        {
            if (Window == TargetWnd)
                return (LongBool)0;
            TRect R;
            Windows.GetWindowRect(Window, out R);
            if (Window != ClientWnd && (int)Windows.IsWindowVisible(Window) != 0 && Types.PtInRect(R, MousePos))
            {
                CurrentWnd = Window;
                Found = true;
                return (LongBool)0;
            }
            return (LongBool)(-1);
        }
    }
}
