namespace Elrevia.Vcl
{
	/// <summary>
	/// A brush with a Bitmap paints that pattern; otherwise Color and Style decide.
	/// </summary>
	public class TBrushData : TResource
	{
		public TColor Color;
		public TBrushStyle Style;
		public TBitmap Bitmap;

		public TBrushData Clone()
		{
			return (TBrushData)Copy();
		}

		internal override bool SameAs(TResource Data)
		{
			var D = Data as TBrushData;
			return D != null && SameHandle(D) && D.Color == Color && D.Style == Style && D.Bitmap == Bitmap;
		}
	}
}
