using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    /// <summary>
    /// One place in a dock site's layout (TDockTree): a docked control, or the row of zones below
    /// it laid out along FOrientation.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TDockZone
    {
        internal TDockTree FTree;
        internal TDockZone FParentZone;
        internal TDockZone FNextSibling;
        internal TDockZone FChildZones;
        internal TControl FChildControl;
        internal TDockOrientation FOrientation;
        internal TRect FZoneRect;

        public TDockZone(TDockTree Tree)
        {
            FTree = Tree;
        }

        /// <summary>
        /// A zone shows while its control does, or while any zone below it shows.
        /// </summary>
        public bool Visible
        {
            get
            {
                if (FChildControl != null)
                    return FChildControl.Visible;
                return Elrevia.Vcl.Units.Controls.NextVisibleZone(FChildZones) != null;
            }
        }
    }
}
