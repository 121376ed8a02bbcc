namespace Elrevia.Delphi
{
	/// <summary>
	/// Keeps a number the source gave an enumeration, such as the count of ordinals it uses in a
	/// set, beside the enum itself.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Enum)]
	public class TEnumValuesAttribute : System.Attribute
	{
		public readonly int Value;
		public TEnumValuesAttribute(int Value)
		{
			this.Value = Value;
		}
	}
}
