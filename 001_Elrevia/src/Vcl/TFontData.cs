/*
 * Holds a font's attributes as a TResource. Copies come from Copy().
 */
namespace Elrevia.Vcl
{
	public class TFontData : TResource
	{
		public int Height;
		public int Orientation;
		public TFontPitch Pitch;
		public TFontStyles Style;
		public TFontCharset Charset;
		public string Name;

		public TFontData Clone()
		{
			return (TFontData)Copy();
		}

		internal override bool SameAs(TResource Data)
		{
			var D = Data as TFontData;
			// Two records match only when the handle check passes and every field is equal. Name
			// uses ordinal string equality, so names that differ only in case do not match.
			return D != null && SameHandle(D) && D.Height == Height && D.Orientation == Orientation && D.Pitch == Pitch && D.Style == Style && D.Charset == Charset && D.Name == Name;
		}
	}
}
