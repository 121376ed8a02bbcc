using Elrevia.Delphi;
using Elrevia.Vcl.Units;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// A canvas on a control's device context, fetched from the control when drawing first needs
    /// it. Device contexts are a scarce system resource, so the ones held are listed in the
    /// Controls unit's CanvasList, which frees them again (FreeDeviceContexts).
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TControlCanvas : TCanvas
    {
        internal TControl FControl;
        internal IntPtr FDeviceContext;
        internal IntPtr FWindowHandle;

        public override void Dispose()
        {
            if (!Disposed_)
            {
                FreeHandle();
                base.Dispose();
            }
        }

        protected internal override void CreateHandle()
        {
            if (FControl == null)
                base.CreateHandle();
            else
            {
                if (FDeviceContext == IntPtr.Zero)
                {
                    TList LList = Controls.CanvasList.LockList();
                    try
                    {
                        FDeviceContext = FControl.GetDeviceContext(ref FWindowHandle);
                        LList.Add(this);
                    }
                    finally
                    {
                        Controls.CanvasList.UnlockList();
                    }
                }
                Handle = FDeviceContext;
            }
        }

        /// <summary>
        /// Gives the device context back to the window it came from.
        /// </summary>
        public void FreeHandle()
        {
            if (FDeviceContext != IntPtr.Zero)
            {
                Handle = IntPtr.Zero;
                Controls.CanvasList.Remove(this);
                Windows.ReleaseDC(FWindowHandle, FDeviceContext);
                FDeviceContext = IntPtr.Zero;
            }
        }

        public TControl Control
        {
            get { return FControl; }
            set
            {
                if (FControl != value)
                {
                    FreeHandle();
                    FControl = value;
                }
            }
        }
    }
}
