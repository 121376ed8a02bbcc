namespace Elrevia.Delphi
{
	/// <summary>
	/// The name a member had in the source where C# cannot keep it, such as a named constructor.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class TIdentifierAttribute : System.Attribute
	{
		public readonly string Identifier;
		public TIdentifierAttribute(string Identifier)
		{
			this.Identifier = Identifier;
		}
	}
}
