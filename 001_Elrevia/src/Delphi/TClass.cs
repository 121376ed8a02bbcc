using System;
namespace Elrevia.Delphi
{
	/// <summary>
	/// A class reference: one object per class, standing for the class itself. Each class that
	/// needs one nests a metaclass that derives from this (or from ComponentClassRef or
	/// TClassType, the other names of the same thing), sets FInstanceTypeHandle to its class and,
	/// where the parent is known, FClassParent to the parent's class reference. The other names
	/// derive one from the next, so any reference stands where any of the names is asked for.
	/// </summary>
	[TUnitName("Elrevia.Delphi.System")]
	public class TClass
	{
		protected internal RuntimeTypeHandle FInstanceTypeHandle;
		protected internal TClass FClassParent;

		public Type InstanceType()
		{
			return Type.GetTypeFromHandle(FInstanceTypeHandle);
		}
	}
}
