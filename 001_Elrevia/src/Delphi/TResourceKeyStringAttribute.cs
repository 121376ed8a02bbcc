namespace Elrevia.Delphi
{
	/// <summary>
	/// Marks a constant whose value is the key of a resource string (Unit:Name), not the text; System.LoadResourceString turns it into the text.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class TResourceKeyStringAttribute : System.Attribute
	{
	}
}
