using Elrevia.Delphi;
using Elrevia.Vcl.Units;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl
{
    /// <summary>
    /// The dock manager a dock site gets when UseDockManager is on: docked controls share the
    /// site's client area side by side in one row, whose direction the first docking sets
    /// (left/right: horizontal, top/bottom: vertical). The zones are children of FTopZone in
    /// display order.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TDockTree : IDockManager
    {
        internal TWinControl FDockSite;
        internal TDockZone FTopZone;
        internal TControl FReplacingControl;
        internal int FUpdateCount;

        private const uint EDGE_RAISED = 5;
        private const uint BF_RECT = 15;

        /// <summary>
        /// Controls already docked in the site are taken in, in their order.
        /// </summary>
        public TDockTree(TWinControl DockSite)
        {
            FDockSite = DockSite;
            FTopZone = new TDockZone(this);
            BeginUpdate();
            try
            {
                TControl LPrevious = null;
                for (int I = 0; I < DockSite.DockClientCount; I++)
                {
                    TControl LControl = DockSite[I];
                    InsertControl(LControl, TAlign.alLeft, LPrevious);
                    LPrevious = LControl;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        public void BeginUpdate()
        {
            FUpdateCount++;
        }

        public void EndUpdate()
        {
            FUpdateCount--;
            if (FUpdateCount <= 0)
            {
                FUpdateCount = 0;
                ResetBounds(false);
            }
        }

        private TDockZone FindControlZone(TControl Control)
        {
            for (TDockZone Z = FTopZone.FChildZones; Z != null; Z = Z.FNextSibling)
                if (Z.FChildControl == Control)
                    return Z;
            return null;
        }

        public void GetControlBounds(TControl Control, out TRect CtlBounds)
        {
            TDockZone LZone = FindControlZone(Control);
            CtlBounds = LZone != null ? LZone.FZoneRect : default(TRect);
        }

        /// <summary>
        /// Puts Control in the row next to DropCtl: before it when docked left or top, after it
        /// otherwise; at the end without DropCtl. While a control is being replaced, the new one
        /// takes over its zone.
        /// </summary>
        public void InsertControl(TControl Control, TAlign InsertAt, TControl DropCtl)
        {
            TDockZone LReplaced = FReplacingControl != null ? FindControlZone(FReplacingControl) : null;
            if (LReplaced != null)
            {
                LReplaced.FChildControl = Control;
                ResetBounds(true);
                return;
            }
            if (!Controls.IsOrientationSet(FTopZone))
            {
                if (InsertAt == TAlign.alLeft || InsertAt == TAlign.alRight)
                    FTopZone.FOrientation = TDockOrientation.doHorizontal;
                else if (InsertAt == TAlign.alTop || InsertAt == TAlign.alBottom)
                    FTopZone.FOrientation = TDockOrientation.doVertical;
            }
            TDockZone LZone = new TDockZone(this);
            LZone.FChildControl = Control;
            LZone.FParentZone = FTopZone;
            TDockZone LDrop = DropCtl != null ? FindControlZone(DropCtl) : null;
            bool LBefore = LDrop != null && (InsertAt == TAlign.alLeft || InsertAt == TAlign.alTop);
            if (FTopZone.FChildZones == null || LBefore && FTopZone.FChildZones == LDrop)
            {
                LZone.FNextSibling = FTopZone.FChildZones;
                FTopZone.FChildZones = LZone;
            }
            else
            {
                TDockZone LAfter = FTopZone.FChildZones;
                if (LBefore)
                    while (LAfter.FNextSibling != LDrop)
                        LAfter = LAfter.FNextSibling;
                else if (LDrop != null)
                    LAfter = LDrop;
                else
                    while (LAfter.FNextSibling != null)
                        LAfter = LAfter.FNextSibling;
                LZone.FNextSibling = LAfter.FNextSibling;
                LAfter.FNextSibling = LZone;
            }
            ResetBounds(true);
        }

        public void RemoveControl(TControl Control)
        {
            TDockZone LZone = FindControlZone(Control);
            if (LZone == null)
                return;
            if (FTopZone.FChildZones == LZone)
                FTopZone.FChildZones = LZone.FNextSibling;
            else
            {
                TDockZone LPrev = FTopZone.FChildZones;
                while (LPrev.FNextSibling != LZone)
                    LPrev = LPrev.FNextSibling;
                LPrev.FNextSibling = LZone.FNextSibling;
            }
            if (FTopZone.FChildZones == null)
                FTopZone.FOrientation = TDockOrientation.doNoOrient;
            ResetBounds(true);
        }

        /// <summary>
        /// Shares the site's client area equally among the visible zones along the row, and
        /// moves each control onto its zone.
        /// </summary>
        public void ResetBounds(bool Force)
        {
            if (FUpdateCount > 0 || !FDockSite.HandleAllocated() && !Force)
                return;
            TRect LRect = FDockSite.ClientRect;
            int LCount = 0;
            for (TDockZone Z = Controls.NextVisibleZone(FTopZone.FChildZones); Z != null; Z = Controls.NextVisibleZone(Z.FNextSibling))
                LCount++;
            if (LCount == 0)
                return;
            bool LVertical = FTopZone.FOrientation == TDockOrientation.doVertical;
            int LSpan = LVertical ? LRect.Bottom - LRect.Top : LRect.Right - LRect.Left;
            int I = 0;
            for (TDockZone Z = Controls.NextVisibleZone(FTopZone.FChildZones); Z != null; Z = Controls.NextVisibleZone(Z.FNextSibling), I++)
            {
                int LFrom = LSpan * I / LCount, LTo = LSpan * (I + 1) / LCount;
                Z.FZoneRect = LVertical ? Types.Rect(LRect.Left, LRect.Top + LFrom, LRect.Right, LRect.Top + LTo) : Types.Rect(LRect.Left + LFrom, LRect.Top, LRect.Left + LTo, LRect.Bottom);
                if (Z.FChildControl.Parent == FDockSite)
                    Z.FChildControl.BoundsRect = Z.FZoneRect;
            }
        }

        /// <summary>
        /// The outline of a dock drag over the site (DockRect comes in as the site's screen
        /// rectangle): the whole site while it is empty, else the half of DropCtl's zone on the
        /// DropAlign side, or the whole zone for alClient.
        /// </summary>
        public void PositionDockRect(TControl Client, TControl DropCtl, TAlign DropAlign, ref TRect DockRect)
        {
            TDockZone LZone = DropCtl != null ? FindControlZone(DropCtl) : null;
            if (LZone == null)
                return;
            TPoint LOrigin = FDockSite.ClientToScreen(Types.Point(0, 0));
            TRect R = LZone.FZoneRect;
            Types.OffsetRect(ref R, LOrigin.X, LOrigin.Y);
            int LMidX = (R.Left + R.Right) / 2, LMidY = (R.Top + R.Bottom) / 2;
            switch (DropAlign)
            {
                case TAlign.alLeft: R.Right = LMidX; break;
                case TAlign.alRight: R.Left = LMidX; break;
                case TAlign.alTop: R.Bottom = LMidY; break;
                case TAlign.alBottom: R.Top = LMidY; break;
            }
            DockRect = R;
        }

        /// <summary>
        /// Draws a raised edge round each visible zone, so the docked controls read as separate
        /// panes.
        /// </summary>
        public void PaintSite([THandle] IntPtr DC)
        {
            for (TDockZone Z = Controls.NextVisibleZone(FTopZone.FChildZones); Z != null; Z = Controls.NextVisibleZone(Z.FNextSibling))
            {
                TRect R = Z.FZoneRect;
                Windows.DrawEdge(DC, ref R, EDGE_RAISED, BF_RECT);
            }
        }

        public void SetReplacingControl(TControl Control)
        {
            FReplacingControl = Control;
        }

        /// <summary>
        /// Writes the row's direction, then the number and names of its controls in order.
        /// </summary>
        public void SaveToStream(TStream Stream)
        {
            TWriter LWriter = new TWriter(Stream, 4096);
            try
            {
                LWriter.WriteInteger((int)FTopZone.FOrientation);
                int LCount = 0;
                for (TDockZone Z = FTopZone.FChildZones; Z != null; Z = Z.FNextSibling)
                    LCount++;
                LWriter.WriteInteger(LCount);
                for (TDockZone Z = FTopZone.FChildZones; Z != null; Z = Z.FNextSibling)
                    LWriter.WriteStr(Z.FChildControl.Name);
            }
            finally
            {
                LWriter.Free();
            }
        }

        /// <summary>
        /// Reads what SaveToStream wrote and puts the named docked controls in that order; names
        /// of controls not docked here are skipped.
        /// </summary>
        public void LoadFromStream(TStream Stream)
        {
            TReader LReader = new TReader(Stream, 4096);
            try
            {
                FTopZone.FOrientation = (TDockOrientation)LReader.ReadInteger();
                TDockZone LLast = null;
                for (int LCount = LReader.ReadInteger(); LCount > 0; LCount--)
                {
                    string LName = LReader.ReadStr();
                    for (TDockZone Z = FTopZone.FChildZones; Z != null; Z = Z.FNextSibling)
                        if (Z.FChildControl.Name == LName)
                        {
                            RemoveZone(Z);
                            Z.FNextSibling = LLast != null ? LLast.FNextSibling : FTopZone.FChildZones;
                            if (LLast != null)
                                LLast.FNextSibling = Z;
                            else
                                FTopZone.FChildZones = Z;
                            LLast = Z;
                            break;
                        }
                }
            }
            finally
            {
                LReader.Free();
            }
            ResetBounds(true);
        }

        private void RemoveZone(TDockZone Zone)
        {
            if (FTopZone.FChildZones == Zone)
                FTopZone.FChildZones = Zone.FNextSibling;
            else
                for (TDockZone Z = FTopZone.FChildZones; Z != null; Z = Z.FNextSibling)
                    if (Z.FNextSibling == Zone)
                    {
                        Z.FNextSibling = Zone.FNextSibling;
                        break;
                    }
        }

        /// <summary>
        /// The class reference dock sites create their manager through (Controls.DefaultDockTreeClass).
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class DockTreeKind : Elrevia.Delphi.ComponentClassRef
        {
            public static TDockTree.DockTreeKind Instance;

            public DockTreeKind()
            {
                FInstanceTypeHandle = typeof(TDockTree).TypeHandle;
            }

            static DockTreeKind()
            {
                Instance = new TDockTree.DockTreeKind();
                RuntimeHelpers.RunClassConstructor(typeof(TDockTree).TypeHandle);
            }

            public virtual object CreateInstance(TWinControl DockSite)
            {
                return new TDockTree(DockSite);
            }
        }
    }
}
