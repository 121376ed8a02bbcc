/*
 * Holds an empty initializer hook and a two-entry flag table indexed by boolean ordinal.
 */
using System;
using qword = System.UInt64;
using Elrevia.Delphi.Units;
using Elrevia.Delphi;

namespace Elrevia.Vcl.Units
{
	public sealed class StdActns
	{
		static StdActns()
		{
			Initialize();
		}
		public static void Initialize()
		{
		}
		internal static readonly ushort[] BooleanFlags = new ushort[] { 1, 0 };
	}
}
