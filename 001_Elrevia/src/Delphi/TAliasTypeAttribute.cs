namespace Elrevia.Delphi
{
	/// <summary>
	/// Marks a value whose declared type stands for an alias, such as a class reference typed as
	/// the shared root; AliasType is the type the source named.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class TAliasTypeAttribute : System.Attribute
	{
		public readonly System.Type AliasType;
		public TAliasTypeAttribute(System.Type AliasType)
		{
			this.AliasType = AliasType;
		}
	}
}
