using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    /// <summary>
    /// A label has no window of its own: its caption is the control text, and it is drawn on the
    /// parent's device context whenever the parent paints.
    /// </summary>
    [TUnitName("Elrevia.Vcl.StdCtrls")]
    public class TCustomLabel : TGraphicControl
    {
        static TCustomLabel()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.StdCtrls).TypeHandle);
        }

        public TCustomLabel(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            AutoSize = true;
        }

        /// <summary>
        /// A new caption only takes effect on screen once the area is painted again; with
        /// AutoSize the label first takes the caption's size.
        /// </summary>
        [MessageMethod(45074)]
        public virtual void CMTextChanged(ref TMessage Message)
        {
            Invalidate();
            AdjustSize();
        }

        public override void CMFontChanged(ref TMessage Message)
        {
            base.CMFontChanged(ref Message);
            AdjustSize();
        }

        protected internal override void Loaded()
        {
            base.Loaded();
            AdjustSize();
        }

        /// <summary>
        /// The caption is measured on the screen's device context, since a label has no window
        /// and its canvas has a handle only while the parent paints.
        /// </summary>
        protected internal override void AdjustSize()
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0 || !AutoSize) return;
            IntPtr DC = Elrevia.Vcl.Units.Windows.GetDC(IntPtr.Zero);
            try
            {
                Canvas.Handle = DC;
                Canvas.Font = Font;
                TSize S = Canvas.TextExtent(Caption);
                SetBounds(Left, Top, S.cx, S.cy);
            }
            finally
            {
                Canvas.Handle = IntPtr.Zero;
                Elrevia.Vcl.Units.Windows.ReleaseDC(IntPtr.Zero, DC);
            }
        }

        /// <summary>
        /// The background is filled with the label's colour first, so an old, longer caption does
        /// not show through the new one; the text is clipped to the label's bounds.
        /// </summary>
        protected internal override void Paint()
        {
            TRect R = ClientRect;
            Canvas.Brush.Color = Color;
            Canvas.FillRect(R);
            Canvas.Font = Font;
            Canvas.TextRect(R, R.Left, R.Top, Caption);
        }
    }
}
