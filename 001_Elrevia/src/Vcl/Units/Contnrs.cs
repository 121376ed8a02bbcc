/*
 * Makes sure the static constructors of System, SysUtils, Classes, Math, RTLConsts and Variants
 * have run before this unit's empty init hook is called. The nested accessor class only declares
 * one field of type TOrderedList and one of type TStack.
 */
using System;
using Elrevia.Delphi.Units;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl.Units
{
	public sealed class Contnrs
	{
		static Contnrs()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Contnrs).TypeHandle);
			// RunClassConstructor runs a type's static constructor at most once, so these calls
			// only set the order in which the units initialize.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.Units.System).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Math).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(RTLConsts).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
			Contnrs.__InitContainer__();
		}

		public static void __InitContainer__()
		{
		}
		private class __ClassFieldsAccessor
		{
			TOrderedList TOrderedList;
			TStack TStack;
		};
	}
}
