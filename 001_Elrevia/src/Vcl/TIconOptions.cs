/*
 * Holds the icon layout options of a list view. Each setter ignores a value equal to the current
 * one; otherwise it stores the value and has the owning list view recreate its window so the new
 * style takes effect.
 */
using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    /// <summary>
    /// Each option is a window style of the list view, so a change recreates its window.
    /// </summary>
    [TUnitName("Elrevia.Vcl.ComCtrls")]
    public class TIconOptions : MarshalByRefObject
    {
        internal TCustomListView FListView;
        internal TIconArrangement FArrangement;
        internal bool FAutoArrange;
        /// <summary>
        /// WrapText starts true, while Arrangement and AutoArrange start at their zero values.
        /// </summary>
        internal bool FWrapText = true;

        public TIconOptions(TCustomListView AOwner)
        {
            FListView = AOwner;
        }

        /// <summary>
        /// Copies the three fields directly, bypassing the setters, then recreates the window once.
        /// It does this even when nothing changed, and Source must not be null.
        /// </summary>
        public void Assign(TIconOptions Source)
        {
            FArrangement = Source.FArrangement;
            FAutoArrange = Source.FAutoArrange;
            FWrapText = Source.FWrapText;
            // One recreate for the whole copy, instead of up to three through the setters.
            FListView.RecreateWnd();
        }

        [System.ComponentModel.DefaultValue((short)0)]
        public TIconArrangement Arrangement
        {
            get { return FArrangement; }
            set { if (FArrangement != value) { FArrangement = value; FListView.RecreateWnd(); } }
        }

        [System.ComponentModel.DefaultValue((short)0)]
        public bool AutoArrange
        {
            get { return FAutoArrange; }
            set { if (FAutoArrange != value) { FAutoArrange = value; FListView.RecreateWnd(); } }
        }

        [System.ComponentModel.DefaultValue((short)(-1))]
        public bool WrapText
        {
            get { return FWrapText; }
            set { if (FWrapText != value) { FWrapText = value; FListView.RecreateWnd(); } }
        }
    }
}
