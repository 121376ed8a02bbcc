/*
 * Fills the static tables the dialog code reads: captions and icon ids for each message-dialog
 * type, and captions, names, modal results and widths for each button. Tables in the same group
 * are parallel, so one index selects the matching entry in each. The static constructor fills
 * them, runs the class constructors of the units it depends on, and then calls the empty
 * DialogsInitialization.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl;
using Elrevia.Vcl.Units;
namespace Elrevia.Vcl.Units
{
	sealed public  class Dialogs
	{
		private sealed class UnitTypes
		{
			private TTaskDialogIcon TTaskDialogIcon;
		}
		
		/// <summary>
		/// ForceCurrentDirectory starts false and UseLatestCommonDialogs starts true; both are
		/// public so callers can change them.
		/// </summary>
		public static bool ForceCurrentDirectory;
		public static bool UseLatestCommonDialogs;
		/// <summary>
		/// Thirteen option flags, each a distinct value.
		/// </summary>
		internal static readonly uint[] FindOptions = new uint[] {1, 8, 32768, 65536, 16384, 4, 2048, 1024, 4096, 16, 32, 2, 128};
		internal static readonly int[] ProgressBarStates = new int[] {1, 2, 3};
		/// <summary>
		/// Five entries, one for each message-dialog type, in the same order as Captions and
		/// IconIDs.
		/// </summary>
		internal static readonly int[] CTaskDlgIcons = new int[] {0, 65535, 65534, 65533, 65532};
		/// <summary>
		/// Captions and IconIDs are indexed by dialog type: warning, error, information,
		/// confirmation, then a last entry with an empty caption and icon id -1.
		/// </summary>
		internal static string[] Captions;
		internal static int[] IconIDs;
		/// <summary>
		/// ButtonCaptions, ButtonNames, ModalResults and ButtonWidths are parallel: index 0 is Yes,
		/// index 10 is Help, index 11 is Close, and so on.
		/// </summary>
		internal static string[] ButtonCaptions;
		internal static string[] ButtonNames;
		internal static int[] ModalResults;
		internal static int[] ButtonWidths;
		/// <summary>
		/// Maps the five dialog types to task-dialog icons; the confirmation entry at index 3
		/// reuses Information and the last entry has no icon.
		/// </summary>
		internal static readonly TTaskDialogIcon[] TaskDialogIcons = new TTaskDialogIcon[] {TTaskDialogIcon.Warning, TTaskDialogIcon.Error, TTaskDialogIcon.Information, TTaskDialogIcon.Information, TTaskDialogIcon.None};
		/// <summary>
		/// Matches ModalResults entry for entry except Help at index 10, which is -1 here and 0
		/// there.
		/// </summary>
		internal static readonly int[] TaskDialogButtonResults = new int[] {6, 7, 1, 2, 3, 4, 5, 8, 9, 10, -1, 11};
		static Dialogs()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Dialogs).TypeHandle));
			ForceCurrentDirectory = false;
			UseLatestCommonDialogs = true;
			// Captions are loaded from the Consts resource strings once, when this class is first
			// used.
			Captions = new string[] {Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgWarning"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgError"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgInformation"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgConfirm"), ""};
			IconIDs = new int[] {32515, 32513, 32516, 32514, -1};
			ButtonCaptions = new string[] {Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgYes"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgNo"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgOK"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgCancel"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgAbort"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgRetry"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgIgnore"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgAll"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgNoToAll"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgYesToAll"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgHelp"), Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SMsgDlgClose")};
			ButtonNames = new string[] {"Yes", "No", "OK", "Cancel", "Abort", "Retry", "Ignore", "All", "NoToAll", "YesToAll", "Help", "Close"};
			ModalResults = new int[] {6, 7, 1, 2, 3, 4, 5, 8, 9, 10, 0, 11};
			// Sized from ButtonNames so its length stays in step with the button tables; every
			// width starts at 0.
			ButtonWidths = new int[ButtonNames.Length];
			// Runs the class constructors of the units used here, so their static state exists
			// before DialogsInitialization.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Elrevia.Delphi.Units.System).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(WinUtils).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Windows).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Messages).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(SysUtils).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(CommDlg).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Printers).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Classes).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Graphics).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Controls).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Forms).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(StdCtrls).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(ShlObj).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(CommCtrl).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(ComCtrls).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Variants).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Types).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(ExtCtrls).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Consts).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Elrevia.Vcl.Units.Dlgs).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Math).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(Themes).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(ActiveX).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(StrUtils).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(MultiMon).TypeHandle));
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(HelpIntfs).TypeHandle));

			 DialogsInitialization();
		}
		
		/// <summary>
		/// Called last by the static constructor; its body is empty, so all setup happens in the
		/// constructor.
		/// </summary>
		public static void DialogsInitialization()
		{
		}
	}
}
