using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Raised for image data that cannot be read and for operations a graphic does not allow.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Graphics")]
	public class EInvalidGraphic : Exception
	{
		public EInvalidGraphic(string Message) : base(Message)
		{
		}
	}
}
