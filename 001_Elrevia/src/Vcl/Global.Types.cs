/*
 * Declares the window-state enum that form alignment tests, and the monitor fallback enum whose
 * ordinal TScreen uses to pick a flag when it resolves a point, rectangle or window to a monitor.
 */
using StringBuilder = System.Text.StringBuilder;
using MethodInfo = System.Reflection.MethodInfo;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Assert = System.Diagnostics.Debug;
using TObject = System.Object;
using Exception = System.Exception;
using Int8 = System.SByte;
using Int16 = System.Int16;
using Int32 = System.Int32;
using Int64 = System.Int64;
using UInt8 = System.Byte;
using UInt16 = System.UInt16;
using UInt32 = System.UInt32;
using UInt64 = System.UInt64;
using UIntPtr = System.UIntPtr;
using Single = System.Single;
using Double = System.Double;
using String = System.String;
namespace Elrevia.Vcl
{
	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.Forms")]
	public enum TWindowState : int {
		wsNormal = 0,
		wsMinimized = 1,
		wsMaximized = 2,
	}
	
	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.Forms")]
	[Elrevia.Delphi.TEnumValuesAttribute(1)]
	public enum TMonitorDefaultTo : byte {
		mdNull,                             // mdNull
		mdPrimary,                          // mdPrimary
		mdNearest,                          // mdNearest
	}
}
