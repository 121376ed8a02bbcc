using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    /// <summary>
    /// What a CM_DRAG message carries: the dragged object, the target (a handler of
    /// dmFindTarget writes it here for the sender to read back), the screen position, and whether
    /// the drag docks.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TDragRec
    {
        public TPoint Pos;
        public object Source;
        public object Target;
        public bool Docking;
    }
}
