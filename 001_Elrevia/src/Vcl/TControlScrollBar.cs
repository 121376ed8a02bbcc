using Elrevia.Delphi;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// One scroll bar (horizontal or vertical, by Kind) of a scrolling windowed control.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Forms")]
    public class TControlScrollBar : MarshalByRefObject
    {
        internal TScrollingWinControl FControl;
        internal TScrollBarKind FKind;

        public TControlScrollBar(TScrollingWinControl AControl, TScrollBarKind AKind)
        {
            FControl = AControl;
            FKind = AKind;
        }

        public TScrollBarKind Kind
        {
            get { return FKind; }
        }
    }
}
