/*
 * Four margin sizes, each starting at 3, for the control passed in. Each side's setter fires
 * OnChange only on a real change. The Control* properties compute the control's outer rectangle:
 * the bounds widened by the margins when AlignWithMargins is on, and the plain bounds when it is
 * off. Assign copies all four sides at once and fires OnChange a single time.
 */
using Elrevia.Delphi;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// The space a control keeps around itself when it is aligned with AlignWithMargins. The
    /// Control* values are the control's bounds with that space added, or its plain bounds while
    /// AlignWithMargins is off.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TMargins : MarshalByRefObject
    {
        internal TControl FControl;
        internal TMarginSize FLeft;
        internal TMarginSize FTop;
        internal TMarginSize FRight;
        internal TMarginSize FBottom;
        internal TNotifyEvent FOnChange;

        public TMargins(TControl Control)
        {
            FControl = Control;
            // All four sides start at 3.
            FLeft = FTop = FRight = FBottom = (TMarginSize)3;
        }

        /// <summary>
        /// Taking the field by reference lets one routine serve all four sides. An equal value is
        /// ignored and fires nothing.
        /// </summary>
        private void SetMargin(ref TMarginSize Field, TMarginSize Value)
        {
            if (Field != Value)
            {
                Field = Value;
                if (FOnChange != null)
                    FOnChange(this);
            }
        }

        public TMarginSize Left { get { return FLeft; } set { SetMargin(ref FLeft, value); } }
        public TMarginSize Top { get { return FTop; } set { SetMargin(ref FTop, value); } }
        public TMarginSize Right { get { return FRight; } set { SetMargin(ref FRight, value); } }
        public TMarginSize Bottom { get { return FBottom; } set { SetMargin(ref FBottom, value); } }

        private bool Applies
        {
            // False when there is no control or AlignWithMargins is off, and then the Control*
            // values are the plain bounds.
            get { return FControl != null && FControl.AlignWithMargins; }
        }

        public int ControlLeft
        {
            // Example: Left 10 with a left margin of 3 gives 7. The top edge works the same way.
            get { return Applies ? FControl.Left - (int)FLeft : FControl.Left; }
        }

        public int ControlTop
        {
            get { return Applies ? FControl.Top - (int)FTop : FControl.Top; }
        }

        public int ControlWidth
        {
            // Both side margins are added. Example: width 100 with margins 3 and 3 gives 106.
            // Height does the same with top and bottom.
            get { return Applies ? FControl.Width + (int)FLeft + (int)FRight : FControl.Width; }
        }

        public int ControlHeight
        {
            get { return Applies ? FControl.Height + (int)FTop + (int)FBottom : FControl.Height; }
        }

        public virtual void Assign(MarshalByRefObject Source)
        {
            TMargins S = Source as TMargins;
            if (S == null)
            {
                // A source that is not a TMargins goes to the generic helper and no change is
                // fired here.
                TPersistentHelper.Assign(this, Source);
                return;
            }
            // The fields are set directly, so OnChange fires once below even if every value was
            // already equal.
            FLeft = S.FLeft;
            FTop = S.FTop;
            FRight = S.FRight;
            FBottom = S.FBottom;
            if (FOnChange != null)
                FOnChange(this);
        }

        public void set_OnChange(TNotifyEvent Value)
        {
            // Replaces any earlier handler, so only one listener is held.
            FOnChange = Value;
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }
    }
}
