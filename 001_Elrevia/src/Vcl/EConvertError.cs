using System;
namespace Elrevia.Vcl
{
	/// <summary>
	/// Raised when a value cannot be turned into the type asked for.
	/// </summary>
	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.SysUtils")]
	public class EConvertError : Exception
	{
		public EConvertError(string Message) : base(Message)
		{
		}
	}
}
