using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Elrevia.Delphi;

namespace Elrevia.Vcl.Units
{
	/// <summary>
	/// The Classes unit's globals: the queue of calls that threads hand to the main thread, the
	/// class and identifier registries the component reader consults, and the data module hooks.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public sealed class Classes
	{
		public static object ThreadLock = new object();
		public static TList SyncList;
		public static ManualResetEvent SyncEvent = new ManualResetEvent(false);
		public static TNotifyEvent WakeMainThread;
		public static DataModuleEventHandler AddDataModule;
		public static DataModuleCallback RemoveDataModule;

		public static readonly ThreadPriority[] Priorities = { ThreadPriority.Lowest, ThreadPriority.Lowest, ThreadPriority.BelowNormal, ThreadPriority.Normal, ThreadPriority.AboveNormal, ThreadPriority.Highest, ThreadPriority.Highest };

		internal static Dictionary<string, Type> FClasses = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
		internal static Dictionary<Type, TIdentToInt> FIdentToInts = new Dictionary<Type, TIdentToInt>();
		internal static List<TFindGlobalComponent> FFindGlobalComponents = new List<TFindGlobalComponent>();

		public static void SignalSyncEvent()
		{
			SyncEvent.Set();
		}

		/// <summary>
		/// Runs, on the main thread, the calls other threads queued; a waiting caller is released
		/// once its call has run. Timeout waits that long for a first call. True when any ran.
		/// </summary>
		public static bool CheckSynchronize(int Timeout)
		{
			if (Timeout > 0)
				SyncEvent.WaitOne(Timeout, false);
			SyncEvent.Reset();
			TList LocalSyncList;
			lock (ThreadLock)
			{
				LocalSyncList = SyncList;
				SyncList = null;
			}
			bool Result = LocalSyncList != null && LocalSyncList.Count > 0;
			for (int I = 0; Result && I < LocalSyncList.Count; I++)
			{
				SyncListEntry Entry = (SyncListEntry)LocalSyncList[I];
				try
				{
					Entry.SyncRec.FMethod();
				}
				catch (Exception E) when (Entry.Signal != null)
				{
					// A waiting caller gets the exception back through its thread's record.
					Entry.SyncRec.FThread.FSynchronize.FSynchronizeException = E;
				}
				finally
				{
					if (Entry.Signal != null)
						Entry.Signal.Set();
				}
			}
			return Result;
		}

		public static bool DelegatesEqual(Delegate A, Delegate B)
		{
			return object.Equals(A, B);
		}

		/// <summary>
		/// Makes the class known to the component reader by its name.
		/// </summary>
		public static void RegisterClass([TAliasType(typeof(ComponentClassRef))] TClass AClass)
		{
			Type T = AClass.InstanceType();
			FClasses[T.Name] = T;
		}

		public static Type GetClass(string AClassName)
		{
			Type Result;
			FClasses.TryGetValue(AClassName, out Result);
			return Result;
		}

		public static void RegisterIntegerConsts(Type AIntegerType, TIdentToInt AIdentToInt, TIntToIdent AIntToIdent)
		{
			FIdentToInts[AIntegerType] = AIdentToInt;
		}

		public static TIdentToInt FindIdentToInt(Type AIntegerType)
		{
			TIdentToInt Result;
			FIdentToInts.TryGetValue(AIntegerType, out Result);
			return Result;
		}

		/// <summary>
		/// The match ignores case.
		/// </summary>
		public static bool IdentToInt(string Ident, ref int Int, TIdentMapEntry[] Map)
		{
			foreach (TIdentMapEntry Entry in Map)
				if (string.Equals(Entry.Name, Ident, StringComparison.OrdinalIgnoreCase))
				{
					Int = Entry.Value;
					return true;
				}
			return false;
		}

		public static bool IntToIdent(int Int, ref string Ident, TIdentMapEntry[] Map)
		{
			foreach (TIdentMapEntry Entry in Map)
				if (Entry.Value == Int)
				{
					Ident = Entry.Name;
					return true;
				}
			return false;
		}

		public static void RegisterFindGlobalComponentProc(TFindGlobalComponent AFindGlobalComponent)
		{
			FFindGlobalComponents.Add(AFindGlobalComponent);
		}

		/// <summary>
		/// Asks each registered finder in turn, as for a reference to another form's component.
		/// </summary>
		public static Component FindGlobalComponent(string Name)
		{
			foreach (TFindGlobalComponent Find in FFindGlobalComponents)
			{
				Component Result = Find(Name);
				if (Result != null)
					return Result;
			}
			return null;
		}
	}
}
