/*
 * Runs an empty Initialize from the static constructor and, in a nested class, declares three
 * private static fields typed tagCOMPOSITIONFORM.
 */
namespace Elrevia.Vcl.Units
{
	using Elrevia.Delphi;
	using Elrevia.Delphi.Units;

	using _SYSTEM = Elrevia.Delphi.Units.System;

	sealed class Imm
	{
		internal static void Initialize()
		{
		}


		static Imm()
		{
			Initialize();
		}

		private static class UnitTypes
		{
			private static	 tagCOMPOSITIONFORM tagCOMPOSITIONFORM;

			private static	 tagCOMPOSITIONFORM TCompositionForm;

			private static	 tagCOMPOSITIONFORM COMPOSITIONFORM;

		}
	}
}
