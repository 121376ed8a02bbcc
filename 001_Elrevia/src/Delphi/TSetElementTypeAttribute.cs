namespace Elrevia.Delphi
{
	/// <summary>
	/// Names the enumeration whose ordinals are the bits of a set type.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class TSetElementTypeAttribute : System.Attribute
	{
		public readonly System.Type ElementType;
		public TSetElementTypeAttribute(System.Type ElementType)
		{
			this.ElementType = ElementType;
		}
	}
}
