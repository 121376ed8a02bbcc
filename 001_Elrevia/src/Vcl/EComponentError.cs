/*
 * An exception type whose class-reference object builds instances through a virtual
 * CreateInstance, so CreateRes raises whatever exception type the given reference makes.
 */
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

		/// <summary>
		/// Msg becomes the message unchanged; a ComponentErrorClass subclass can override
		/// CreateInstance to return its own exception.
		/// </summary>
		public static Exception CreateRes(ComponentErrorClass Self, string Msg)
		{
			return (Exception)Self.CreateInstance(Msg);
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class ComponentErrorClass : ComponentClassRef
		{
			public static ComponentErrorClass Instance = new ComponentErrorClass();

			public ComponentErrorClass()
			{
				FInstanceTypeHandle = typeof(EComponentError).TypeHandle;
			}

			public virtual object CreateInstance(string Msg)
			{
				return new EComponentError(Msg);
			}
		}
	}
}
