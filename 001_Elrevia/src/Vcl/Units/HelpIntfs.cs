/*
 * Keeps one process-wide help manager in a lazily created static field and hands it out as a help
 * system. GetHelpSystem calls EnsureHelpManager, which creates a TInternalHelpManager only while
 * the field is null, then casts that object to IHelpSystem. The static constructor initializes the
 * dependent units before the empty init hook runs.
 */
using Elrevia.Delphi.Units;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl.Units
{
	public sealed class HelpIntfs
	{
		/// <summary>
		/// Once created, this object is reused, so every help request goes through the same
		/// manager.
		/// </summary>
		internal static IHelpManager HelpManager;
		static HelpIntfs()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(HelpIntfs).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.Units.System).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Contnrs).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.Units.Windows).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(RTLConsts).TypeHandle);
			HelpIntfs.__InitContainer__();
		}

		internal static void EnsureHelpManager()
		{
			if ((HelpManager == null))
				HelpManager = new TInternalHelpManager();
		}
		
		public static bool GetHelpSystem(out IHelpSystem System)
		{
			bool Result = false;
			HelpIntfs.EnsureHelpManager();
			// EnsureHelpManager has just filled the field, so Result is true unless it was reset
			// to null in between. A manager that does not implement IHelpSystem makes this cast
			// throw instead of returning false.
			System = (IHelpSystem)HelpManager;
			Result = (System != null);
			return Result;
		}
		
		public static void __InitContainer__()
		{
		}
		private class __ClassFieldsAccessor
		{
			IHelpSelector IHelpSelector;
			IHelpSelector2 IHelpSelector2;
			IHelpSystem IHelpSystem;
			IHelpSystem2 IHelpSystem2;
			IHelpSystem3 IHelpSystem3;
			ICustomHelpViewer ICustomHelpViewer;
			IExtendedHelpViewer IExtendedHelpViewer;
			IExtendedHelpViewer2 IExtendedHelpViewer2;
			IFilteredHelpViewer IFilteredHelpViewer;
			ISpecialWinHelpViewer ISpecialWinHelpViewer;
			IHelpSystemFlags IHelpSystemFlags;
			IHelpManager IHelpManager;
			EHelpSystemException EHelpSystemException;
		};
	}
}
