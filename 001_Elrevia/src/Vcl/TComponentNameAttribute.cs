using System;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Marks a string as a component name, which must be a valid identifier or empty.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class TComponentNameAttribute : Attribute
	{
	}
}
