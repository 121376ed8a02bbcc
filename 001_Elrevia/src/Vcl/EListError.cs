using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Raised when a list is given an index outside it, or an item it refuses.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class EListError : Exception
	{
		public EListError(string Msg) : base(Msg)
		{
		}

		public static Exception CreateResFmt(ListErrorClass Self, string Msg, object[] Args)
		{
			return (Exception)Self.CreateInstance(Elrevia.Vcl.Units.SysUtils.Format(Msg, Args));
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class ListErrorClass : ComponentClassRef
		{
			public static ListErrorClass Instance = new ListErrorClass();

			public ListErrorClass()
			{
				FInstanceTypeHandle = typeof(EListError).TypeHandle;
			}

			public virtual object CreateInstance(string Msg)
			{
				return new EListError(Msg);
			}
		}
	}
}
