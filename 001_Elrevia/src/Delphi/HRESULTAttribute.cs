namespace Elrevia.Delphi
{
	/// <summary>
	/// Marks an int that carries a COM status code: zero or positive for success, negative for failure.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class HRESULTAttribute : System.Attribute
	{
	}
}
