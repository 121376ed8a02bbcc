namespace Elrevia.Delphi
{
	/// <summary>
	/// Names the unit a type was declared in, so a type can be traced back to its unit whatever
	/// namespace it ends up in.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class TUnitNameAttribute : System.Attribute
	{
		public readonly string UnitName;
		public TUnitNameAttribute(string UnitName)
		{
			this.UnitName = UnitName;
		}
	}
}
