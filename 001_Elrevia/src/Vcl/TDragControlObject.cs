using Elrevia.Delphi;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// The drag object made for a control that starts a drag without supplying its own: the
    /// control's drag cursor and images show, and the control hears how the drag ended.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TDragControlObject : TDragObject
    {
        internal TControl FControl;

        public TDragControlObject(TControl AControl)
        {
            FControl = AControl;
        }

        public TControl Control
        {
            get { return FControl; }
            set { FControl = value; }
        }

        public override TCursor GetDragCursor(bool Accepted, int X, int Y)
        {
            return Accepted ? FControl.DragCursor : base.GetDragCursor(false, X, Y);
        }

        public override TDragImageList GetDragImages()
        {
            return FControl.GetDragImages();
        }

        /// <summary>
        /// A drop nobody accepted counts as a cancel, and the control then hears of no target.
        /// </summary>
        public override void Finished(object Target, int X, int Y, bool Accepted)
        {
            if (!Accepted)
            {
                FControl.DragCanceled();
                Target = null;
            }
            FControl.DoEndDrag(Target, X, Y);
        }
    }
}
