using Elrevia.Delphi;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// One entry of Screen's cursor list: a cursor number and the system cursor loaded for it.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Forms")]
    public class TCursorRec
    {
        public TCursorRec Next;
        public int Index;
        [THandle] public IntPtr Handle;
    }
}
