/*
 * Declares two ole32.dll imports that start and end OLE for the calling thread. Both skip the
 * runtime's per-call security stack walk. OleInitialize's result is tagged as an HRESULT, and its
 * one pointer argument is passed through as given.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Win32;
namespace Elrevia.Vcl.Units
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", Justification = "Delphi code conversion")]
	internal sealed class ActiveX
	{
		[DllImportAttribute("ole32.dll", CharSet=CharSet.Unicode, EntryPoint="OleInitialize"), System.Security.SuppressUnmanagedCodeSecurity]
		[return: HRESULT]
		internal static extern int OleInitialize(IntPtr pwReserved);

		/// <summary>
		/// The uninitialize call takes no arguments and returns nothing, so the caller gets no sign
		/// of whether it did anything.
		/// </summary>
		[DllImportAttribute("ole32.dll", CharSet=CharSet.Unicode, EntryPoint="OleUninitialize"), System.Security.SuppressUnmanagedCodeSecurity]
		internal static extern void OleUninitialize();

		private static class TypeReferences
		{
			private static Guid TIID;
			private static Guid TCLSID;
			private static Guid FMTID;
			private static Guid TFmtID;
			private static IntPtr PSafeArray;
			private static IEnumString IEnumString;
			private static tagSTATSTG tagSTATSTG;
			private static tagSTATSTG TStatStg;
			private static tagSTATSTG STATSTG;
			private static IStream IStream;
		}
	}
}
