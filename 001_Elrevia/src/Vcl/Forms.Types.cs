namespace Elrevia.Vcl
{
    using System;
    using Elrevia.Vcl.Units;

    /// <summary>
    /// One window disabled by Forms.DisableTaskWindows; the list runs newest first.
    /// </summary>
    internal class WindowListNode
    {
        internal WindowListNode Next;
        internal IntPtr Window;
    }

    /// <summary>
    /// The manual-reset event that ends the hint mouse thread.
    /// </summary>
    internal class HintEvent
    {
        internal IntPtr Handle = Windows.CreateEvent(IntPtr.Zero, (Elrevia.Delphi.LongBool)(-1), (Elrevia.Delphi.LongBool)0, null);
    }
}
