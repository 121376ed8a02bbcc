/*
 * Tracks screen-wide state for the application: registered forms and data modules, a cache of
 * monitor objects, a linked list of cursor handles keyed by index, the system fonts, installed
 * font names and IME layouts. The constructor builds cursors, lists, monitors and fonts in a fixed
 * order and hooks the global data-module callbacks; Dispose frees them and unhooks the callbacks.
 * Font and IME lists are built lazily on first access, while desktop, work-area and size values
 * are read from the system on every call. Form alignment shrinks a rectangle in top, bottom, left,
 * right, client order, placing each aligned top-level form against the matching edge. Monitor
 * lookups search the cache and re-enumerate displays once on a miss.
 */
using MarshalByRefObject = System.MarshalByRefObject;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Units;
using Elrevia.Win32;
using Array = System.Array;
using Assert = System.Diagnostics.Debug;
using Type = System.Type;
using TypeInfo = System.Type;
using MethodInfo = System.Reflection.MethodInfo;
using StringBuilder = System.Text.StringBuilder;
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
	[System.ComponentModel.Design.Serialization.RootDesignerSerializer("", "", false)]
	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.Forms")]
	public partial class TScreen : Component, IDisposable, IComponentCore, IPersistentObject {
		/// <summary>
		/// Installed font family names, built by GetFonts on first use and dropped by ResetFonts.
		/// </summary>
		internal TStrings FFonts;
		/// <summary>
		/// IME layout names, each stored with its layout handle as the object; built once by
		/// GetImes.
		/// </summary>
		internal TStrings FImes;
		/// <summary>
		/// Name of the IME whose layout equals FDefaultKbLayout, or "EDIT" if none matched; it is
		/// only filled in after GetImes has run.
		/// </summary>
		internal String FDefaultIme;
		/// <summary>
		/// Keyboard layout of the constructing thread, captured once in the constructor.
		/// </summary>
		internal IntPtr FDefaultKbLayout;
		/// <summary>
		/// Read once from the screen device context in the constructor and never refreshed.
		/// </summary>
		internal int FPixelsPerInch;
		internal TCursor FCursor;
		/// <summary>
		/// Incremented by every SetCursor call, including calls that leave the cursor unchanged,
		/// except the early-return path for value 0 over a window of this thread.
		/// </summary>
		internal int FCursorCount;
		/// <summary>
		/// Every registered form goes into FCustomForms; only TForm instances are also added to
		/// FForms, so FForms is a subset of FCustomForms.
		/// </summary>
		internal TList FForms;
		internal TList FCustomForms;
		internal TList FDataModules;
		/// <summary>
		/// Cached TMonitor objects owned by this screen: ClearMonitors and Dispose free each entry
		/// before the list is cleared or freed.
		/// </summary>
		internal TList FMonitors;
		internal TWinControl FActiveControl;
		internal TCustomForm FActiveCustomForm;
		internal TForm FActiveForm;
		/// <summary>
		/// Last values reported by UpdateLastActive, compared with the current ones to decide
		/// whether to fire the change events.
		/// </summary>
		internal TWinControl FLastActiveControl;
		internal TCustomForm FLastActiveCustomForm;
		internal TCustomForm FFocusedForm;
		internal TList FSaveFocusedList;
		internal TFont FHintFont;
		internal TFont FIconFont;
		internal TFont FMenuFont;
		internal TFont FMessageFont;
		/// <summary>
		/// Nesting depth of DisableAlign calls; unsigned 16-bit, so each EnableAlign must follow a
		/// matching DisableAlign.
		/// </summary>
		internal UInt16 FAlignLevel;
		internal TControlState FControlState;
		internal TNotifyEvent FOnActiveControlChange;
		internal TNotifyEvent FOnActiveFormChange;
		/// <summary>
		/// Holds the head of a singly linked list of index/handle pairs, plus the default cursor
		/// handle returned when an index has no entry.
		/// </summary>
		internal TCursorInfo FCursorList;
		/// <summary>
		/// Set at the end of Dispose so a second Dispose call does nothing.
		/// </summary>
		protected internal bool Disposed_;
		/// <summary>
		/// Lays out aligned top-level forms inside Rect, which shrinks as each edge is filled.
		/// AlignWork first checks that some form needs aligning; if none does, Rect is left
		/// untouched. One list is reused by every DoAlign pass and freed in finally even if a pass
		/// throws. Top and bottom run before left and right, so edge forms span the full width and
		/// side forms get only the height left between them; client forms take what remains.
		/// </summary>
		internal void AlignForms(
			[System.Runtime.InteropServices.In] TCustomForm AForm, 
			ref Elrevia.Vcl.TRect Rect)
		{
		FormAlignState AlignState = new FormAlignState();
		AlignState.AForm = AForm;
		if (AlignWork( this))
		{
		AlignState.AlignList = new TList();
		try
			{
		DoAlign(ref Rect, this, ref AlignState, TAlign.alTop);
		DoAlign(ref Rect, this, ref AlignState, TAlign.alBottom);
		DoAlign(ref Rect, this, ref AlignState, TAlign.alLeft);
		DoAlign(ref Rect, this, ref AlignState, TAlign.alRight);
		DoAlign(ref Rect, this, ref AlignState, TAlign.alClient);
	}
	finally
		{
		AlignState.AlignList.Free();
	}
	}
	}
		/// <summary>
		/// Installed as the global Classes.AddDataModule hook by the constructor; RemoveDataModule
		/// is the matching removal hook.
		/// </summary>
		internal void AddDataModule(
			[System.Runtime.InteropServices.In] TDataModule DataModule)
		{
		FDataModules.Add( DataModule);
	}
		/// <summary>
		/// Only the TForm path adds to FForms and calls Application.UpdateVisible; other custom
		/// forms are tracked in FCustomForms alone.
		/// </summary>
		internal void AddForm(
			[System.Runtime.InteropServices.In] TCustomForm AForm)
		{
		FCustomForms.Add( AForm);
		if ((AForm) is TForm)
		{
		FForms.Add( AForm);
		Elrevia.Vcl.Units.Forms.Application.UpdateVisible();
	}
	}
		/// <summary>
		/// Frees each cached monitor object of this instance, then empties the monitor list of the
		/// global Forms.Screen instance; the two lists are the same when this instance is that
		/// global screen.
		/// </summary>
		internal void ClearMonitors()
		{
	{
		int LIndex;
		for (LIndex = 0; LIndex < FMonitors.Count; LIndex++)
			(this.FMonitors[LIndex] as TMonitor).Free();
	}
	Elrevia.Vcl.Units.Forms.Screen.FMonitors.Clear();
	}
		internal void CreateCursors()
		{
		int I;
		IntPtr module;
	FCursorList = new TCursorInfo();
	FCursorList.FDefaultCursor = (Elrevia.Vcl.Units.Windows.LoadCursor( IntPtr.Zero, 32512));
	I = -22;
	{
	do
	{
	// Indices -17 to -12 and -21 load from this module's resources via HInstance, the rest with a
	// zero module; DestroyCursors repeats this index test to decide which handles to destroy.
	if ((((I >= -17) && (I <= -12)) || (I == -21)))
	module = ((Elrevia.Vcl.Units.WinUtils.HInstance()));
	else
	module = IntPtr.Zero;
	this.InsertCursor(I, Elrevia.Vcl.Units.Windows.LoadCursor( module, CursorResourceMap.CursorMap[I + 22]));
	I++;
	} while ((I != -1));
	}
	}
		/// <summary>
		/// Removes the first entry with the given index and destroys its handle. Last trails Ptr so
		/// the entry can be unlinked: a null Last means the match is the head, so FList moves to
		/// its successor. An absent index or a null list changes nothing, and the default cursor is
		/// never touched here.
		/// </summary>
		internal void DeleteCursor(
			[System.Runtime.InteropServices.In] int Index)
		{
		TCursorRec Ptr, Last;
		Ptr = null;
		Last = null;
		if (((FCursorList != null)))
		{
		Ptr = FCursorList.FList;
		while ((((Ptr != null) && (Ptr.Index != Index)))) {
		Last = Ptr;
		Ptr = Ptr.Next;
	}
		if (Ptr != null)
		{
		Elrevia.Vcl.Units.Windows.DestroyCursor( Ptr.Handle);
		if (Last == null)
		FCursorList.FList = Ptr.Next;
		else
		Last.Next = Ptr.Next;
	}
	}
	}
		/// <summary>
		/// Destroys cursor handles this instance owns and drops the list. Entries with indices -17
		/// to -12, -21 or above 0 are destroyed; other indices are unlinked without DestroyCursor,
		/// matching the zero-module loads in CreateCursors. The default cursor is destroyed only
		/// when it differs from a fresh zero-module load, which is the case after SetCursors(0,
		/// handle) installed another one.
		/// </summary>
		internal void DestroyCursors()
		{
		TCursorRec Ptr;
		IntPtr LDefaultCursor;
		if (((FCursorList != null)))
		{
		Ptr = FCursorList.FList;
		if (Ptr != null)
		do
		{
		if ((((Ptr.Index >= -17) && (Ptr.Index <= -12)) || (Ptr.Index == -21) || (Ptr.Index > 0)))
		Elrevia.Vcl.Units.Windows.DestroyCursor( Ptr.Handle);
		Ptr = Ptr.Next;
	} while ((Ptr != null));
		FCursorList.FList = null;
		LDefaultCursor = (Elrevia.Vcl.Units.Windows.LoadCursor( IntPtr.Zero, 32512));
		if ((LDefaultCursor != FCursorList.FDefaultCursor))
		{
		Elrevia.Vcl.Units.Windows.DestroyCursor( FCursorList.FDefaultCursor);
		FCursorList.FDefaultCursor = LDefaultCursor;
	}
		// After this GetCursors returns zero and DeleteCursor does nothing until InsertCursor or
		// SetCursors create a new list.
		FCursorList = null;
	}
	}
		/// <summary>
		/// Maps a system monitor handle to a cached TMonitor. On a miss the cache is rebuilt once
		/// by GetMonitors and searched again, so monitors added since the last enumeration can be
		/// found; if the handle is still absent the result is null.
		/// </summary>
		internal TMonitor FindMonitor(
			[System.Runtime.InteropServices.In, THandle] IntPtr Handle)
		{
		TMonitor Result;
		HandleHolder G = new HandleHolder();
		G.Handle = Handle;
		Result = FindMonitorByHandle( ref G, this);
		if (Result == null)
		{
		GetMonitors();
		Result = FindMonitorByHandle( ref G, this);
	}
		return Result;
	}
		/// <summary>
		/// OnChange handler shared by all four system fonts. It always notifies forms; when the
		/// sender is the hint font and Application exists with ShowHint on, ShowHint is switched
		/// off and back on. GetMetricSettings turns ShowHint off while it replaces font handles, so
		/// that cycle is skipped during a bulk update.
		/// </summary>
		internal void IconFontChanged(
			[System.Runtime.InteropServices.In] TObject Sender)
		{
		Elrevia.Vcl.Units.Forms.Application.NotifyForms( 45109);
		if ((object.Equals( Sender, FHintFont)) && (Elrevia.Vcl.Units.Forms.Application != null) && (Elrevia.Vcl.Units.Forms.Application.ShowHint))
		{
		Elrevia.Vcl.Units.Forms.Application.ShowHint = false;
		Elrevia.Vcl.Units.Forms.Application.ShowHint = true;
	}
	}
		internal int GetCustomFormCount()
		{
		return this.FCustomForms.Count;
	}
		internal TCustomForm GetCustomForms(
			[System.Runtime.InteropServices.In] int Index)
		{
		return FCustomForms[Index] as TCustomForm;
	}
		/// <summary>
		/// Returns zero when no list exists or Index is -1, the first matching entry's handle
		/// otherwise, and the default cursor when nothing matches. Example: after CreateCursors
		/// alone, GetCursors(5) finds no entry and returns FCursorList.FDefaultCursor.
		/// </summary>
		[return: THandle]
		internal IntPtr GetCursors(
			[System.Runtime.InteropServices.In] int Index)
		{
		IntPtr Result;
		TCursorRec Ptr;
		Result = IntPtr.Zero;
		if ((FCursorList != null) && ((Index != -1)))
		{
		Ptr = FCursorList.FList;
		while ((((Ptr != null) && (Ptr.Index != Index)))) {
		Ptr = Ptr.Next;
	}
		if (Ptr == null)
		Result = FCursorList.FDefaultCursor;
		else
		Result = Ptr.Handle;
	}
		return Result;
	}
		internal TDataModule GetDataModule(
			[System.Runtime.InteropServices.In] int Index)
		{
		return FDataModules[Index] as TDataModule;
	}
		internal int GetDataModuleCount()
		{
		return this.FDataModules.Count;
	}
		/// <summary>
		/// Calls GetImes first because FDefaultIme is only assigned while the IME list is built.
		/// </summary>
		internal String GetDefaultIME()
		{
		String Result;
		GetImes();
		Result = FDefaultIme;
		return Result;
	}
		/// <summary>
		/// The desktop origin and size getters each read one system metric on every call, with
		/// nothing cached here.
		/// </summary>
		internal int GetDesktopTop()
		{
		return Elrevia.Vcl.Units.MultiMon.GetSystemMetrics( 77);
	}
		internal int GetDesktopLeft()
		{
		return Elrevia.Vcl.Units.MultiMon.GetSystemMetrics( 76);
	}
		internal int GetDesktopHeight()
		{
		return Elrevia.Vcl.Units.MultiMon.GetSystemMetrics( 79);
	}
		internal int GetDesktopWidth()
		{
		return Elrevia.Vcl.Units.MultiMon.GetSystemMetrics( 78);
	}
		internal Elrevia.Vcl.TRect GetDesktopRect()
		{
		Elrevia.Vcl.TRect Result;
		Result = (Elrevia.Vcl.Units.Types.Bounds( this.DesktopLeft, this.DesktopTop, this.DesktopWidth, this.DesktopHeight));
		return Result;
	}
		/// <summary>
		/// Queried from the system on each call into a freshly zeroed rect.
		/// </summary>
		internal Elrevia.Vcl.TRect GetWorkAreaRect()
		{
		Elrevia.Vcl.TRect Result;
{
		Result = new Elrevia.Vcl.TRect();
		Elrevia.Vcl.Units.Windows.SystemParametersInfo( 48u, 0u, ref Result, 0u);
	}
		return Result;
	}
		/// <summary>
		/// Derived from the queried edges: Top 0 and Bottom 1040 give a height of 1040.
		/// </summary>
		internal int GetWorkAreaHeight()
		{
		int Result;
{
		Elrevia.Vcl.TRect Rect;
		Rect = this.WorkAreaRect;
		Result = Rect.Bottom - Rect.Top;
	}
		return Result;
	}
		internal int GetWorkAreaLeft()
		{
		return this.WorkAreaRect.Left;
	}
		internal int GetWorkAreaTop()
		{
		return this.WorkAreaRect.Top;
	}
		/// <summary>
		/// Right minus Left, so a work area from 0 to 1920 is 1920 wide.
		/// </summary>
		internal int GetWorkAreaWidth()
		{
		int Result;
{
		Elrevia.Vcl.TRect Rect;
		Rect = this.WorkAreaRect;
		Result = Rect.Right - Rect.Left;
	}
		return Result;
	}
		/// <summary>
		/// Builds the IME list once, on the first call. GetKeyboardLayoutList fills up to 64 layout
		/// handles and returns how many it wrote. For each layout Imm32IsIME accepts, the registry
		/// key named by the layout's 32-bit value as 8 hex digits is opened, and its "layout text"
		/// value becomes the list entry with the layout handle as its object.
		/// </summary>
		internal TStrings GetImes()
		{
		TStrings Result;
		int I;
		int LKBList;
		StringBuilder Buffer;
		int N;
		IntPtr Key;
		IntPtr[] KeybList = new IntPtr[64];
		if (FImes == null)
		{
		FImes = new TStringList();
		// Kept as the result when no IME layout matches FDefaultKbLayout.
		FDefaultIme = "EDIT";
		LKBList = (int)(Elrevia.Vcl.Units.Windows.GetKeyboardLayoutList( 64, KeybList));
		I = 0;
		while ((I < LKBList)) {
		if (Elrevia.Vcl.Units.Controls.Imm32IsIME( KeybList[I]))
		{
		// The key is closed in finally only on the path where opening succeeded; a failed open
		// skips the try block entirely.
		if (Elrevia.Vcl.Units.Windows.RegOpenKeyEx( THandleHelper.op_Implicit(unchecked((UInt32)(-2147483646))), Elrevia.Vcl.Units.SysUtils.Format( "System\\CurrentControlSet\\Control\\Keyboard Layouts\\%.8x", new Object[] {(Int32)(IntPtr)KeybList[I]}), 0u, 131097u, out Key) == 0)
		try
			{
			Buffer = new StringBuilder( 256);
			// N is passed by ref as the buffer size and is updated by the query.
			N = Buffer.Capacity;
			if (Elrevia.Vcl.Units.Windows.RegQueryValueEx( Key, "layout text", IntPtr.Zero, IntPtr.Zero, Buffer, ref N) == 0)
			{
			FImes.AddObject( Buffer.ToString(), KeybList[I]);
			// Layouts are compared by handle value with the one captured in the constructor.
			if (KeybList[I] == FDefaultKbLayout)
			FDefaultIme = Buffer.ToString();
		}
		}
		finally
			{
			Elrevia.Vcl.Units.Windows.RegCloseKey( Key);
		}
	}
		I += 1 ;
	}
		(FImes as TStringList).Duplicates = TDuplicates.dupIgnore;
		(FImes as TStringList).Sorted = true;
	}
		Result = FImes;
		return Result;
	}
		internal int GetHeight()
		{
		return Elrevia.Vcl.Units.MultiMon.GetSystemMetrics( 1);
	}
		internal TMonitor GetMonitor(
			[System.Runtime.InteropServices.In] int Index)
		{
		return FMonitors[Index] as TMonitor;
	}
		/// <summary>
		/// Falls back to a system metric while the cache is empty, and returns the cached count
		/// otherwise.
		/// </summary>
		internal int GetMonitorCount()
		{
		int Result;
		if (FMonitors.Count == 0)
		Result = (Elrevia.Vcl.Units.MultiMon.GetSystemMetrics( 80));
		else
		Result = FMonitors.Count;
		return Result;
	}
		/// <summary>
		/// Rebuilds the cache: ClearMonitors frees the old objects first, then display enumeration
		/// adds new ones to the global Forms.Screen monitor list through MonitorEnumerator's
		/// callback.
		/// </summary>
		internal void GetMonitors()
		{
		ClearMonitors();
		Elrevia.Vcl.Units.MultiMon.EnumDisplayMonitors( IntPtr.Zero, IntPtr.Zero, new MonitorEnumerator(Elrevia.Vcl.Units.Forms.Screen.FMonitors).FEnumProc, IntPtr.Zero);
	}
		/// <summary>
		/// Enumerates font families once into FFonts, with "Default" added ahead of them and
		/// FontEnumerator's callback appending each family. The list is sorted after enumeration,
		/// so "Default" moves to its alphabetical position. The screen DC is released in finally
		/// even if enumeration throws; ResetFonts frees the list so the next call enumerates again.
		/// </summary>
		internal TStrings GetFonts()
		{
		TStrings Result;
		IntPtr DC;
		tagLOGFONT LogFont;
		if (FFonts == null)
		{
		FFonts = new TStringList();
		DC = (Elrevia.Vcl.Units.Windows.GetDC( IntPtr.Zero));
		try
			{
		FFonts.Add( "Default");
		LogFont = new tagLOGFONT();
		LogFont.lfCharSet = 1;
		Elrevia.Vcl.Units.Windows.EnumFontFamiliesEx( DC, ref LogFont, new FontEnumerator(FFonts).FEnumProc, IntPtr.Zero, 0u);
		(FFonts as TStringList).Sorted = true;
	}
		finally
			{
			Elrevia.Vcl.Units.Windows.ReleaseDC( IntPtr.Zero, DC);
		}
	}
		Result = FFonts;
		return Result;
	}
		internal TForm GetForm(
			[System.Runtime.InteropServices.In] int Index)
		{
		return FForms[Index] as TForm;
	}
		internal int GetFormCount()
		{
		return this.FForms.Count;
	}
		/// <summary>
		/// Loads the system icon, status, menu and message fonts into the four TFont objects,
		/// falling back to a stock font when a system query fails. Application.ShowHint is saved,
		/// forced off for the duration and restored in finally, so IconFontChanged skips its hint
		/// cycle while handles change.
		/// </summary>
		internal void GetMetricSettings()
		{
		UInt32 SaveShowHint;
		bool ShowHint;
		tagLOGFONT LogFont = new tagLOGFONT();
		tagNONCLIENTMETRICS NewMetrics = new tagNONCLIENTMETRICS();
		ShowHint = false;
		if (Elrevia.Vcl.Units.Forms.Application != null)
		ShowHint = Elrevia.Vcl.Units.Forms.Application.ShowHint;
		try
		{
		if (Elrevia.Vcl.Units.Forms.Application != null)
		Elrevia.Vcl.Units.Forms.Application.ShowHint = false;
		// SaveShowHint is reused here to hold structure sizes, not a hint value.
		SaveShowHint = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf( typeof(tagLOGFONT));
		if (((Int32)(Elrevia.Vcl.Units.Windows.SystemParametersInfo( 31u, SaveShowHint, ref LogFont, 0u)) != 0))
		{
		FIconFont.Handle = Elrevia.Vcl.Units.Windows.CreateFontIndirect( ref LogFont);
	}
		else
		{
		FIconFont.Handle = Elrevia.Vcl.Units.Windows.GetStockObject( 13);
	}
		SaveShowHint = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf( typeof(tagNONCLIENTMETRICS));
		// cbSize must be set before the metrics query, as the Win32 structure requires.
		NewMetrics.cbSize = SaveShowHint;
		if (((Int32)(Elrevia.Vcl.Units.Windows.SystemParametersInfo( 41u, 0u, ref NewMetrics, 0u)) != 0))
		{
		FHintFont.Handle = Elrevia.Vcl.Units.Windows.CreateFontIndirect( ref NewMetrics.lfStatusFont);
		FMenuFont.Handle = Elrevia.Vcl.Units.Windows.CreateFontIndirect( ref NewMetrics.lfMenuFont);
		FMessageFont.Handle = Elrevia.Vcl.Units.Windows.CreateFontIndirect( ref NewMetrics.lfMessageFont);
	}
		else
		{
		// On this fallback the hint font keeps its current handle and only gets size 8.
		FHintFont.Size = 8;
		FMenuFont.Handle = Elrevia.Vcl.Units.Windows.GetStockObject( 13);
		FMessageFont.Handle = Elrevia.Vcl.Units.Windows.GetStockObject( 13);
	}
		// Colors are assigned on both paths, after the handles.
		FHintFont.Color = (TColor)(unchecked((Int32)0xFF000017));
		FMenuFont.Color = (TColor)(unchecked((Int32)0xFF000007));
		FMessageFont.Color = (TColor)(unchecked((Int32)0xFF000008));
	}
		finally
		{
		if (Elrevia.Vcl.Units.Forms.Application != null)
		Elrevia.Vcl.Units.Forms.Application.ShowHint = ShowHint;
	}
	}
		internal int GetWidth()
		{
		return Elrevia.Vcl.Units.MultiMon.GetSystemMetrics( 0);
	}
		/// <summary>
		/// Prepends an entry without checking for an existing one with the same index; GetCursors
		/// returns the first match, so a newer entry hides an older one. The list is created if
		/// absent.
		/// </summary>
		internal void InsertCursor(
			[System.Runtime.InteropServices.In] int Index, 
			[System.Runtime.InteropServices.In, THandle] IntPtr Handle)
		{
		TCursorRec Ptr;
		if (FCursorList == null)
		FCursorList = new TCursorInfo();
		Ptr = new TCursorRec();
		Ptr.Next = FCursorList.FList;
		Ptr.Index = Index;
		Ptr.Handle = Handle;
		FCursorList.FList = Ptr;
	}
		/// <summary>
		/// Installed as the global Classes.RemoveDataModule hook by the constructor.
		/// </summary>
		internal void RemoveDataModule(
			[System.Runtime.InteropServices.In] TDataModule DataModule)
		{
		FDataModules.Remove( DataModule);
	}
		/// <summary>
		/// Removes the form from both lists, since AddForm may have put it in one or both, then
		/// updates application visibility. When no custom forms remain, the hint window's handle is
		/// released.
		/// </summary>
		internal void RemoveForm(
			[System.Runtime.InteropServices.In] TCustomForm AForm)
		{
		FCustomForms.Remove( AForm);
		FForms.Remove( AForm);
		Elrevia.Vcl.Units.Forms.Application.UpdateVisible();
		if (((this.FCustomForms.Count == 0)) && (Elrevia.Vcl.Units.Forms.Application.FHintWindow != null)) {
		Elrevia.Vcl.Units.Forms.Application.FHintWindow.ReleaseHandle();
	}
	}
		/// <summary>
		/// Index 0 sets the default cursor, a zero handle restoring the zero-module stock load;
		/// index -1 is ignored. Any other index loses its old entry, whose handle DeleteCursor
		/// destroys, and gets the new handle if non-zero, so SetCursors(5, IntPtr.Zero) removes
		/// index 5 and GetCursors(5) then returns the default.
		/// </summary>
		internal void SetCursors(
			[System.Runtime.InteropServices.In] int Index, 
			[System.Runtime.InteropServices.In, THandle] IntPtr Handle)
		{
		if (FCursorList == null)
		FCursorList = new TCursorInfo();
		if (Index == 0)
		{
		if ((Handle == IntPtr.Zero))
		FCursorList.FDefaultCursor = (Elrevia.Vcl.Units.Windows.LoadCursor( IntPtr.Zero, 32512));
		else
		FCursorList.FDefaultCursor = Handle;
	}
		else
		if (Index != -1)
		{
		DeleteCursor( Index);
		if ((Handle != IntPtr.Zero))
		InsertCursor( Index, Handle);
	}
	}
		/// <summary>
		/// Changes nothing unless Value differs from the current cursor. For a value whose 16-bit
		/// form is 0, if the window under the mouse belongs to the calling thread, that window is
		/// sent a query message and then a second message built from the low 16 bits of the reply,
		/// and the method returns without calling SetCursor. Otherwise the handle get_Cursors gives
		/// for the 16-bit index is applied.
		/// </summary>
		internal void SetCursor(
			[System.Runtime.InteropServices.In] TCursor Value)
		{
		TPoint LPos;
		IntPtr LCurWnd;
		Int32 Save;
		if (Value != Cursor)
		{
		FCursor = Value;
		if (((short)Value == 0))
		{
		Elrevia.Vcl.Units.Windows.GetCursorPos( out LPos);
		LCurWnd = (Elrevia.Vcl.Units.Windows.WindowFromPoint( LPos));
		if (((LCurWnd != IntPtr.Zero) && ((Elrevia.Vcl.Units.Windows.GetWindowThreadProcessId( LCurWnd, IntPtr.Zero)) == (Elrevia.Vcl.Units.Windows.GetCurrentThreadId()))))
		{
		Save = (Int32)(THandleHelper.op_Implicit( Elrevia.Vcl.Units.Windows.SendMessage( LCurWnd, 132, IntPtr.Zero, Elrevia.Vcl.Units.WinUtils.PointToLParam( LPos))));
		Elrevia.Vcl.Units.Windows.SendMessage( LCurWnd, 32, LCurWnd, THandleHelper.op_Implicit( (UInt16)(Save) | 0x2000000));
		return;
	}
	}
		Elrevia.Vcl.Units.Windows.SetCursor( get_Cursors( (int)((short)(Value))));
	}
		// Runs even when Value equals the current cursor.
		FCursorCount += 1 ;
	}
		internal void SetHintFont(
			[System.Runtime.InteropServices.In] TFont Value)
		{
		FHintFont.Assign( Value);
	}
		internal void SetIconFont(
			[System.Runtime.InteropServices.In] TFont Value)
		{
		FIconFont.Assign( Value);
	}
		internal void SetMenuFont(
			[System.Runtime.InteropServices.In] TFont Value)
		{
		FMenuFont.Assign( Value);
	}
		internal void SetMessageFont(
			[System.Runtime.InteropServices.In] TFont Value)
		{
		FMessageFont.Assign( Value);
	}
		/// <summary>
		/// Fires OnActiveFormChange, then OnActiveControlChange, each only when the current value
		/// differs from the last one reported. The last value is stored before the handler runs, so
		/// a handler that calls back here does not fire again for the same change.
		/// </summary>
		internal void UpdateLastActive()
		{
		if ((!object.Equals( FLastActiveCustomForm, FActiveCustomForm)))
		{
		FLastActiveCustomForm = FActiveCustomForm;
		if (FOnActiveFormChange != null)
		FOnActiveFormChange( this);
	}
		if ((!object.Equals( FLastActiveControl, FActiveControl)))
		{
		FLastActiveControl = FActiveControl;
		if (FOnActiveControlChange != null)
		FOnActiveControlChange( this);
	}
	}
		/// <summary>
		/// Searches the cache for the monitor flagged Primary, re-enumerating once on a miss; null
		/// if none is found.
		/// </summary>
		internal TMonitor GetPrimaryMonitor()
		{
		TMonitor Result;
		Result = FindPrimaryMonitor( this);
		if (Result == null)
		{
		GetMonitors();
		Result = FindPrimaryMonitor( this);
	}
		return Result;
	}
		/// <summary>
		/// Order matters: component setup runs first, and the four fonts are filled by
		/// GetMetricSettings before their OnChange handlers are attached, so the initial load
		/// triggers no IconFontChanged notifications. The global data-module hooks point at this
		/// instance from here until Dispose clears them.
		/// </summary>
		public TScreen(
			[System.Runtime.InteropServices.In] Component AOwner)
		{
		{
		IntPtr DC;
		TComponentHelper.Create( this, AOwner);
		Elrevia.Vcl.Units.Classes.AddDataModule = new DataModuleEventHandler(AddDataModule);
		Elrevia.Vcl.Units.Classes.RemoveDataModule = new DataModuleCallback(RemoveDataModule);
		CreateCursors();
		// 0 asks for the current thread's layout; GetImes later compares IME layouts with this
		// value.
		FDefaultKbLayout = (Elrevia.Vcl.Units.Windows.GetKeyboardLayout( 0u));
		FForms = new TList();
		FCustomForms = new TList();
		FDataModules = new TList();
		FMonitors = new TList();
		FSaveFocusedList = new TList();
		DC = Elrevia.Vcl.Units.Windows.GetDC( IntPtr.Zero);
		try
			{
		FPixelsPerInch = (Elrevia.Vcl.Units.Windows.GetDeviceCaps( DC, 90));
	}
		finally
			{
		Elrevia.Vcl.Units.Windows.ReleaseDC( IntPtr.Zero, DC);
	}
		// Monitors are enumerated straight into FMonitors here rather than through GetMonitors,
		// which fills the global Forms.Screen list.
		Elrevia.Vcl.Units.MultiMon.EnumDisplayMonitors( IntPtr.Zero, IntPtr.Zero, new MonitorEnumerator(FMonitors).FEnumProc, IntPtr.Zero);
		FIconFont = new TFont();
		FMenuFont = new TFont();
		FHintFont = new TFont();
		FMessageFont = new TFont();
		GetMetricSettings();
		FIconFont.set_OnChange( IconFontChanged);
		FMenuFont.set_OnChange( IconFontChanged);
		FHintFont.set_OnChange( IconFontChanged);
		FMessageFont.set_OnChange( IconFontChanged);
	}
	}
		/// <summary>
		/// Releases what the constructor created; Disposed_ makes repeat calls no-ops. Each field
		/// passes through an object-typed temp because FreeAndNil takes a ref object, and the cast
		/// back stores the cleared value. Monitor objects are freed one by one before their list;
		/// forms and data modules are not freed, only the lists that held them. The data-module
		/// hooks are cleared before base.Dispose so the global callbacks no longer reach this
		/// instance.
		/// </summary>
		public virtual void Dispose()
		{
		int I;
		object Temp;
		if (!Disposed_)
		{
		Temp = FMessageFont;
		Elrevia.Vcl.Units.SysUtils.FreeAndNil( ref Temp);
		FMessageFont = Temp as TFont;
		Temp = FHintFont;
		Elrevia.Vcl.Units.SysUtils.FreeAndNil( ref Temp);
		FHintFont = Temp as TFont;
		Temp = FMenuFont;
		Elrevia.Vcl.Units.SysUtils.FreeAndNil( ref Temp);
		FMenuFont = Temp as TFont;
		Temp = FIconFont;
		Elrevia.Vcl.Units.SysUtils.FreeAndNil( ref Temp);
		FIconFont = Temp as TFont;
		Temp = FDataModules;
		Elrevia.Vcl.Units.SysUtils.FreeAndNil( ref Temp);
		FDataModules = Temp as TList;
		Temp = FCustomForms;
		Elrevia.Vcl.Units.SysUtils.FreeAndNil( ref Temp);
		FCustomForms = Temp as TList;
		Temp = FForms;
		Elrevia.Vcl.Units.SysUtils.FreeAndNil( ref Temp);
		FForms = Temp as TList;
		Temp = FFonts;
		Elrevia.Vcl.Units.SysUtils.FreeAndNil( ref Temp);
		FFonts = Temp as TStrings;
		Temp = FImes;
		Elrevia.Vcl.Units.SysUtils.FreeAndNil( ref Temp);
		FImes = Temp as TStrings;
		Temp = FSaveFocusedList;
		Elrevia.Vcl.Units.SysUtils.FreeAndNil( ref Temp);
		FSaveFocusedList = Temp as TList;
		if (FMonitors != null)
		{
		for (I = 0; I < FMonitors.Count; I++)
			(FMonitors[I] as TMonitor).Free();
	}
		Temp = FMonitors;
		Elrevia.Vcl.Units.SysUtils.FreeAndNil( ref Temp);
		FMonitors = Temp as TList;
		DestroyCursors();
		Elrevia.Vcl.Units.Classes.AddDataModule = null;
		Elrevia.Vcl.Units.Classes.RemoveDataModule = null;
		base.Dispose();
		Disposed_ = true;
	}
	}
		/// <summary>
		/// Pairs with EnableAlign; while the level is above zero, EnableAlign defers realignment.
		/// </summary>
		public void DisableAlign()
		{
		FAlignLevel += 1 ;
	}
		/// <summary>
		/// Realigns only when the outermost pair closes and csAlignmentNeeded is set in
		/// FControlState. Example: two DisableAlign calls give level 2; the first EnableAlign
		/// leaves 1 and does nothing, the second reaches 0 and may call Realign.
		/// </summary>
		public void EnableAlign()
		{
		FAlignLevel--;
		if ((FAlignLevel == 0) && ((FControlState & TControlState.csAlignmentNeeded) != 0))
		Realign();
	}
		/// <summary>
		/// The enum ordinal selects a flag from Forms.MonitorDefaultFlags, the system returns a
		/// monitor handle, and FindMonitor maps that handle to a cached TMonitor, re-enumerating
		/// once if needed.
		/// </summary>
		public TMonitor MonitorFromPoint(
			[System.Runtime.InteropServices.In] TPoint Point, 
			[System.Runtime.InteropServices.DefaultParameterValue(TMonitorDefaultTo.mdNearest)] TMonitorDefaultTo MonitorDefault)
		{
		TMonitor Result;
		Result = (FindMonitor( ((Elrevia.Vcl.Units.MultiMon.MonitorFromPoint( Point, ((Elrevia.Vcl.Units.Forms.MonitorDefaultFlags[(int)MonitorDefault])))))));
		return Result;
	}
		/// <summary>
		/// Same path as MonitorFromPoint, starting from a rectangle.
		/// </summary>
		public TMonitor MonitorFromRect(
			[System.Runtime.InteropServices.In] TRect Rect, 
			[System.Runtime.InteropServices.DefaultParameterValue(TMonitorDefaultTo.mdNearest)] TMonitorDefaultTo MonitorDefault)
		{
		return FindMonitor( ((Elrevia.Vcl.Units.MultiMon.MonitorFromRect( Rect, ((Elrevia.Vcl.Units.Forms.MonitorDefaultFlags[(int)MonitorDefault]))))));
	}
		/// <summary>
		/// Same path as MonitorFromPoint, starting from a window handle.
		/// </summary>
		public TMonitor MonitorFromWindow(
			[System.Runtime.InteropServices.In, THandle] IntPtr Handle, 
			[System.Runtime.InteropServices.DefaultParameterValue(TMonitorDefaultTo.mdNearest)] TMonitorDefaultTo MonitorDefault)
		{
		return FindMonitor( ((Elrevia.Vcl.Units.MultiMon.MonitorFromWindow( Handle, ((Elrevia.Vcl.Units.Forms.MonitorDefaultFlags[(int)MonitorDefault]))))));
	}
		public void Realign()
		{
		AlignForm( null);
	}
		/// <summary>
		/// Frees the cached font names; the next Fonts read enumerates font families again.
		/// </summary>
		public void ResetFonts()
		{
		object Temp;
		Temp = FFonts;
		Elrevia.Vcl.Units.SysUtils.FreeAndNil( ref Temp);
		FFonts = Temp as TStrings;
	}
		[global::System.ComponentModel.Browsable(false)]
		public TWinControl ActiveControl
		{
			get
			{
				return FActiveControl;
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public TCustomForm ActiveCustomForm
		{
			get
			{
				return FActiveCustomForm;
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public TForm ActiveForm
		{
			get
			{
				return FActiveForm;
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int CustomFormCount
		{
			get
			{
				return GetCustomFormCount();
			}
		}
		
		/// <summary>
		/// The C# default indexer, named CustomForms for other languages; it indexes FCustomForms,
		/// which holds every registered form, not only TForm instances.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("CustomForms")]
		[global::System.ComponentModel.Browsable(false)]
		public TCustomForm this[int Index]
		{
			get
			{
				return GetCustomForms(Index);
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int CursorCount
		{
			get
			{
				return FCursorCount;
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public TCursor Cursor
		{
			get
			{
				return FCursor;
			}
			
			set
			{
				SetCursor(value);
			}
		}
		
		/// <summary>
		/// These SpecialName accessors stand in for an indexed Cursors property; indices 0 and -1
		/// keep the meanings GetCursors and SetCursors give them.
		/// </summary>
		[return: THandle]
		[System.Runtime.CompilerServices.SpecialName]
		public IntPtr get_Cursors(int Index)
		{
				return GetCursors(Index);
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public void set_Cursors(int Index, [THandle] IntPtr Handle)
		{
				SetCursors(Index, Handle);
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public TDataModule get_DataModules(int Index)
		{
				return GetDataModule(Index);
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int DataModuleCount
		{
			get
			{
				return GetDataModuleCount();
			}
		}
		
		/// <summary>
		/// The setter only stores the field; no event fires.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		public TCustomForm FocusedForm
		{
			get
			{
				return FFocusedForm;
			}
			
			set
			{
				FFocusedForm = value;
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public TList SaveFocusedList
		{
			get
			{
				return FSaveFocusedList;
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int MonitorCount
		{
			get
			{
				return GetMonitorCount();
			}
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public TMonitor get_Monitors(int Index)
		{
				return GetMonitor(Index);
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public Elrevia.Vcl.TRect DesktopRect
		{
			get
			{
				return GetDesktopRect();
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int DesktopHeight
		{
			get
			{
				return GetDesktopHeight();
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int DesktopLeft
		{
			get
			{
				return GetDesktopLeft();
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int DesktopTop
		{
			get
			{
				return GetDesktopTop();
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int DesktopWidth
		{
			get
			{
				return GetDesktopWidth();
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public Elrevia.Vcl.TRect WorkAreaRect
		{
			get
			{
				return GetWorkAreaRect();
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int WorkAreaHeight
		{
			get
			{
				return GetWorkAreaHeight();
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int WorkAreaLeft
		{
			get
			{
				return GetWorkAreaLeft();
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int WorkAreaTop
		{
			get
			{
				return GetWorkAreaTop();
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int WorkAreaWidth
		{
			get
			{
				return GetWorkAreaWidth();
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public TFont HintFont
		{
			get
			{
				return FHintFont;
			}
			
			set
			{
				SetHintFont(value);
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public TFont IconFont
		{
			get
			{
				return FIconFont;
			}
			
			set
			{
				SetIconFont(value);
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public TFont MenuFont
		{
			get
			{
				return FMenuFont;
			}
			
			set
			{
				SetMenuFont(value);
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public TFont MessageFont
		{
			get
			{
				return FMessageFont;
			}
			
			set
			{
				SetMessageFont(value);
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public TStrings Fonts
		{
			get
			{
				return GetFonts();
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int FormCount
		{
			get
			{
				return GetFormCount();
			}
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public TForm get_Forms(int Index)
		{
				return GetForm(Index);
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public TStrings Imes
		{
			get
			{
				return GetImes();
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public String DefaultIme
		{
			get
			{
				return GetDefaultIME();
			}
		}
		
		[THandle]
		[global::System.ComponentModel.Browsable(false)]
		public IntPtr DefaultKbLayout
		{
			[return: THandle]
			get
			{
				return FDefaultKbLayout;
			}
		}
		
		/// <summary>
		/// Read from a system metric on each call, as Width is.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		public int Height
		{
			get
			{
				return GetHeight();
			}
		}
		
		/// <summary>
		/// Value captured in the constructor.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		public int PixelsPerInch
		{
			get
			{
				return FPixelsPerInch;
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public TMonitor PrimaryMonitor
		{
			get
			{
				return GetPrimaryMonitor();
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int Width
		{
			get
			{
				return GetWidth();
			}
		}
		
		/// <summary>
		/// OnActiveControlChange holds a single handler: add replaces whatever was set, and remove
		/// clears it only when the same delegate is passed. The accessors are synchronized on the
		/// instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnActiveControlChange()
		{
			TNotifyEvent result;
			
			result = FOnActiveControlChange;
			return result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnActiveControlChange(TNotifyEvent Value)
		{
			FOnActiveControlChange = Value;
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public event TNotifyEvent OnActiveControlChange
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnActiveControlChange(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (FOnActiveControlChange == value)
					set_OnActiveControlChange(null);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnActiveFormChange()
		{
			TNotifyEvent result;
			
			result = FOnActiveFormChange;
			return result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnActiveFormChange(TNotifyEvent Value)
		{
			FOnActiveFormChange = Value;
		}
		
		/// <summary>
		/// Same single-handler rules as OnActiveControlChange.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		public event TNotifyEvent OnActiveFormChange
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnActiveFormChange(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (FOnActiveFormChange == value)
					set_OnActiveFormChange(null);
			}
		}
		
		/// <summary>
		/// Component, persistence and object members from here down forward to TComponentHelper,
		/// TPersistentHelper or TObjectHelper with this instance; the explicit interface
		/// implementations call the protected virtual versions, so subclass overrides are reached
		/// through the interfaces too.
		/// </summary>
		[return: TComponentName]
		protected internal string GetName()
		{
			return TComponentHelper.GetName(this);
		}
		
		[return: TComponentName]
		[System.Runtime.CompilerServices.SpecialName]
		public string get_Name()
		{
			return GetName();
		}
		
		protected internal virtual void SetName([System.Runtime.InteropServices.In] [TComponentName] string NewName)
		{
			TComponentHelper.SetName(this, NewName);
		}
		
		void IComponentCore.SetName(string NewName) {
			this.SetName(NewName);
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public void set_Name([System.Runtime.InteropServices.In] [TComponentName] string NewName)
		{
			SetName(NewName);
		}
		
		public bool stored_Name() {
			return TComponentHelper.stored_Name(this);
		}
		
		[return: Variant]
		protected internal object GetTag()
		{
			return TComponentHelper.GetTag(this);
		}
		
		[Variant]
		[global::System.ComponentModel.Browsable(true)]
		public object Tag
		{
			[return: Variant]
			get
			{
				object result;
				result = GetTag();
				return result;
			}
			
			[param: Variant]
			set
			{
				SetTag(value);
			}
		}
		
		protected internal void SetTag([param: Variant] object Value)
		{
			TComponentHelper.SetTag(this, Value);
		}
		
		protected internal void ChangeName([System.Runtime.InteropServices.In] [TComponentName] string NewName)
		{
			TComponentHelper.ChangeName(this, NewName);
		}
		
		protected internal virtual void DefineProperties(Elrevia.Vcl.TFiler Filer)
		{
			TComponentHelper.DefineProperties(this, Filer);
		}
		
		void IPersistentObject.DefineProperties(Elrevia.Vcl.TFiler Filer) {
			this.DefineProperties(Filer);
		}
		
		protected internal virtual void GetChildren(Elrevia.Vcl.TGetChildProc Proc, System.ComponentModel.Component Root)
		{
			TComponentHelper.GetChildren(this, Proc, Root);
		}
		
		void IComponentCore.GetChildren(Elrevia.Vcl.TGetChildProc Proc, System.ComponentModel.Component Root) {
			this.GetChildren(Proc, Root);
		}
		
		protected internal virtual Component GetChildOwner()
		{
			return TComponentHelper.GetChildOwner(this);
		}
		
		Component IComponentCore.GetChildOwner() {
			return this.GetChildOwner();
		}
		
		protected internal virtual Component GetChildParent()
		{
			return TComponentHelper.GetChildParent(this);
		}
		
		Component IComponentCore.GetChildParent() {
			return this.GetChildParent();
		}
		
		protected internal virtual MarshalByRefObject GetOwner()
		{
			return TComponentHelper.GetOwner(this);
		}
		
		MarshalByRefObject IPersistentObject.GetOwner() {
			return this.GetOwner();
		}
		
		protected internal TComponentSite GetSiteObject() {
			return TComponentHelper.GetSiteObject(this);
		}
		
		protected internal void HandleDisposed([System.Runtime.InteropServices.In] object Sender, [System.Runtime.InteropServices.In] System.EventArgs Args) {
			TComponentHelper.HandleDisposed(this, Sender, Args);
		}
		
		protected internal virtual void Loaded()
		{
			TComponentHelper.Loaded(this);
		}
		
		void IComponentCore.Loaded() {
			this.Loaded();
		}
		
		protected internal virtual void Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.TOperation Operation)
		{
			TComponentHelper.Notification(this, AComponent, Operation);
		}
		
		void IComponentCore.Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.TOperation Operation) {
			this.Notification(AComponent, Operation);
		}
		
		protected internal virtual void PaletteCreated() {
			TComponentHelper.PaletteCreated(this);
		}
		
		void IComponentCore.PaletteCreated() {
			this.PaletteCreated();
		}
		
		protected internal virtual void ReadState([System.Runtime.InteropServices.In] Elrevia.Vcl.TReader Reader) {
			TComponentHelper.ReadState(this, Reader);
		}
		
		void IComponentCore.ReadState(Elrevia.Vcl.TReader Reader) {
			this.ReadState(Reader);
		}
		
		protected internal void SetAncestor(bool Value) {
			TComponentHelper.SetAncestor(this, Value);
		}
		
		protected internal void SetDesigning(bool Value, [System.Runtime.InteropServices.DefaultParameterValue(true)] bool SetChildren) {
			TComponentHelper.SetDesigning(this, Value, SetChildren);
		}
		
		protected internal void SetInline(bool Value) {
			TComponentHelper.SetInline(this, Value);
		}
		
		protected internal void SetDesignInstance(bool Value) {
			TComponentHelper.SetDesignInstance(this, Value);
		}
		
		protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, int Order) {
			TComponentHelper.SetChildOrder(this, Child, Order);
		}
		
		void IComponentCore.SetChildOrder(System.ComponentModel.Component Child, int Order) {
			this.SetChildOrder(Child, Order);
		}
		
		protected internal virtual void Updating() {
			TComponentHelper.Updating(this);
		}
		
		void IComponentCore.Updating() {
			this.Updating();
		}
		
		protected internal virtual void Updated() {
			TComponentHelper.Updated(this);
		}
		
		void IComponentCore.Updated() {
			this.Updated();
		}
		
		protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [System.Runtime.InteropServices.In] string CurName, [System.Runtime.InteropServices.In] string NewName) {
			TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		}
		
		void IComponentCore.ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName) {
			this.ValidateRename(AComponent, CurName, NewName);
		}
		
		protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent) {
			TComponentHelper.ValidateContainer(this, AComponent);
		}
		
		void IComponentCore.ValidateContainer(System.ComponentModel.Component AComponent) {
			this.ValidateContainer(AComponent);
		}
		
		protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent) {
			TComponentHelper.ValidateInsert(this, AComponent);
		}
		
		void IComponentCore.ValidateInsert(System.ComponentModel.Component AComponent) {
			this.ValidateInsert(AComponent);
		}
		
		protected internal virtual void WriteState([System.Runtime.InteropServices.In] Elrevia.Vcl.TWriter Writer) {
			TComponentHelper.WriteState(this, Writer);
		}
		
		void IComponentCore.WriteState(Elrevia.Vcl.TWriter Writer) {
			this.WriteState(Writer);
		}
		
		public void DestroyComponents() {
			TComponentHelper.DestroyComponents(this);
		}
		
		public void Destroying() {
			TComponentHelper.Destroying(this);
		}
		
		public virtual bool ExecuteAction(Elrevia.Vcl.TBasicAction Action) {
			return TComponentHelper.ExecuteAction(this, Action);
		}
		
		public Component FindComponent([System.Runtime.InteropServices.In] string AName) {
			return TComponentHelper.FindComponent(this, AName);
		}
		
		public void FreeNotification(System.ComponentModel.Component AComponent) {
			TComponentHelper.FreeNotification(this, AComponent);
		}
		
		public void RemoveFreeNotification(System.ComponentModel.Component AComponent) {
			TComponentHelper.RemoveFreeNotification(this, AComponent);
		}
		
		public TComponentEnumerator GetEnumerator() {
			return TComponentHelper.GetEnumerator(this);
		}
		
		public virtual System.ComponentModel.Component GetParentComponent() {
			return TComponentHelper.GetParentComponent(this);
		}
		
		public virtual string GetNamePath() {
			return TComponentHelper.GetNamePath(this);
		}
		
		public virtual bool HasParent() {
			return TComponentHelper.HasParent(this);
		}
		
		public void InsertComponent(System.ComponentModel.Component AComponent) {
			TComponentHelper.InsertComponent(this, AComponent);
		}
		
		public void RemoveComponent(System.ComponentModel.Component AComponent) {
			TComponentHelper.RemoveComponent(this, AComponent);
		}
		
		public virtual void SetParentComponent(System.ComponentModel.Component Value) {
			TComponentHelper.SetParentComponent(this, Value);
		}
		
		public void SetSubComponent(bool IsSubComponent) {
			TComponentHelper.SetSubComponent(this, IsSubComponent);
		}
		
		public virtual bool UpdateAction(Elrevia.Vcl.TBasicAction Action) {
			return TComponentHelper.UpdateAction(this, Action);
		}
		
		public bool IsImplementorOf([System.Runtime.InteropServices.In] [Elrevia.Delphi.IInterface] object I) {
			return TComponentHelper.IsImplementorOf(this, I);
		}
		
		public bool ReferenceInterface([System.Runtime.InteropServices.In] [Elrevia.Delphi.IInterface] object I, Elrevia.Vcl.TOperation Operation) {
			return TComponentHelper.ReferenceInterface(this, I, Operation);
		}
		
		public static void ChangeComponentName(System.ComponentModel.Component Instance, [System.Runtime.InteropServices.In] string NewName) {
			TComponentHelper.ChangeComponentName(Instance, NewName);
		}
		
		public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent) {
			TComponentHelper.SetComponentParent(Instance, Parent);
		}
		
		protected internal virtual void AssignTo(MarshalByRefObject Dest) {
			TPersistentHelper.AssignTo(this, Dest);
		}
		
		void IPersistentObject.AssignTo(MarshalByRefObject Dest) {
			this.AssignTo(Dest);
		}
		
		public virtual void Assign(MarshalByRefObject Source) {
			TPersistentHelper.Assign(this, Source);
		}
		
		public virtual IDesignerNotify GetRootDesigner() {
			return TPersistentHelper.GetRootDesigner(this);
		}
		
		public void Free() {
			TObjectHelper.Free(this);
		}
		
		[return: Elrevia.Delphi.TAliasType(typeof(Elrevia.Delphi.ComponentClassRef))]
		public Elrevia.Delphi.ComponentClassRef ClassType() {
			return TObjectHelper.ClassType(this);
		}
		
		/// <summary>
		/// Class-level members take a ScreenClass reference as Self instead of an instance.
		/// </summary>
		[Elrevia.Delphi.TMethodAttribute(4u)]
		public static string ClassName(TScreen.ScreenClass Self) {
			return TObjectHelper.ClassName(Self);
		}
		
		[Elrevia.Delphi.TMethodAttribute(4u)]
		public static bool ClassNameIs(TScreen.ScreenClass Self, [System.Runtime.InteropServices.In] string Name) {
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[Elrevia.Delphi.TMethodAttribute(4u)]
		[return: Elrevia.Delphi.TAliasType(typeof(Elrevia.Delphi.ComponentClassRef))]
		public static Elrevia.Delphi.ComponentClassRef ClassParent(TScreen.ScreenClass Self) {
			return TObjectHelper.ClassParent(Self);
		}
		
		[Elrevia.Delphi.TMethodAttribute(4u)]
		public static Type ClassInfo(TScreen.ScreenClass Self) {
			return TObjectHelper.ClassInfo(Self);
		}
		
		[Elrevia.Delphi.TMethodAttribute(4u)]
		public static bool InheritsFrom(TScreen.ScreenClass Self, Elrevia.Delphi.ComponentClassRef AClass) {
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[Elrevia.Delphi.TMethodAttribute(4u)]
		public static System.Reflection.MemberInfo MethodAddress(TScreen.ScreenClass Self, [System.Runtime.InteropServices.In] string AName) {
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		[Elrevia.Delphi.TMethodAttribute(4u)]
		public static string MethodName(TScreen.ScreenClass Self, System.Reflection.MemberInfo ACode) {
			return TObjectHelper.MethodName(Self, ACode);
		}
		
		public object FieldAddress([System.Runtime.InteropServices.In] string AName) {
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message) {
			TObjectHelper.Dispatch(this, ref Message);
		}
		
		/// <summary>
		/// Runs the Forms class constructor first, so the Forms static state that this class reads
		/// is initialized before TScreen code uses it.
		/// </summary>
		static TScreen()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Forms).TypeHandle);
		}
		
		/// <summary>
		/// Linear search returning the first cached monitor whose Handle equals the holder's, or
		/// null when none matches.
		/// </summary>
		private static TMonitor FindMonitorByHandle(ref HandleHolder Holder, TScreen Self)
		{
		TMonitor Result;
		int I;
		Result = null;
		for (I = 0; I < Self.MonitorCount; I++)
		{
		if (Self.get_Monitors( I).Handle == Holder.Handle)
		{
		Result = Self.get_Monitors( I);
		break;
	}
	}
		return Result;
	}
		
		/// <summary>
		/// Ordering test for DoAlign's insertion: true when C1 should come before C2. Top and left
		/// compare leading edges ascending; bottom and right compare trailing edges descending, so
		/// the form nearest that edge goes first. Any other alignment, alClient included, returns
		/// false and keeps discovery order. Example for alBottom: C1 with Top 500 and Height 100
		/// ends at 600, C2 ends at 550, so C1 comes first and takes the bottom.
		/// </summary>
		private static bool InsertBefore(TCustomForm C1, TCustomForm C2, TAlign AAlign)
		{
		bool Result;
		Result = false;
		switch (AAlign)
		{
		case TAlign.alTop:
		Result = C1.Top < C2.Top;
		break;
		case TAlign.alBottom:
		Result = (C1.Top + C1.Height) > (C2.Top + C2.Height);
		break;
		case TAlign.alLeft:
		Result = C1.Left < C2.Left;
		break;
		case TAlign.alRight:
		Result = (C1.Left + C1.Width) > (C2.Left + C2.Width);
		break;
	}
		return Result;
	}
		
		/// <summary>
		/// Places one form against Rect's side for AAlign and shrinks Rect by the space used. Side
		/// alignments keep the form's own width and top/bottom keep its own height, while the other
		/// dimension spans Rect; a negative Rect extent also falls back to the form's size. Bottom
		/// and right forms are positioned at the new edge after shrinking.
		/// </summary>
		private static void DoPosition(ref Elrevia.Vcl.TRect Rect, TCustomForm Form, TAlign AAlign)
		{
		int NewLeft, NewTop, NewWidth, NewHeight;
		NewWidth = Rect.Right - Rect.Left;
		if ((NewWidth < 0) || (AAlign == TAlign.alLeft) || (AAlign == TAlign.alRight))
		NewWidth = Form.Width;
		NewHeight = Rect.Bottom - Rect.Top;
		if ((NewHeight < 0) || (AAlign == TAlign.alTop) || (AAlign == TAlign.alBottom))
		NewHeight = Form.Height;
		// A maximized top-aligned form keeps its own position and takes its width from a system
		// metric instead of Rect.
		if ((AAlign == TAlign.alTop) && (Form.WindowState == TWindowState.wsMaximized))
		{
		NewLeft = Form.Left;
		NewTop = Form.Top;
		NewWidth = Elrevia.Vcl.Units.MultiMon.GetSystemMetrics( 61);
	}
		else
		{
		NewLeft = Rect.Left;
		NewTop = Rect.Top;
	}
		switch (AAlign)
		{
		case TAlign.alTop:
		Rect.Top = Rect.Top + NewHeight;
		break;
		case TAlign.alBottom:
		Rect.Bottom = Rect.Bottom - NewHeight;
		NewTop = Rect.Bottom;
		break;
		case TAlign.alLeft:
		Rect.Left = Rect.Left + NewWidth;
		break;
		case TAlign.alRight:
		Rect.Right = Rect.Right - NewWidth;
		NewLeft = Rect.Right;
		break;
	}
		Form.SetBounds( NewLeft, NewTop, NewWidth, NewHeight);
		// For a maximized form the requested size is reduced by its origin before the comparison
		// below.
		if (Form.WindowState == TWindowState.wsMaximized)
		{
		NewWidth -= NewLeft;
		NewHeight -= NewTop;
	}
		// If SetBounds did not yield the requested size, Rect is moved by the difference so the
		// next form sits against the actual edge. Example alBottom: Rect.Bottom 600 and requested
		// height 100 make Rect.Bottom 500; if the form ends up 120 high, Rect.Bottom becomes 500 +
		// (100 - 120) = 480.
		if ((Form.Width != NewWidth) || (Form.Height != NewHeight))
		{
		switch (AAlign)
		{
		case TAlign.alTop:
		Rect.Top = Rect.Top - (NewHeight - Form.Height);
		break;
		case TAlign.alBottom:
		Rect.Bottom = Rect.Bottom + (NewHeight - Form.Height);
		break;
		case TAlign.alLeft:
		Rect.Left = Rect.Left - (NewWidth - Form.Width);
		break;
		case TAlign.alRight:
		Rect.Right = Rect.Right + (NewWidth - Form.Width);
		break;
		// Client forms leave Rect unchanged above, so only a size mismatch moves its right and
		// bottom edges.
		case TAlign.alClient:
		Rect.Right = Rect.Right + (NewWidth - Form.Width);
		Rect.Bottom = Rect.Bottom + (NewHeight - Form.Height);
		break;
	}
	}
	}
		
		/// <summary>
		/// Collects the forms for one alignment and positions them in order. A form qualifies when
		/// it has no parent, is not being designed, is visible, not minimized and has this Align
		/// value. AForm is seeded first under the same test and skipped in the loop so it appears
		/// once; each other form is inserted before the first entry InsertBefore says it precedes.
		/// Example for alTop with Tops 50, 10, 30: the list becomes 10, 30, 50, each stacked below
		/// the previous.
		/// </summary>
		private static void DoAlign(ref Elrevia.Vcl.TRect Rect, TScreen Self, ref FormAlignState AlignState, TAlign AAlign)
		{
		TCustomForm Form;
		int I, J;
		AlignState.AlignList.Clear();
		if ((AlignState.AForm != null) && (AlignState.AForm.Parent == null) && ((TComponentHelper.get_ComponentState( AlignState.AForm) & TComponentState.csDesigning) == 0) && AlignState.AForm.Visible && (AlignState.AForm.Align == AAlign) && (AlignState.AForm.WindowState != TWindowState.wsMinimized))
		AlignState.AlignList.Add( AlignState.AForm);
		for (I = 0; I < Self.CustomFormCount; I++)
		{
		Form = Self[I];
		if ((Form.Parent == null) && (Form.Align == AAlign) && ((TComponentHelper.get_ComponentState( Form) & TComponentState.csDesigning) == 0) && Form.Visible && (Form.WindowState != TWindowState.wsMinimized) && !object.Equals( Form, AlignState.AForm))
		{
		J = 0;
		while ((J < AlignState.AlignList.Count) && !InsertBefore( Form, AlignState.AlignList[J] as TCustomForm, AAlign))
		J++;
		AlignState.AlignList.Insert( J, Form);
	}
	}
		for (I = 0; I < AlignState.AlignList.Count; I++)
		DoPosition( ref Rect, AlignState.AlignList[I] as TCustomForm, AAlign);
	}
		
		/// <summary>
		/// True as soon as any top-level, non-designing, visible, non-minimized form has an
		/// alignment other than alNone; AlignForms skips every pass otherwise.
		/// </summary>
		private static bool AlignWork(TScreen Self)
		{
		TCustomForm Form;
		int I;
		for (I = Self.CustomFormCount - 1; I >= 0; I--)
		{
		Form = Self[I];
		if ((Form.Parent == null) && ((TComponentHelper.get_ComponentState( Form) & TComponentState.csDesigning) == 0) && (Form.Align != TAlign.alNone) && Form.Visible && (Form.WindowState != TWindowState.wsMinimized))
		return true;
	}
		return false;
	}
		
		/// <summary>
		/// Returns the first cached monitor whose Primary is set, or null.
		/// </summary>
		private static TMonitor FindPrimaryMonitor(TScreen Self)
		{
		TMonitor Result;
		int I;
		Result = null;
		for (I = 0; I < Self.MonitorCount; I++)
		{
		if (Self.get_Monitors( I).Primary)
		{
		Result = Self.get_Monitors( I);
		break;
	}
	}
		return Result;
	}
		
		/// <summary>
		/// Class reference for TScreen: the static constructor creates the shared Instance and runs
		/// TScreen's class constructor, and CreateInstance builds a new TScreen for the given
		/// owner.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class ScreenClass : Elrevia.Delphi.ComponentClassRef
		{
			public static  TScreen.ScreenClass Instance;
		public ScreenClass()
		{
			this.FInstanceTypeHandle = typeof(TScreen).TypeHandle;
		}
		static ScreenClass()  // class constructor
		{
			Instance = new TScreen.ScreenClass();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TScreen).TypeHandle);
		}
			public virtual Object CreateInstance( Component AOwner)
			{
			return new TScreen(AOwner);
			}
			protected internal virtual void UpdateRegistry(Boolean Register, [System.Runtime.InteropServices.In] String ClassID, [System.Runtime.InteropServices.In] String ProgID)
			{
				TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
			}
		}
	}
}
