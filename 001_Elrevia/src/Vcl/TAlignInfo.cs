using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    /// <summary>
    /// Where an alCustom child stands in an alignment pass, as TAlignPositionEvent names it; no
    /// control here raises that event, so nothing fills one.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TAlignInfo
    {
    }
}
