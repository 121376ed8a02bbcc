using System;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A value of any kind, kept as it was given, as Tag holds it. As an attribute it marks an
	/// object parameter, result or property as holding such a value.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class Variant : Attribute
	{
		internal object FValue;

		public static implicit operator Variant(string Value)
		{
			Variant Result = new Variant();
			Result.FValue = Value;
			return Result;
		}

		/// <summary>
		/// An empty Variant, or none at all, reads as the empty string.
		/// </summary>
		public static implicit operator string(Variant Value)
		{
			return Value == null || Value.FValue == null ? "" : Convert.ToString(Value.FValue);
		}
	}
}
