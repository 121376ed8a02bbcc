namespace Elrevia.Delphi
{
	/// <summary>
	/// Marks a string that holds a font face name.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class TFontNameAttribute : System.Attribute
	{
	}
}
