using Elrevia.Delphi;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// What a windowed control asks CreateWindowEx for: filled by TWinControl.CreateParams and
    /// changed by descendants (styles, the class record of a subclassed system control).
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public struct TCreateParams
    {
        public string Caption;
        public uint Style;
        public uint ExStyle;
        public int X;
        public int Y;
        public int Width;
        public int Height;
        [THandle] public IntPtr WndParent;
        public IntPtr Param;
        public TWndClassInfo WindowClass;
        public string WinClassName;
    }
}
