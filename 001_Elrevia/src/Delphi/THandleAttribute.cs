namespace Elrevia.Delphi
{
	/// <summary>
	/// Marks a pointer-sized value that holds a Win32 handle rather than an address or a number.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class THandleAttribute : System.Attribute
	{
	}
}
