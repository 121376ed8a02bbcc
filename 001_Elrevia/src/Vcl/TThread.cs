/*
 * Wraps a System.Threading.Thread in a Delphi-style thread object with suspend counting,
 * termination, a return value and calls onto the main thread. The constructor calls Initialize,
 * which builds a ThreadRunner whose ThreadProc runs Execute on the new thread, and either starts
 * the thread or leaves it for Resume. Synchronize and Queue put entries on the shared SyncList
 * under ThreadLock and wake the main thread, which runs them. Synchronize blocks the worker on an
 * event until then, while Queue does not. Dispose sets FTerminated, makes sure the thread can run,
 * waits for it and drops this thread's still-queued calls.
 */
namespace Elrevia.Vcl {
    using Elrevia.Delphi;
    using Elrevia.Vcl.Units;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    
    
    [TUnitName("Elrevia.Vcl.Classes")]
    public abstract class TThread : IDisposable {
        
        /// <summary>
        /// The runtime thread; Dispose sets it to null.
        /// </summary>
        internal Thread FHandle;
        
        internal bool FCreateSuspended;
        
        /// <summary>
        /// True once FHandle.Start has been called; Resume uses it to choose between Start and
        /// Thread.Resume.
        /// </summary>
        internal bool FStarted;
        
        /// <summary>
        /// Number of Resume calls still needed: 1 for a thread created suspended, plus one per
        /// Suspend.
        /// </summary>
        internal int FSuspendCount;
        
        internal bool FTerminated;
        
        internal bool FSuspended;
        
        internal bool FFreeOnTerminate;
        
        /// <summary>
        /// Set by ThreadRunner when ThreadProc ends; Dispose does not wait for a finished thread.
        /// </summary>
        internal bool FFinished;
        
        internal int FReturnValue;
        
        internal TNotifyEvent FOnTerminate;
        
        /// <summary>
        /// Record reused by every blocking Synchronize call of this thread. The static Synchronize
        /// reads its exception slot after the wait.
        /// </summary>
        internal TSynchronizeRecord FSynchronize;
        
        /// <summary>
        /// Exception that escaped Execute, stored by ThreadRunner and freed in Dispose.
        /// </summary>
        internal object FFatalException;
        
        protected internal bool Disposed_;
        
        protected internal abstract void Execute();
        
