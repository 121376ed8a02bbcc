namespace Elrevia.Delphi
{
	/// <summary>
	/// Marks a value that holds an interface reference, whatever type it is declared as.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class IInterfaceAttribute : System.Attribute
	{
	}
}
