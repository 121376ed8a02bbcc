/*
 * Windows plumbing shared by the VCL units. It copies arrays and structures to and from native
 * memory, hosts hidden utility windows that route messages to a managed method, and looks up
 * module handles, startup show state and DLL exports. The hidden windows rely on shared static
 * state. The static constructor fills UtilWindowClass and sets DefWindowProcDelegate, then
 * AllocateHWnd registers the class if needed and stores each window's procedure delegate in
 * Instances until DeallocateHWnd drops it.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
namespace Elrevia.Vcl.Units
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", Justification = "Delphi code conversion")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validatearguments" +
	    "ofpubliclyvisiblemethods")]
	public sealed class WinUtils
	{
		/// <summary>
		/// Kept in a static field so the delegate registered as the class window procedure stays
		/// reachable for as long as native code can call it.
		/// </summary>
		internal static TFNWndProc DefWindowProcDelegate;
		internal static tagWNDCLASS UtilWindowClass;
		/// <summary>
		/// Maps window handles to the procedure delegates that AllocateHWnd installed, which keeps
		/// them reachable. It is created lazily by the first AllocateHWnd that passes a method.
		/// </summary>
		internal static Hashtable Instances;

		static WinUtils()
		{
			UtilWindowClass.style = 0;
			UtilWindowClass.lpfnWndProc = null;
			UtilWindowClass.cbClsExtra = 0;
			UtilWindowClass.cbWndExtra = 0;
			UtilWindowClass.hInstance = System.IntPtr.Zero;
			UtilWindowClass.hIcon = System.IntPtr.Zero;
			UtilWindowClass.hCursor = System.IntPtr.Zero;
			UtilWindowClass.hbrBackground = System.IntPtr.Zero;
			UtilWindowClass.lpszMenuName = "";
			UtilWindowClass.lpszClassName = "TPUtilWindow";
			// Must run after the fields above are set, because Initialize creates the delegate
			// that AllocateHWnd later stores in lpfnWndProc.
			Initialize();
		}

		private static class TypeReferences
		{
			private static TWndMethod TWndMethod;
			private static TSafeModuleHandle TSafeModuleHandle;
		}
		[DllImportAttribute("kernel32.dll", CharSet=CharSet.Auto, EntryPoint="GetStartupInfo", SetLastError=true)]
		internal static extern void _GetStartupInfo(ref _STARTUPINFO lpStartupInfo);
		#region Methods

		/// <summary>
		/// Converts all Data.Length elements.
		/// </summary>
		public static System.Array NativeBufToArray(IntPtr Buffer, System.Array Data)
		{
			System.Array Result;
	
			Result = NativeBufToArray(Buffer, Data, Data.Length);
			return Result;
		}

		public static System.Array NativeBufToArray(System.IntPtr Buffer, System.Array Data, Int32 ElementCount)
		{
			Int32 I, J;

			System.Array Result =  Data;
			Int32 Base = Data.GetLowerBound(0);
			Int32 Sz = Marshal.SizeOf(Data.GetType().GetElementType());
			for (I = 0, J = ElementCount - 1; I <= J; I++) {
				// Elements are read at a stride of the marshaled element size. With Sz of 8,
				// element 2 is read at Buffer + 16. An ElementCount of 0 runs no iterations and
				// returns Data unchanged.
				Result.SetValue(Marshal.PtrToStructure(unchecked(new IntPtr(Buffer.ToInt64() + I * Sz)), Data.GetType().GetElementType()), I + Base);
			}
			return Result;
		}

		/// <summary>
		/// Passing no Buffer, or IntPtr.Zero, makes this method allocate Sz * Data.Length bytes,
		/// which the caller then owns. A supplied buffer must already be large enough.
		/// </summary>
		public static IntPtr ArrayToNativeBuf(System.Array Data, [Optional] IntPtr Buffer)
		{
			Int32 I, J, Sz;

			IntPtr Result;
			Int32 Base = Data.GetLowerBound(0);
			Sz = Marshal.SizeOf(Data.GetType().GetElementType());
			if (Buffer == System.IntPtr.Zero)
				Result = Marshal.AllocHGlobal(Sz * Data.Length);
			else
				Result = Buffer;
			try {
				for (I = 0, J = Data.Length - 1; I <= J; I++) {
					Marshal.StructureToPtr(Data.GetValue(I + Base), unchecked(new IntPtr(Result.ToInt64() + I * Sz)), false);
				}
			}
			catch (Exception e) {
				// Records the exception as the current exception object, unwrapping non-Exception
				// throws, before it is rethrown unchanged.
				Elrevia.Delphi.Units.System.ExceptObject = e is RuntimeWrappedException ? ((RuntimeWrappedException)e).WrappedException : e;
				// Frees only memory allocated here, never a buffer the caller supplied.
				if (Buffer == System.IntPtr.Zero)
					Marshal.FreeHGlobal(Result);
				throw;
			}
			return Result;
		}

		/// <summary>
		/// Each call wraps the method in a new WndMethodWrapper and returns a delegate bound to
		/// that wrapper's WndProc.
		/// </summary>
		public static TFNWndProc MakeObjectInstance(TWndMethod Method)
		{
			TFNWndProc Result;
	
			WndMethodWrapper Instance = new WndMethodWrapper(Method);
			Result = new TFNWndProc(Instance.WndProc);
			return Result;
		}

		public static void FreeObjectInstance(TFNWndProc ObjectInstance)
		{
		}

		[return: THandle]
		[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
		public static IntPtr AllocateHWnd(TWndMethod Method)
		{
			IntPtr Result;
	
			UtilWindowClass.lpfnWndProc = DefWindowProcDelegate;
			UtilWindowClass.hInstance = HInstance();
			// Adds the current AppDomain's hash code to the class name, so each domain registers
			// its own class with its own default-procedure delegate.
			UtilWindowClass.lpszClassName = SysUtils.Format("%s.%d", new object[] {"TPUtilWindow", AppDomain.CurrentDomain.GetHashCode()});
			// Registers the class only when GetClassInfo reports it missing, which lets later
			// calls reuse the registration.
			if ((uint)unchecked((Int32)Windows.GetClassInfo(HInstance(), UtilWindowClass.lpszClassName, out TWndClassInfo TmpWndClass)) == 0)
				Windows.RegisterClass(ref UtilWindowClass);
			// Creates a zero-sized popup tool window with no parent. Until the procedure is
			// replaced below, its messages go to the default window procedure.
			Result = Windows.CreateWindowEx(Windows.WS_EX_TOOLWINDOW, UtilWindowClass.lpszClassName, "", Windows.WS_POPUP, 0, 0, 0, 0, System.IntPtr.Zero, System.IntPtr.Zero, HInstance(), System.IntPtr.Zero);
			if (Method != null) {
				TFNWndProc Instance = MakeObjectInstance(Method);
				if (Instances == null)
					Instances = new Hashtable();
				// Storing the delegate keyed by the handle keeps it alive while the window can
				// still call into it.
				Instances[Result] = Instance as object;
				// Swaps in the managed procedure, so from here on the window's messages reach
				// Method.
				Windows.SetWindowLong(Result, Windows.GWL_WNDPROC, Instance);
			}
			return Result;
		}

		[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
		public static void DeallocateHWnd([THandle] IntPtr Wnd)
		{
			// The window is destroyed first, while its delegate is still held, so messages sent
			// during destruction can still reach it.
			Windows.DestroyWindow(Wnd);
			if (Instances != null)
				Instances[Wnd] = null;
		}

		[return: THandle]
		public static IntPtr PointToLParam(TPoint P)
		{
			// X is masked to its low 16 bits and Y is shifted into the high bits unmasked. For
			// example, X = -1 and Y = 2 give 0x2FFFF, while a negative Y makes the whole value
			// negative.
			IntPtr Result = new IntPtr((P.X & 65535) | (P.Y << 16));
			return Result;
		}

		public static Int32 CmdShow()
		{
			Int32 Result;

			Result = 10;
			_STARTUPINFO SUInfo = default(_STARTUPINFO);
			// GetStartupInfo requires cb to be set to the structure size before the call.
			SUInfo.cb = unchecked((UInt32)Marshal.SizeOf(typeof(_STARTUPINFO)));
			_GetStartupInfo(ref SUInfo);
			// When bit 0 of dwFlags is set, the startup-supplied wShowWindow replaces the default
			// of 10.
			if ((SUInfo.dwFlags & 1) != 0)
				Result = unchecked((Int32)SUInfo.wShowWindow);
			return Result;
		}

		public static object BytesToStructure([In] byte[] Bytes, Type AType)
		{
			object Result;
	
			// Copies exactly SizeOf(AType) bytes, so Bytes must hold at least that many, and any
			// bytes beyond that are ignored.
			Int32 I = Marshal.SizeOf(AType);
			IntPtr P = Marshal.AllocHGlobal(I);
			try {
				Marshal.Copy(Bytes, 0, P, I);
				Result = Marshal.PtrToStructure(P, AType);
			}
			finally {
				Marshal.FreeHGlobal(P);
			}
			return Result;
		}

		public static byte[] StructureToBytes([In] object Struct)
		{
			byte[] Result = default;

			IntPtr P = Marshal.AllocHGlobal(Marshal.SizeOf(Struct.GetType()));
			try {
				Marshal.StructureToPtr(Struct, P, false);
				// Result is still null here, so this block only allocates a zeroed array of the
				// structure's marshaled size, which the copy below then fills.
				byte[] _this = Result;
				Int32 newSize = Marshal.SizeOf(Struct.GetType());
				byte[] sourceArray = _this;
				Int32 length = newSize;
				if (newSize < 0)
					length = 0;
			    byte[] NewArray = new byte[length];
				byte[] destinationArray = NewArray;
				if (newSize > 0 && sourceArray != null) {
					Int32 copyLength;
					if ((copyLength = sourceArray.Length) > newSize)
						copyLength = newSize;
					if (copyLength > 0)
						Array.Copy(sourceArray, destinationArray, copyLength);
				}
				Result = NewArray;
				Marshal.Copy(P, Result, 0, Result != null ? Result.Length : 0);
			}
			finally {
				Marshal.FreeHGlobal(P);
			}
			return Result;
		}

		[return: THandle]
		public static IntPtr HInstance()
		{
			// Uses the first module of whichever assembly called this method.
			IntPtr Result = Marshal.GetHINSTANCE(Assembly.GetCallingAssembly().GetModules()[0]);
			return Result;
		}

		[return: THandle]
		public static IntPtr MainInstance()
		{
			IntPtr Result;
	
			// Returns IntPtr.Zero when running as a library, and otherwise the handle of the entry
			// assembly's first module.
			if (!Elrevia.Delphi.Units.System.IsLibrary())
				Result = Marshal.GetHINSTANCE(Assembly.GetEntryAssembly().GetModules()[0]);
			else
				Result = System.IntPtr.Zero;
			return Result;
		}

		public static void BindProcAddress(ref object Proc, Type ProcType, [THandle] IntPtr LibHandle, [In] string EntryPoint)
		{
			IntPtr ProcAddr = Windows.GetProcAddress(LibHandle, EntryPoint);
			// If the export is not found, Proc keeps its previous value and no error is raised.
			if (ProcAddr != System.IntPtr.Zero)
				Proc = Marshal.GetDelegateForFunctionPointer(ProcAddr, ProcType);
		}

		public static void Initialize()
		{
			// Calling this again replaces the delegate, but only later AllocateHWnd calls pick up
			// the new one.
			DefWindowProcDelegate = new TFNWndProc(Windows.DefWindowProc);
		}
		#endregion
	}
}
