/*
 * Holds a pen's color, width and style; SameAs counts two as equal only when handle and all three
 * match.
 */
namespace Elrevia.Vcl
{
	public class TPenData : TResource
	{
		public TColor Color;
		public int Width;
		public TPenStyle Style;

		public TPenData Clone()
		{
			return (TPenData)Copy();
		}

		internal override bool SameAs(TResource Data)
		{
			var D = Data as TPenData;
			return D != null && SameHandle(D) && D.Color == Color && D.Width == Width && D.Style == Style;
		}
	}
}
