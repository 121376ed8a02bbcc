/*
 * Imports Shell_NotifyIcon from shell32, which adds, changes or removes a taskbar notification
 * icon according to the message code and the _NOTIFYICONDATA passed by reference. TypeReferences
 * names that struct under three field names.
 */
using System.Runtime.InteropServices;
using System.Security;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl.Units
{
	internal sealed class ShellAPI
	{
		[DllImport("shell32.dll",  CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "Shell_NotifyIcon"), SuppressUnmanagedCodeSecurity()]
		internal static extern LongBool Shell_NotifyIcon(uint dwMessage, [In()]ref _NOTIFYICONDATA lpData);

		private sealed class TypeReferences
		{
			private _NOTIFYICONDATA _NOTIFYICONDATA;
			private _NOTIFYICONDATA TNotifyIconData;
			private _NOTIFYICONDATA NOTIFYICONDATA;
		}
	}
}
