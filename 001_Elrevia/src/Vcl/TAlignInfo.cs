using Elrevia.Delphi;
using System.Collections.Generic;

namespace Elrevia.Vcl
{
    /// <summary>
    /// Where an alCustom child stands in the alignment pass that places it (OnAlignPosition):
    /// the children aligned alike, in order, and this one's index among them.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TAlignInfo
    {
        public List<TControl> AlignList;
        public int ControlIndex;
        public TAlign Align;
    }
}
