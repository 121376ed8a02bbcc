using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Threading;
namespace Elrevia.Delphi.Units
{
	/// <summary>
	/// The runtime's unit: string and number routines, resource strings, the exception being
	/// handled and the program's main thread.
	/// </summary>
	[TUnitName("Elrevia.Delphi.System")]
	public sealed class System
	{
		[global::System.ThreadStatic]
		private static object FExceptObject;
		private static readonly Thread FMainThread = Thread.CurrentThread;
		private static readonly Dictionary<string, ResourceManager> FResources = new Dictionary<string, ResourceManager>();
		private static readonly Stack<_FinalizeHandler> FFinalizers = new Stack<_FinalizeHandler>();

		/// <summary>
		/// The exception the current thread is handling, set by the handler while it runs and
		/// cleared after.
		/// </summary>
		public static object ExceptObject
		{
			get { return FExceptObject; }
			set { FExceptObject = value; }
		}

		/// <summary>
		/// AKey is "Unit:Name": the text is Name in the resources named after the unit, in the
		/// assembly of the unit class AUnit, in the current UI culture.
		/// </summary>
		public static string LoadResourceString(global::System.Type AUnit, string AKey)
		{
			int colon = AKey.IndexOf(':');
			string baseName = AKey.Substring(0, colon);
			ResourceManager resources;
			lock (FResources)
				if (!FResources.TryGetValue(baseName, out resources))
					FResources.Add(baseName, resources = new ResourceManager(baseName, AUnit.Assembly));
			return resources.GetString(AKey.Substring(colon + 1));
		}

		/// <summary>
		/// Ordinal comparison, with null the same as the empty string: negative, zero or positive.
		/// </summary>
		public static int StrCompare(string S1, string S2)
		{
			return string.CompareOrdinal(S1 ?? string.Empty, S2 ?? string.Empty);
		}

		/// <summary>
		/// Count characters from the 1-based Index; an Index below 1 counts from the first, and the
		/// part past the end is left out.
		/// </summary>
		public static string Copy(string S, int Index, int Count)
		{
			if (S == null)
				return string.Empty;
			if (Index < 1)
				Index = 1;
			if (Index > S.Length || Count <= 0)
				return string.Empty;
			return S.Substring(Index - 1, global::System.Math.Min(Count, S.Length - Index + 1));
		}

		/// <summary>
		/// The 1-based place of the first Substr in S, 0 when it is not there.
		/// </summary>
		public static int Pos(string Substr, string S)
		{
			if (string.IsNullOrEmpty(Substr) || S == null)
				return 0;
			return S.IndexOf(Substr, global::System.StringComparison.Ordinal) + 1;
		}

		public static string CharToString(char C)
		{
			return C.ToString();
		}

		/// <summary>
		/// Halves go to the even neighbour, so 2.5 gives 2 and 3.5 gives 4.
		/// </summary>
		public static long Round(double X)
		{
			return (long)global::System.Math.Round(X);
		}

		/// <summary>
		/// Drops the fraction, toward zero.
		/// </summary>
		public static long Trunc(double X)
		{
			return (long)X;
		}

		/// <summary>
		/// Moves a set between storage forms: the element with ordinal N sits at bit N - ASourceLow
		/// of ASet and comes out at bit N - ADestLow, in ADestSize bytes.
		/// </summary>
		public static ulong ConvertSet(ulong ASet, int ASourceSize, int ASourceLow, int ADestSize, int ADestLow)
		{
			int shift = ASourceLow - ADestLow;
			ulong result = shift >= 0 ? ASet << shift : ASet >> -shift;
			return ADestSize >= 8 ? result : result & ((1UL << (ADestSize * 8)) - 1);
		}

		public static dynamic TypeHandleToClass(global::System.RuntimeTypeHandle AHandle)
		{
			return TObjectHelper.ClassOf(global::System.Type.GetTypeFromHandle(AHandle));
		}

		/// <summary>
		/// Registers a unit's finalization; at process exit they run last-registered first.
		/// </summary>
		public static void RegisterFinalization(_FinalizeHandler AHandler)
		{
			lock (FFinalizers)
			{
				if (FFinalizers.Count == 0)
					global::System.AppDomain.CurrentDomain.ProcessExit += delegate
					{
						lock (FFinalizers)
							while (FFinalizers.Count > 0)
								FFinalizers.Pop()();
					};
				FFinalizers.Push(AHandler);
			}
		}

		/// <summary>
		/// The thread that first used this unit, the one the program started on.
		/// </summary>
		public static Thread MainThread()
		{
			return FMainThread;
		}

		/// <summary>
		/// True when the code runs inside another program rather than as the program itself.
		/// </summary>
		public static bool IsLibrary()
		{
			return Assembly.GetEntryAssembly() != typeof(System).Assembly;
		}

		/// <summary>
		/// S in the platform's own character form, one byte per character where the platform
		/// uses narrow strings, else UTF-16; no terminator is added.
		/// </summary>
		public static byte[] PlatformBytesOf(string S)
		{
			global::System.Text.Encoding encoding = global::System.Runtime.InteropServices.Marshal.SystemDefaultCharSize == 1 ? global::System.Text.Encoding.Default : global::System.Text.Encoding.Unicode;
			return encoding.GetBytes(S ?? string.Empty);
		}
	}
}
