namespace Elrevia.Delphi
{
	/// <summary>
	/// The bounds of a subrange whose values fit in a signed 32-bit int, and the type the values
	/// are taken from.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class TInt32SubrangeAttribute : System.Attribute
	{
		public readonly int MinValue;
		public readonly int MaxValue;
		public readonly System.Type BaseType;
		public TInt32SubrangeAttribute(int MinValue, int MaxValue, System.Type BaseType)
		{
			this.MinValue = MinValue;
			this.MaxValue = MaxValue;
			this.BaseType = BaseType;
		}
	}
}
