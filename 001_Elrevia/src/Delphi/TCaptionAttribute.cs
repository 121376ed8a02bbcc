namespace Elrevia.Delphi
{
	/// <summary>
	/// Marks a string shown to the user as a control's caption or text.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class TCaptionAttribute : System.Attribute
	{
	}
}
