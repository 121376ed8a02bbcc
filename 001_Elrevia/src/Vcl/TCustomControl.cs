/*
 * A windowed control that owns a TControlCanvas bound to itself and draws only through it.
 * PaintWindow lends each paint's device context to the canvas under its lock, calls the virtual
 * Paint, and takes the context back. The default Paint fills the client area with Color, and
 * subclasses override it. Dispose frees the canvas before the base disposal runs.
 */
using Elrevia.Delphi;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl
{
    /// <summary>
    /// A windowed control that paints itself: Paint draws on Canvas, which borrows the device
    /// context of the WM_PAINT being handled.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TCustomControl : TWinControl
    {
        internal TCanvas FCanvas;

        public TCustomControl(Component AOwner) : base(AOwner)
        {
            FCanvas = new TControlCanvas();
            (FCanvas as TControlCanvas).Control = this;
        }

        public override void Dispose()
        {
            // The check stops a second Dispose from freeing the canvas again.
            if (!Disposed_)
            {
                FCanvas.Free();
                base.Dispose();
            }
        }

        /// <summary>
        /// The canvas holds the paint's device context only while Paint runs; it is detached
        /// before the lock is released.
        /// </summary>
        protected internal override void PaintWindow([THandle] IntPtr DC)
        {
            FCanvas.Lock();
            try
            {
                FCanvas.Handle = DC;
                try
                {
                    Paint();
                }
                finally
                {
                    // Cleared even when Paint throws, so the canvas never keeps the paint's
                    // context afterwards.
                    FCanvas.Handle = IntPtr.Zero;
                }
            }
            finally
            {
                FCanvas.Unlock();
            }
        }

        protected internal virtual void Paint()
        {
            // FillRect paints with the brush, so its color is set first.
            FCanvas.Brush.Color = Color;
            FCanvas.FillRect(ClientRect);
        }

        protected internal TCanvas Canvas
        {
            get { return FCanvas; }
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class CustomControlClass : TWinControl.DockSiteClass
        {
            public static TCustomControl.CustomControlClass Instance;

            public CustomControlClass()
            {
                FInstanceTypeHandle = typeof(TCustomControl).TypeHandle;
                // The parent class reference is TWinControl.DockSiteClass.Instance.
                FClassParent = TWinControl.DockSiteClass.Instance;
            }

            static CustomControlClass()
            {
                Instance = new TCustomControl.CustomControlClass();
                RuntimeHelpers.RunClassConstructor(typeof(TCustomControl).TypeHandle);
            }

            public override object CreateControl(Component AOwner)
            {
                return new TCustomControl(AOwner);
            }
        }
    }
}
