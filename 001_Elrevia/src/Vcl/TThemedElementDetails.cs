namespace Elrevia.Vcl
{
	/// <summary>
	/// What to draw with a theme: the element's theme data and the part and state numbers of
	/// uxtheme.
	/// </summary>
	public struct TThemedElementDetails
	{
		public TThemedElement Element;
		public int Part;
		public int State;
	}
}
