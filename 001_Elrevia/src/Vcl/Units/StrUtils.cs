namespace Elrevia.Vcl.Units
{
	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.StrUtils")]
	public sealed class StrUtils
	{
		/// <summary>
		/// True when AText begins with ASubText, case ignored by the user's culture.
		/// </summary>
		public static bool StartsText(string ASubText, string AText)
		{
			return AText.StartsWith(ASubText, true, System.Globalization.CultureInfo.CurrentCulture);
		}
	}
}
