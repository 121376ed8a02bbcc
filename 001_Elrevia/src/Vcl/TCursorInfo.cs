using Elrevia.Delphi;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// Screen's cursors: the chain of loaded ones and the arrow used for any number not in it.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Forms")]
    public class TCursorInfo
    {
        internal TCursorRec FList;
        [THandle] internal IntPtr FDefaultCursor;
    }
}
