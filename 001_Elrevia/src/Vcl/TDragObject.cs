using Elrevia.Delphi;
using Elrevia.Vcl.Units;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// A drag in progress. While it lasts, the mouse is captured by a hidden window of the drag
    /// object's own, so moves, the button release, Escape and a lost capture reach the drag
    /// wherever the mouse goes (see WndProc).
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TDragObject : IDisposable
    {
        internal object FDragTarget;
        internal IntPtr FDragHandle;
        internal TPoint FDragPos;
        internal TPoint FDragTargetPos;
        internal bool FDropped;
        internal bool FCancelling;
        internal bool FAlwaysShowDragImages;

        private const int WM_KEYDOWN = 256;
        private const int WM_KEYUP = 257;
        private const int WM_MOUSEMOVE = 512;
        private const int WM_LBUTTONUP = 514;
        private const int WM_RBUTTONUP = 517;
        private const int WM_CAPTURECHANGED = 533;
        private const int VK_CONTROL = 17;
        private const int VK_ESCAPE = 27;
        private const int crDrag = -12;
        private const int crNoDrop = -13;

        public object DragTarget
        {
            get { return FDragTarget; }
            set { FDragTarget = value; }
        }

        public IntPtr DragHandle
        {
            [return: THandle]
            get { return FDragHandle; }
            [param: THandle]
            set { FDragHandle = value; }
        }

        public TPoint DragPos
        {
            get { return FDragPos; }
            set { FDragPos = value; }
        }

        /// <summary>
        /// The mouse position in the drag target's client coordinates.
        /// </summary>
        public TPoint DragTargetPos
        {
            get { return FDragTargetPos; }
            set { FDragTargetPos = value; }
        }

        public bool Cancelling
        {
            get { return FCancelling; }
            set { FCancelling = value; }
        }

        public bool Dropped
        {
            get { return FDropped; }
        }

        public bool AlwaysShowDragImages
        {
            get { return FAlwaysShowDragImages; }
            set { FAlwaysShowDragImages = value; }
        }

        /// <summary>
        /// Makes the hidden window that holds the mouse capture for the drag.
        /// </summary>
        [return: THandle]
        public virtual IntPtr Capture()
        {
            IntPtr LWnd = WinUtils.AllocateHWnd(new TWndMethod(MainWndProc));
            Windows.SetCapture(LWnd);
            return LWnd;
        }

        public virtual void ReleaseCapture([THandle] IntPtr Handle)
        {
            Windows.ReleaseCapture();
            WinUtils.DeallocateHWnd(Handle);
        }

        /// <summary>
        /// Called once the drag is over, dropped or not.
        /// </summary>
        public virtual void Finished(object Target, int X, int Y, bool Accepted)
        {
        }

        public virtual TCursor GetDragCursor(bool Accepted, int X, int Y)
        {
            return (TCursor)(Accepted ? crDrag : crNoDrop);
        }

        public virtual TDragImageList GetDragImages()
        {
            return null;
        }

        /// <summary>
        /// An exception in the drag must not unwind into the system's dispatch of the capture
        /// window's messages; the application reports it.
        /// </summary>
        internal void MainWndProc(ref TMessage Message)
        {
            try
            {
                WndProc(ref Message);
            }
            catch (Exception E)
            {
                Elrevia.Delphi.Units.System.ExceptObject = E;
                try
                {
                    Forms.Application.HandleException(this);
                }
                finally
                {
                    Elrevia.Delphi.Units.System.ExceptObject = null;
                }
            }
        }

        /// <summary>
        /// The capture window sits at the screen origin, so its client coordinates are screen
        /// coordinates. Releasing either button drops; Escape cancels, and Ctrl shows the changed
        /// drop cursor at once.
        /// </summary>
        protected internal virtual void WndProc(ref TMessage Message)
        {
            switch (Message.Msg)
            {
                case WM_MOUSEMOVE:
                    {
                        TPoint P = Types.Point((short)((long)Message.LParam & 0xFFFF), (short)(((long)Message.LParam >> 16) & 0xFFFF));
                        Windows.ClientToScreen(Controls.DragCapture, ref P);
                        Controls.DragTo(P);
                        break;
                    }
                case WM_CAPTURECHANGED:
                    Controls.DragDone(false);
                    break;
                case WM_LBUTTONUP:
                case WM_RBUTTONUP:
                    Controls.DragDone(true);
                    break;
                case WM_KEYDOWN:
                case WM_KEYUP:
                    if ((int)Message.WParam == VK_ESCAPE)
                        Controls.DragDone(false);
                    else if ((int)Message.WParam == VK_CONTROL)
                        Controls.DragTo(FDragPos);
                    break;
                default:
                    Message.Result = Windows.DefWindowProc(Controls.DragCapture, (uint)Message.Msg, Message.WParam, Message.LParam);
                    break;
            }
        }

        public virtual void Dispose()
        {
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }
    }
}
