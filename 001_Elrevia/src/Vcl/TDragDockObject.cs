using Elrevia.Delphi;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// A dock drag: besides the mouse it tracks the outline drawn where the control would land
    /// (DockRect; FEraseDockRect is the one last drawn, to be inverted away), the side of the
    /// target it would dock to and the control it would dock onto.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TDragDockObject : TDragObject
    {
        internal TControl FControl;
        internal TBrush FBrush;
        internal TRect FDockRect;
        internal TRect FEraseDockRect;
        internal TAlign FDropAlign;
        internal TControl FDropOnControl;
        internal bool FFloating;
        internal double FMouseDeltaX;
        internal double FMouseDeltaY;

        public TDragDockObject(TControl AControl)
        {
            FControl = AControl;
            FBrush = new TBrush();
            FBrush.Color = (TColor)0x808080;
        }

        public override void Dispose()
        {
            FBrush.Free();
            base.Dispose();
        }

        public TControl Control
        {
            get { return FControl; }
            set { FControl = value; }
        }

        public TBrush Brush
        {
            get { return FBrush; }
            set { FBrush.Assign(value); }
        }

        public TRect DockRect
        {
            get { return FDockRect; }
            set { FDockRect = value; }
        }

        public TAlign DropAlign
        {
            get { return FDropAlign; }
        }

        public TControl DropOnControl
        {
            get { return FDropOnControl; }
        }

        public bool Floating
        {
            get { return FFloating; }
            set { FFloating = value; }
        }

        /// <summary>
        /// Width of the outline's frame in pixels.
        /// </summary>
        public virtual int FrameWidth
        {
            get { return 4; }
        }

        /// <summary>
        /// The outline is drawn by inverting, so the old one has to go before a new one is drawn.
        /// </summary>
        public virtual bool EraseWhenMoving
        {
            get { return true; }
        }

        public override TCursor GetDragCursor(bool Accepted, int X, int Y)
        {
            return (TCursor)0;
        }

        public virtual void DrawDragDockImage()
        {
            FControl.DrawDragDockImage(this);
        }

        public virtual void EraseDragDockImage()
        {
            FControl.EraseDragDockImage(this);
        }

        public override void Finished(object Target, int X, int Y, bool Accepted)
        {
            if (!Accepted)
            {
                FControl.DragCanceled();
                Target = null;
            }
            FControl.DoEndDock(Target, X, Y);
        }
    }
}
