namespace Elrevia.Delphi
{
	[System.Flags]
	public enum MethodAttributes : uint
	{
		Class = 4
	}
	[System.Flags]
	public enum TMethodAttributes : uint
	{
		Static = 4,
		Virtual = 8
	}
	public enum TMethodImplementationFlags : uint
	{
		ecCdecl = 1
	}
	public enum MethodKind : uint
	{
		mkClassFunction = 4
	}

	/// <summary>
	/// Keeps what the source said about a method that C# cannot say: that it is a class method
	/// (the static methods taking the metaclass as Self), virtual, or of a calling convention.
	/// Every spelling is kept as the same flag word.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Constructor)]
	public class TMethodAttribute : System.Attribute
	{
		public readonly uint Flags;
		public TMethodAttribute(uint Flags)
		{
			this.Flags = Flags;
		}
		public TMethodAttribute(MethodAttributes Flags) : this((uint)Flags) { }
		public TMethodAttribute(TMethodAttributes Flags) : this((uint)Flags) { }
		public TMethodAttribute(TMethodImplementationFlags Flags) : this((uint)Flags) { }
		public TMethodAttribute(MethodKind Kind) : this((uint)Kind) { }
	}
}
