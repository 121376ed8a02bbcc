using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Raised when a component stream names a class that no loaded assembly has.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class EClassNotFound : EFilerError
	{
		public EClassNotFound(string Msg) : base(Msg)
		{
		}
	}
}
