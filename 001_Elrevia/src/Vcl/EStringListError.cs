using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Raised when a string list is used wrongly, such as an insert into a sorted list.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class EStringListError : EListError
	{
		public EStringListError(string Msg) : base(Msg)
		{
		}
	}
}