        /// <summary>
        /// Turns a caught object into an EThread, putting the exception's Message, or else its
        /// ToString, into the resource format string. A null argument does nothing.
        /// </summary>
        internal void ThreadError(object O) {
            if (O != null) {
                string Msg;
                if (O is System.Exception) {
                    Msg = (O as System.Exception).Message;
                }
                else {
                    Msg = O.ToString();
                }
                throw EThread.CreateFmt(EThread.ThreadErrorClass.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Elrevia.Vcl.Units.RTLConsts), "Elrevia.Vcl.RTLConsts:SThreadError"), new object[] {
                            Msg});
            }
        }
        
        internal void CallOnTerminate() {
            if (this.FOnTerminate != null) {
                this.FOnTerminate(this);
            }
        }
        
        /// <summary>
        /// Failures reading the runtime priority are reported through ThreadError, which raises
        /// EThread.
        /// </summary>
        internal TThreadPriority GetPriority() {
            TThreadPriority P;
            System.Threading.ThreadPriority HandlePriority;
            TThreadPriority Result;
            try {
                HandlePriority = this.FHandle.Priority;
                Result = TThreadPriority.tpNormal;
                P = TThreadPriority.tpLowest;
                do {
                    // Maps the runtime priority back to the matching entry of the Priorities
                    // table, scanning from tpLowest to tpHighest. If no entry matches, the result
                    // stays tpNormal.
                    if (Elrevia.Vcl.Units.Classes.Priorities[(int)P] == HandlePriority) {
                        Result = P;
                        break;
                    }
                    P = (TThreadPriority)((byte)P + 1);
                }
                while (P != TThreadPriority.tpTimeCritical);
            }
            catch (System.Exception E) {
                Elrevia.Delphi.Units.System.ExceptObject = E;
                Result = TThreadPriority.tpLowest;
                this.ThreadError(E);
                Elrevia.Delphi.Units.System.ExceptObject = null;
            }
            return Result;
        }
        
        internal void SetPriority(TThreadPriority Value) {
            try {
                // Priorities is indexed by the enum's ordinal, so each TThreadPriority value maps
                // to one runtime priority.
                this.FHandle.Priority = Elrevia.Vcl.Units.Classes.Priorities[(int)Value];
            }
            catch (System.Exception E) {
                Elrevia.Delphi.Units.System.ExceptObject = E;
                this.ThreadError(E);
                Elrevia.Delphi.Units.System.ExceptObject = null;
            }
        }
        
        /// <summary>
        /// Acts only on a change, so setting Suspended to true twice suspends once and adds only
        /// one to the count.
        /// </summary>
        internal void SetSuspended(bool Value) {
            if (Value != this.FSuspended) {
                if (Value) {
                    this.Suspend();
                }
                else {
                    this.Resume();
                }
            }
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        internal static void Synchronize(TThread.ThreadMetaClass Self, TSynchronizeRecord ASyncRec, [DefaultParameterValue(false)] bool QueueEvent) {
            SyncListEntry Entry = default(SyncListEntry);
            if (System.Object.Equals(System.Threading.Thread.CurrentThread, Elrevia.Delphi.Units.System.MainThread())) {
                ASyncRec.FMethod.Invoke();
            }
            else {
                if (!QueueEvent) {
                    Entry.Signal = new System.Threading.ManualResetEvent(false);
                }
                else {
                    Entry.Signal = null;
                }
                try {
                    System.Threading.Monitor.Enter(Elrevia.Vcl.Units.Classes.ThreadLock);
                    try {
                        Entry.Queued = QueueEvent;
                        // SyncList is created on first use. ThreadLock is held at this point, so
                        // two threads cannot both create it.
                        if (Elrevia.Vcl.Units.Classes.SyncList == null) {
                            Elrevia.Vcl.Units.Classes.SyncList = new TList();
                        }
                        Entry.SyncRec = ASyncRec;
                        // Lock order here is ThreadLock first, then SyncList.
                        System.Threading.Monitor.Enter(Elrevia.Vcl.Units.Classes.SyncList);
                        try {
                            Elrevia.Vcl.Units.Classes.SyncList.Add(Entry);
                        }
                        finally {
                            System.Threading.Monitor.Exit(Elrevia.Vcl.Units.Classes.SyncList);
                        }
                        Elrevia.Vcl.Units.Classes.SignalSyncEvent();
                        if (Elrevia.Vcl.Units.Classes.WakeMainThread != null) {
                            Elrevia.Vcl.Units.Classes.WakeMainThread(Entry.SyncRec.FThread);
                        }
                        if (!QueueEvent) {
                            // ThreadLock is released for the wait so the main thread can take it
                            // while it works through SyncList. It is entered again afterwards so
                            // the outer finally's Exit stays balanced.
                            System.Threading.Monitor.Exit(Elrevia.Vcl.Units.Classes.ThreadLock);
                            try {
                                Entry.Signal.WaitOne();
                            }
                            finally {
                                System.Threading.Monitor.Enter(Elrevia.Vcl.Units.Classes.ThreadLock);
                            }
                        }
                    }
                    finally {
                        System.Threading.Monitor.Exit(Elrevia.Vcl.Units.Classes.ThreadLock);
                    }
                }
                finally {
                    if (!QueueEvent) {
                        // Only a blocking call created an event, so only it closes one.
                        Entry.Signal.Close();
                    }
                }
                if (!QueueEvent 
                            && ASyncRec.FThread.FSynchronize.FSynchronizeException != null) {
                    // An exception raised while the main thread ran the method is thrown again on
                    // the calling thread. The records travel by value, so CheckSynchronize keeps
                    // it in the thread's own record.
                    throw (System.Exception)ASyncRec.FThread.FSynchronize.FSynchronizeException;
                }
            }
        }
        
        protected internal virtual void Initialize() {
            // One runner per thread object. The runtime thread's entry point is the runner's
            // ThreadProc, which calls back into Execute.
            ThreadRunner Runner = new ThreadRunner(this);
            this.FHandle = new Thread(new ThreadStart(Runner.ThreadProc));
            // A suspended-at-creation thread is only built here. Its count of 1 lets one Resume
            // call start it. Any other starts here, before a subclass's constructor body runs, so a
            // subclass whose Execute reads fields it sets is created suspended and resumes itself.
            if (!this.FCreateSuspended) {
                this.FStarted = true;
                this.FHandle.Start();
            }
            else {
                this.FSuspendCount = 1;
            }
        }
        
        /// <summary>
        /// ThreadRunner calls this on the worker thread after Execute. The handler itself runs on
        /// the main thread, and the worker waits for it.
        /// </summary>
        protected internal virtual void DoTerminate() {
            if (this.FOnTerminate != null) {
                this.Synchronize(new TThreadMethod(this.CallOnTerminate));
            }
        }
        
        /// <summary>
        /// Builds a fresh local record instead of reusing FSynchronize, so a queued call does not
        /// share a record with a blocking Synchronize of the same thread.
        /// </summary>
        protected internal void Queue(TThreadMethod AMethod) {
            TSynchronizeRecord SyncRec;
            SyncRec.FThread = this;
            SyncRec.FSynchronizeException = null;
            SyncRec.FMethod = AMethod;
            TThread.Synchronize(TObjectHelper.ClassType(this) as TThread.ThreadMetaClass, SyncRec, true);
        }
        
        protected internal void Synchronize(TThreadMethod Method) {
            // The exception slot is cleared first, so an exception from an earlier call is not
            // thrown again after this one.
            this.FSynchronize.FThread = this;
            this.FSynchronize.FSynchronizeException = null;
            this.FSynchronize.FMethod = Method;
            TThread.Synchronize(TObjectHelper.ClassType(this) as TThread.ThreadMetaClass, this.FSynchronize, false);
        }
        
        protected internal int ReturnValue {
            get {
                return this.FReturnValue;
            }
            set {
                this.FReturnValue = value;
            }
        }
        
        protected internal bool Terminated {
            get {
                return this.FTerminated;
            }
        }
        
        public TThread(bool CreateSuspended)
                : 
                base() {
            // Both fields are set before Initialize, which reads FCreateSuspended.
            this.FSuspended = CreateSuspended;
            this.FCreateSuspended = CreateSuspended;
            this.Initialize();
        }
        
        /// <summary>
        /// FStarted and FFinished decide whether there is a running thread to stop, so a thread
        /// that was never started is not waited for. Queued calls that still name this thread are
        /// removed afterwards, so the main thread does not run them on a disposed object.
        /// </summary>
        public virtual void Dispose() {
            if (!this.Disposed_) {
                if (this.FHandle != null 
                            && this.FStarted && !this.FFinished) {
                    this.Terminate();
                    // A thread that is not alive yet, or suspended, is resumed so it can run, see
                    // Terminated and end; otherwise WaitFor would block forever. Each Suspend
                    // takes its own Resume.
                    if (!this.FHandle.IsAlive) {
                        this.Resume();
                    }
                    while (this.FSuspended) {
                        this.Resume();
                    }
                    this.WaitFor();
                }
                TThread.RemoveQueuedEvents(TObjectHelper.ClassType(this) as TThread.ThreadMetaClass, this, null);
                this.FHandle = null;
                TObjectHelper.Free(this.FFatalException);
                this.Disposed_ = true;
            }
        }
        
        /// <summary>
        /// A count of zero makes this a no-op. When the count drops to zero, the thread is started
        /// the first time and resumed after that. A thread created suspended has count 1, so its
        /// first Resume starts it. After two Suspend calls, the first Resume leaves the count at 1
        /// and the thread stays suspended.
        /// </summary>
        public void Resume() {
            if (this.FSuspendCount > 0) {
                System.Threading.Monitor.Enter(this);
                try {
                    this.FSuspendCount = this.FSuspendCount - 1;
                    if (this.FSuspendCount == 0) {
                        if (!this.FStarted) {
                            this.FHandle.Start();
                            this.FStarted = true;
                        }
                        else {
                            this.FHandle.Resume();
                        }
                        this.FSuspended = false;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        public void Suspend() {
            // FSuspended is saved so a failed Thread.Suspend can put it back. The counter is
            // raised under the monitor, and the thread is suspended outside it.
            bool OldSuspended = this.FSuspended;
            try {
                System.Threading.Monitor.Enter(this);
                try {
                    this.FSuspended = true;
                    this.FSuspendCount = this.FSuspendCount + 1;
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
                this.FHandle.Suspend();
            }
            catch (System.Exception E) {
                Elrevia.Delphi.Units.System.ExceptObject = E;
                this.FSuspended = OldSuspended;
                this.ThreadError(E);
                Elrevia.Delphi.Units.System.ExceptObject = null;
            }
        }
        
        public void Terminate() {
            this.FTerminated = true;
        }
        
        /// <summary>
        /// Passing -1 asks for an unbounded wait.
        /// </summary>
        public uint WaitFor() {
            uint Result = 0;
            this.WaitFor(-1, ref Result);
            return Result;
        }
        
        /// <summary>
        /// Returns true once the thread has ended and copies FReturnValue into ReturnValue. On
        /// timeout it returns false and leaves ReturnValue as it was.
        /// </summary>
        public bool WaitFor(int TimeOut, ref uint ReturnValue) {
            bool Result = false;
            try {
                // An unbounded wait on the main thread does not just Join. It alternates 500 ms
                // joins with 500 ms waits on SyncEvent and runs CheckSynchronize when that fires.
                // A worker blocked in Synchronize, such as DoTerminate calling OnTerminate, can
                // then finish instead of waiting on a main thread that is itself waiting on it.
                if (TimeOut == -1 
                            && System.Object.Equals(System.Threading.Thread.CurrentThread, Elrevia.Delphi.Units.System.MainThread())) {
                    while (true) {
                        Result = this.FHandle.Join(500);
                        if (Result) {
                            ReturnValue = (uint)this.FReturnValue;
                            Elrevia.Delphi.Units.System.ExceptObject = null;
                            break;
                        }
                        if (Elrevia.Vcl.Units.Classes.SyncEvent.WaitOne(500, true)) {
                            Elrevia.Vcl.Units.Classes.CheckSynchronize(0);
                        }
                    }
                }
                else {
                    Result = this.FHandle.Join(TimeOut);
                    if (Result) {
                        ReturnValue = (uint)this.FReturnValue;
                    }
                }
            }
            catch (System.Exception E) {
                Elrevia.Delphi.Units.System.ExceptObject = E;
                this.ThreadError(E);
                Elrevia.Delphi.Units.System.ExceptObject = null;
            }
            return Result;
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static void Queue(TThread.ThreadMetaClass Self, TThread AThread, TThreadMethod AMethod) {
            if (AThread != null) {
                AThread.Queue(AMethod);
            }
            else {
                TSynchronizeRecord SyncRec;
                SyncRec.FThread = null;
                SyncRec.FSynchronizeException = null;
                SyncRec.FMethod = AMethod;
                TThread.Synchronize(Self, SyncRec, true);
            }
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static void RemoveQueuedEvents(TThread.ThreadMetaClass Self, TThread AThread, TThreadMethod AMethod) {
            System.Threading.Monitor.Enter(Elrevia.Vcl.Units.Classes.ThreadLock);
            try {
                if (Elrevia.Vcl.Units.Classes.SyncList != null) {
                    // Walks from the end so Delete does not shift entries not yet visited: with
                    // four entries, deleting index 2 moves only index 3, which was already
                    // checked.
                    int I = Elrevia.Vcl.Units.Classes.SyncList.Count - 1;
                    if (I >= 0) {
                        do {
                            SyncListEntry Entry = (SyncListEntry)Elrevia.Vcl.Units.Classes.SyncList[I];
                            if (Entry.Signal == null 
                                        && ((AThread != null 
                                        && System.Object.Equals(Entry.SyncRec.FThread, AThread)) 
                                        || (AMethod != null 
                                        && AMethod.Equals(Entry.SyncRec.FMethod)))) {
                                Elrevia.Vcl.Units.Classes.SyncList.Delete(I);
                            }
                            I = I - 1;
                        }
                        while (I != -1);
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(Elrevia.Vcl.Units.Classes.ThreadLock);
            }
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static void StaticQueue(TThread.ThreadMetaClass Self, TThread AThread, TThreadMethod AMethod) {
            TThread.Queue(Self, AThread, AMethod);
        }
        
        [Browsable(false)]
        public object FatalException {
            get {
                return this.FFatalException;
            }
        }
        
        [Browsable(false)]
        public bool FreeOnTerminate {
            get {
                return this.FFreeOnTerminate;
            }
            set {
                this.FFreeOnTerminate = value;
            }
        }
        
        [Browsable(false)]
        public Thread Handle {
            get {
                return this.FHandle;
            }
        }
        
        [Browsable(false)]
        public TThreadPriority Priority {
            get {
                return this.GetPriority();
            }
            set {
                this.SetPriority(value);
            }
        }
        
        [Browsable(false)]
        public bool Suspended {
            get {
                return this.FSuspended;
            }
            set {
                this.SetSuspended(value);
            }
        }
        
        /// <summary>
        /// Synchronized locks on the instance, so reads and writes of the handler are serialized.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnTerminate() {
            return this.FOnTerminate;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnTerminate(TNotifyEvent Value) {
            this.FOnTerminate = Value;
        }
        
        /// <summary>
        /// Holds a single handler: add replaces it rather than combining, and remove clears it
        /// whatever handler is passed.
        /// </summary>
        [Browsable(false)]
        public event TNotifyEvent OnTerminate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.set_OnTerminate(value);
            }
            remove {
                this.set_OnTerminate(null);
            }
        }
        
        /// <summary>
        /// Free and the class-information members below forward to TObjectHelper.
        /// </summary>
        public void Free() {
            TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(Elrevia.Delphi.TClass))]
        public Elrevia.Delphi.TClass ClassType() {
            return TObjectHelper.@ClassType(this);
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static string ClassName(TThread.ThreadMetaClass Self) {
            return TObjectHelper.ClassName(Self);
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static bool ClassNameIs(TThread.ThreadMetaClass Self, [In()] string Name) {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        [return: TAliasType(typeof(Elrevia.Delphi.TClass))]
        public static Elrevia.Delphi.TClass ClassParent(TThread.ThreadMetaClass Self) {
            return TObjectHelper.ClassParent(Self);
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static Type ClassInfo(TThread.ThreadMetaClass Self) {
            return TObjectHelper.ClassInfo(Self);
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static bool InheritsFrom(TThread.ThreadMetaClass Self, Elrevia.Delphi.TClass AClass) {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static MemberInfo MethodAddress(TThread.ThreadMetaClass Self, [In()] string AName) {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static string MethodName(TThread.ThreadMetaClass Self, MemberInfo ACode) {
            return TObjectHelper.MethodName(Self, ACode);
        }
        
        public object FieldAddress([In()] string AName) {
            return TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }
        
        /// <summary>
        /// Runs the Classes unit's class constructor first, so the shared state used here, such as
        /// ThreadLock and Priorities, is set up before this class runs.
        /// </summary>
        static TThread() {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Classes).TypeHandle);
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class ThreadMetaClass : Elrevia.Delphi.TClass {

            public static Elrevia.Vcl.TThread.ThreadMetaClass Instance;

            public ThreadMetaClass() : 
                    base() {
                this.FInstanceTypeHandle = typeof(TThread).TypeHandle;
            }

            static ThreadMetaClass() {
                Elrevia.Vcl.TThread.ThreadMetaClass.Instance = new Elrevia.Vcl.TThread.ThreadMetaClass();
                RuntimeHelpers.RunClassConstructor(typeof(TThread).TypeHandle);
            }
            
            /// <summary>
            /// TThread is abstract, so the base metaclass creates nothing and returns null.
            /// </summary>
            public virtual object Create(bool CreateSuspended) {
                return null;
            }
        }
    }
}
