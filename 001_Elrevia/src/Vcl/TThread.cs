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
        
        internal Thread FHandle;
        
        internal bool FCreateSuspended;
        
        internal bool FStarted;
        
        internal int FSuspendCount;
        
        internal bool FTerminated;
        
        internal bool FSuspended;
        
        internal bool FFreeOnTerminate;
        
        internal bool FFinished;
        
        internal int FReturnValue;
        
        internal TNotifyEvent FOnTerminate;
        
        internal TSynchronizeRecord FSynchronize;
        
        internal object FFatalException;
        
        protected internal bool Disposed_;
        
        protected internal abstract void Execute();
        
        internal void ThreadError(object O) {
            if ((O != null)) {
                string b;
                if ((O is System.Exception)) {
                    b = (O as System.Exception).Message;
                }
                else {
                    b = O.ToString();
                }
                throw EThread.CreateFmt(EThread.ThreadErrorClass.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Elrevia.Vcl.Units.RTLConsts), "Elrevia.Vcl.RTLConsts:SThreadError"), new object[] {
                            b});
            }
        }
        
        internal void CallOnTerminate() {
            if ((this.FOnTerminate != null)) {
                this.FOnTerminate(this);
            }
        }
        
        internal TThreadPriority GetPriority() {
            TThreadPriority b;
            System.Threading.ThreadPriority d;
            TThreadPriority f;
            try {
                d = this.FHandle.Priority;
                f = TThreadPriority.tpNormal;
                b = TThreadPriority.tpLowest;
                do {
                    // Maps the runtime priority back to the matching entry of the Priorities
                    // table, scanning from tpLowest to tpHighest. If no entry matches, the result
                    // stays tpNormal.
                    if ((Elrevia.Vcl.Units.Classes.Priorities[((int)(b))] == d)) {
                        f = b;
                        break;
                    }
                    b = (((TThreadPriority)((((byte)(b)) 
                                    + 1))));
                }
                while ((b != TThreadPriority.tpTimeCritical));
            }
            catch (System.Exception g) {
                Elrevia.Delphi.Units.System.ExceptObject = g;
                System.Exception h;
                h = g;
                // tpLowest is only a fallback: ThreadError throws whenever it is given an
                // exception.
                f = TThreadPriority.tpLowest;
                this.ThreadError(h);
                Elrevia.Delphi.Units.System.ExceptObject = null;
            }
            return f;
        }
        
        internal void SetPriority(TThreadPriority Value) {
            try {
                this.FHandle.Priority = Elrevia.Vcl.Units.Classes.Priorities[((int)(Value))];
            }
            catch (System.Exception b) {
                Elrevia.Delphi.Units.System.ExceptObject = b;
                System.Exception c;
                c = b;
                this.ThreadError(c);
                Elrevia.Delphi.Units.System.ExceptObject = null;
            }
        }
        
        internal void SetSuspended(bool Value) {
            if ((Value != this.FSuspended)) {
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
            SyncListEntry g = default(SyncListEntry);
            if (System.Object.Equals(System.Threading.Thread.CurrentThread, Elrevia.Delphi.Units.System.MainThread())) {
                ASyncRec.FMethod.Invoke();
            }
            else {
                if (!QueueEvent) {
                    g.Signal = new System.Threading.ManualResetEvent(false);
                }
                else {
                    g.Signal = null;
                }
                try {
                    System.Threading.Monitor.Enter(Elrevia.Vcl.Units.Classes.ThreadLock);
                    try {
                        g.Queued = QueueEvent;
                        if ((Elrevia.Vcl.Units.Classes.SyncList == null)) {
                            Elrevia.Vcl.Units.Classes.SyncList = new TList();
                        }
                        g.SyncRec = ASyncRec;
                        System.Threading.Monitor.Enter(Elrevia.Vcl.Units.Classes.SyncList);
                        try {
                            Elrevia.Vcl.Units.Classes.SyncList.Add(g);
                        }
                        finally {
                            System.Threading.Monitor.Exit(Elrevia.Vcl.Units.Classes.SyncList);
                        }
                        Elrevia.Vcl.Units.Classes.SignalSyncEvent();
                        if ((Elrevia.Vcl.Units.Classes.WakeMainThread != null)) {
                            Elrevia.Vcl.Units.Classes.WakeMainThread(g.SyncRec.FThread);
                        }
                        if (!QueueEvent) {
                            // ThreadLock is released during the wait so the main thread can take
                            // it to process SyncList. It is taken again before the outer finally
                            // releases it, keeping Enter and Exit paired.
                            System.Threading.Monitor.Exit(Elrevia.Vcl.Units.Classes.ThreadLock);
                            try {
                                g.Signal.WaitOne();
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
                        g.Signal.Close();
                    }
                }
                if ((!QueueEvent 
                            && (ASyncRec.FThread.FSynchronize.FSynchronizeException != null))) {
                    // An exception raised while the main thread ran the method is thrown again on
                    // the calling thread. The records travel by value, so CheckSynchronize keeps
                    // it in the thread's own record.
                    throw ((System.Exception)(ASyncRec.FThread.FSynchronize.FSynchronizeException));
                }
            }
        }
        
        protected internal virtual void Initialize() {
            ThreadRunner b;
            b = new ThreadRunner(this);
            this.FHandle = new Thread(new ThreadStart(b.ThreadProc));
            // A suspended-at-creation thread is only built here. Its count of 1 lets one Resume
            // call start it. Any other starts here, before a subclass's constructor body runs, so a
            // subclass whose Execute reads fields it sets is created suspended and resumes itself.
            if (!this.FCreateSuspended) {
                this.FStarted = true;
                this.FHandle.Start();
            }
            else {
                // Resume starts the thread when this count falls to zero.
                this.FSuspendCount = 1;
            }
        }
        
        protected internal virtual void DoTerminate() {
            if ((this.FOnTerminate != null)) {
                this.Synchronize(new TThreadMethod(this.CallOnTerminate));
            }
        }
        
        protected internal void Queue(TThreadMethod AMethod) {
            TSynchronizeRecord b;
            b.FThread = this;
            b.FSynchronizeException = null;
            b.FMethod = AMethod;
            TThread.Synchronize(TObjectHelper.ClassType(this) as TThread.ThreadMetaClass, b, true);
        }
        
        protected internal void Synchronize(TThreadMethod Method) {
            this.FSynchronize.FThread = this;
            this.FSynchronize.FSynchronizeException = null;
            this.FSynchronize.FMethod = Method;
            // FSynchronize is one record per thread and is reused by each Synchronize call. This
            // works because each call blocks until the main thread has run it.
            TThread.Synchronize(TObjectHelper.ClassType(this) as TThread.ThreadMetaClass, this.FSynchronize, false);
        }
        
        protected internal int ReturnValue {
            get {
                int b;
                b = this.FReturnValue;
                return b;
            }
            set {
                this.FReturnValue = value;
            }
        }
        
        protected internal bool Terminated {
            get {
                bool b;
                b = this.FTerminated;
                return b;
            }
        }
        
        public TThread(bool CreateSuspended)
                : 
                base() {
            this.FSuspended = CreateSuspended;
            this.FCreateSuspended = CreateSuspended;
            this.Initialize();
        }
        
        public virtual void Dispose() {
            if (!this.Disposed_) {
                if (((this.FHandle != null) 
                            && (this.FStarted && !this.FFinished))) {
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
                // Only queued calls with no signal for this thread are removed; blocking
                // Synchronize calls stay in SyncList.
                TThread.RemoveQueuedEvents(TObjectHelper.ClassType(this) as TThread.ThreadMetaClass, this, null);
                this.FHandle = null;
                TObjectHelper.Free(this.FFatalException);
                this.Disposed_ = true;
            }
        }
        
        public void Resume() {
            // Extra Resume calls while the count is zero do nothing, and Suspend calls must be
            // balanced by the same number of Resume calls.
            if ((this.FSuspendCount > 0)) {
                System.Threading.Monitor.Enter(this);
                try {
                    this.FSuspendCount = (this.FSuspendCount - 1);
                    if ((this.FSuspendCount == 0)) {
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
            bool b;
            b = this.FSuspended;
            try {
                System.Threading.Monitor.Enter(this);
                try {
                    this.FSuspended = true;
                    this.FSuspendCount = (this.FSuspendCount + 1);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
                this.FHandle.Suspend();
            }
            catch (System.Exception d) {
                Elrevia.Delphi.Units.System.ExceptObject = d;
                System.Exception e;
                e = d;
                // On failure the earlier Suspended value comes back. The count was already
                // increased and is not decreased.
                this.FSuspended = b;
                this.ThreadError(e);
                Elrevia.Delphi.Units.System.ExceptObject = null;
            }
        }
        
        public void Terminate() {
            this.FTerminated = true;
        }
        
        public uint WaitFor() {
            uint b = 0;
            this.WaitFor(-1, ref b);
            return b;
        }
        
        public bool WaitFor(int TimeOut, ref uint ReturnValue) {
            bool b;
            b = false;
            try {
                // An unbounded wait on the main thread joins in 500 ms slices and processes
                // pending Synchronize calls between them. A plain Join would deadlock against a
                // worker blocked in Synchronize.
                if (((TimeOut == -1) 
                            && System.Object.Equals(System.Threading.Thread.CurrentThread, Elrevia.Delphi.Units.System.MainThread()))) {
                    while (true) {
                        b = this.FHandle.Join(500);
                        if (b) {
                            ReturnValue = ((uint)(this.FReturnValue));
                            Elrevia.Delphi.Units.System.ExceptObject = null;
                            break;
                        }
                        if (Elrevia.Vcl.Units.Classes.SyncEvent.WaitOne(500, true)) {
                            Elrevia.Vcl.Units.Classes.CheckSynchronize(0);
                        }
                    }
                }
                else {
                    b = this.FHandle.Join(TimeOut);
                    if (b) {
                        ReturnValue = ((uint)(this.FReturnValue));
                    }
                }
            }
            catch (System.Exception d) {
                Elrevia.Delphi.Units.System.ExceptObject = d;
                System.Exception e;
                e = d;
                this.ThreadError(e);
                Elrevia.Delphi.Units.System.ExceptObject = null;
            }
            return b;
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static void Queue(TThread.ThreadMetaClass Self, TThread AThread, TThreadMethod AMethod) {
            if ((AThread != null)) {
                AThread.Queue(AMethod);
            }
            else {
                TSynchronizeRecord b;
                b.FThread = null;
                b.FSynchronizeException = null;
                b.FMethod = AMethod;
                TThread.Synchronize(Self, b, true);
            }
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static void RemoveQueuedEvents(TThread.ThreadMetaClass Self, TThread AThread, TThreadMethod AMethod) {
            System.Threading.Monitor.Enter(Elrevia.Vcl.Units.Classes.ThreadLock);
            try {
                if ((Elrevia.Vcl.Units.Classes.SyncList != null)) {
                    int b;
                    b = (Elrevia.Vcl.Units.Classes.SyncList.Count - 1);
                    if ((b >= 0)) {
                        do {
                            SyncListEntry d;
                            d = (SyncListEntry)(Elrevia.Vcl.Units.Classes.SyncList[b]);
                            // Only queued entries, those with no Signal, may be removed. Deleting
                            // a blocking entry would leave its caller waiting forever. Walking
                            // from the end keeps indices valid after Delete.
                            if ((d.Signal == null) 
                                        && (((AThread != null) 
                                        && System.Object.Equals(d.SyncRec.FThread, AThread)) 
                                        || ((AMethod != null) 
                                        && ((object)AMethod).Equals(d.SyncRec.FMethod)))) {
                                Elrevia.Vcl.Units.Classes.SyncList.Delete(b);
                            }
                            b = (b - 1);
                        }
                        while ((b != -1));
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
                object b;
                b = this.FFatalException;
                return b;
            }
        }
        
        [Browsable(false)]
        public bool FreeOnTerminate {
            get {
                bool b;
                b = this.FFreeOnTerminate;
                return b;
            }
            set {
                this.FFreeOnTerminate = value;
            }
        }
        
        [Browsable(false)]
        public Thread Handle {
            get {
                Thread b;
                b = this.FHandle;
                return b;
            }
        }
        
        [Browsable(false)]
        public TThreadPriority Priority {
            get {
                TThreadPriority b;
                b = this.GetPriority();
                return b;
            }
            set {
                this.SetPriority(value);
            }
        }
        
        [Browsable(false)]
        public bool Suspended {
            get {
                bool b;
                b = this.FSuspended;
                return b;
            }
            set {
                this.SetSuspended(value);
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnTerminate() {
            TNotifyEvent b;
            b = this.FOnTerminate;
            return b;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnTerminate(TNotifyEvent Value) {
            this.FOnTerminate = Value;
        }
        
        [Browsable(false)]
        public event TNotifyEvent OnTerminate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.set_OnTerminate(value);
            }
            remove {
                // Only one handler is kept. Adding replaces it, and removing clears it whichever
                // handler is passed.
                this.set_OnTerminate(((TNotifyEvent)(null)));
            }
        }
        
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
            
            public virtual object Create(bool CreateSuspended) {
                object b = null;
                return b;
            }
        }
    }
}
