namespace Elrevia.Delphi
{
	/// <summary>
	/// Marks a value that records where the focus was, to be given back later.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class TFocusStateAttribute : System.Attribute
	{
	}
}
