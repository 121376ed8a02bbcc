namespace Elrevia.Delphi
{
	/// <summary>
	/// The bounds of a subrange whose values fit in an unsigned 32-bit int, and the type the values
	/// are taken from.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class TUInt32SubrangeAttribute : System.Attribute
	{
		public readonly uint MinValue;
		public readonly uint MaxValue;
		public readonly System.Type BaseType;
		public TUInt32SubrangeAttribute(uint MinValue, uint MaxValue, System.Type BaseType)
		{
			this.MinValue = MinValue;
			this.MaxValue = MaxValue;
			this.BaseType = BaseType;
		}
	}
}
