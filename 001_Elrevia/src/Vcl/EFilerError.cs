using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Raised when a component stream cannot be read or written.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class EFilerError : Exception
	{
		public EFilerError(string Msg) : base(Msg)
		{
		}
	}
}
