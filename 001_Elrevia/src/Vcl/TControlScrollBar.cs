using Elrevia.Delphi;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// One scroll bar of a scrolling windowed control; the Forms unit only names the type.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Forms")]
    public class TControlScrollBar : MarshalByRefObject
    {
    }
}
