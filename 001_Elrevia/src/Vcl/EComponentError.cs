using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Raised when a component cannot be named, registered or set up as asked.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class EComponentError : Exception
	{
		public EComponentError(string Msg) : base(Msg)
		{
		}

		public static Exception CreateRes(ih Self, string Msg)
		{
			return (Exception)Self.anz(Msg);
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class ih : ComponentClassRef
		{
			public static ih aph = new ih();

			public ih()
			{
				FInstanceTypeHandle = typeof(EComponentError).TypeHandle;
			}

			public virtual object anz(string Msg)
			{
				return new EComponentError(Msg);
			}
		}
	}
}
