using Elrevia.Delphi;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// A control's minimum and maximum size; zero means no limit. A change is reported through
    /// OnChange, which the control answers by fitting its size again.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TSizeConstraints : MarshalByRefObject
    {
        internal TConstraintSize FMaxHeight;
        internal TConstraintSize FMaxWidth;
        internal TConstraintSize FMinHeight;
        internal TConstraintSize FMinWidth;
        internal TNotifyEvent FOnChange;

        /// <summary>
        /// Control hears of changes through the OnChange it sets; the constraints keep no link back.
        /// </summary>
        public TSizeConstraints(TControl Control)
        {
        }

        /// <summary>
        /// A maximum below the minimum pulls the minimum down with it, and the other way round.
        /// </summary>
        private void SetConstraint(ref TConstraintSize Field, TConstraintSize Value, ref TConstraintSize Other, bool IsMax)
        {
            if (Field != Value)
            {
                Field = Value;
                if (Value > 0 && Other > 0 && (IsMax ? Value < Other : Value > Other))
                    Other = Value;
                Change();
            }
        }

        public TConstraintSize MaxHeight
        {
            get { return FMaxHeight; }
            set { SetConstraint(ref FMaxHeight, value, ref FMinHeight, true); }
        }

        public TConstraintSize MaxWidth
        {
            get { return FMaxWidth; }
            set { SetConstraint(ref FMaxWidth, value, ref FMinWidth, true); }
        }

        public TConstraintSize MinHeight
        {
            get { return FMinHeight; }
            set { SetConstraint(ref FMinHeight, value, ref FMaxHeight, false); }
        }

        public TConstraintSize MinWidth
        {
            get { return FMinWidth; }
            set { SetConstraint(ref FMinWidth, value, ref FMaxWidth, false); }
        }

        protected internal virtual void Change()
        {
            if (FOnChange != null)
                FOnChange(this);
        }

        public virtual void Assign(MarshalByRefObject Source)
        {
            TSizeConstraints S = Source as TSizeConstraints;
            if (S == null)
            {
                TPersistentHelper.Assign(this, Source);
                return;
            }
            FMinHeight = S.FMinHeight;
            FMaxHeight = S.FMaxHeight;
            FMinWidth = S.FMinWidth;
            FMaxWidth = S.FMaxWidth;
            Change();
        }

        public void set_OnChange(TNotifyEvent Value)
        {
            FOnChange = Value;
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }
    }
}
