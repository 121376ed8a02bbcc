using Elrevia.Delphi;
using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl
{
    /// <summary>
    /// A window class record as GetClassInfo fills it: the procedure and names stay native
    /// pointers, since they belong to whoever registered the class. Field order is the system's.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    [StructLayout(LayoutKind.Sequential)]
    public struct TWndClassInfo
    {
        public uint style;
        public IntPtr lpfnWndProc;
        public int cbClsExtra;
        public int cbWndExtra;
        [THandle] public IntPtr hInstance;
        [THandle] public IntPtr hIcon;
        [THandle] public IntPtr hCursor;
        [THandle] public IntPtr hbrBackground;
        public IntPtr lpszMenuName;
        public IntPtr lpszClassName;
    }
}
