namespace Elrevia.Delphi
{
	/// <summary>
	/// Marks a type declared as a subrange; the bounds come with the TInt32Subrange or TUInt32Subrange beside it.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class TSubrangeAttribute : System.Attribute
	{
	}
}
