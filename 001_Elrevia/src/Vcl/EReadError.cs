using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Raised when a component stream holds what cannot be read, such as an unknown property.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class EReadError : EFilerError
	{
		public EReadError(string Msg) : base(Msg)
		{
		}
	}
}
