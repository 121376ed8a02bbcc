/*
 * Runs a background loop that shows hint windows one at a time. It fades the current window in,
 * keeps it visible while its parent reports ShowingHint, then fades it out and frees it. Callers
 * hand windows over through QueHintWindow into a locked list, and the worker takes the newest one.
 * At every 20 ms step it checks whether a newer window has arrived; if so it frees the older ones
 * and switches at once. Painting and freeing go through Synchronize so they run on the main
 * thread, and between hints the worker sleeps on FWaitEvent until ResumeWork or Dispose wakes it.
 */
namespace Elrevia.Vcl {
    using Elrevia.Delphi;
    using Elrevia.Vcl.Units;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    
    
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TCustomHintShowHideThread : TThread {
        
        /// <summary>
        /// Windows waiting to be shown, oldest first; index 0 is the window the worker is handling.
        /// It is read and changed only between LockList and UnlockList, because callers add to it
        /// while the worker reads its Count and removes from it.
        /// </summary>
        internal TThreadList FHintWindowQueue;
        
        /// <summary>
        /// Gets ShowAnotherHint when a newer window replaces the current one, and its FWorkComplete
        /// flag decides whether the worker waits on FWaitEvent after a pass.
        /// </summary>
        internal TCustomHint FHintObject;
        
        internal bool FHideHint;
        
        /// <summary>
        /// Loop condition of Execute. Dispose clears it before it wakes the worker, so the worker
        /// leaves its loop at the next test.
        /// </summary>
        internal bool FActive;
        
        /// <summary>
        /// Tick count taken when the window reached full alpha; the HideAfter check measures
        /// elapsed milliseconds from it.
        /// </summary>
        internal uint FDisplayTime;
        
        /// <summary>
        /// Set by ResumeWork and waited on by Execute between passes; Execute resets it itself
        /// after each wait.
        /// </summary>
        internal TEvent FWaitEvent;
        
        /// <summary>
        /// Appends without a duplicate check. A queue count above one afterwards is what the worker
        /// takes as the signal to drop the window it shows and switch to this one.
        /// </summary>
        internal void QueHintWindow(TCustomHintWindow Value) {
            this.FHintWindowQueue.Add(Value);
        }
        
        /// <summary>
        /// Passing true to the base keeps the new thread from running Execute before the event,
        /// queue and flags below are set.
        /// </summary>
        public TCustomHintShowHideThread(TCustomHintWindow Hint, TCustomHint HintObject)
                : 
                base(true) {
            this.FWaitEvent = new TEvent(false);
            this.FHintWindowQueue = new TThreadList();
            this.FHintWindowQueue.Duplicates = TDuplicates.dupAccept;
            this.QueHintWindow(Hint);
            this.FHideHint = false;
            this.FActive = true;
            this.FHintObject = HintObject;
            // Started only now: Execute reads the fields set above.
            this.Resume();
        }
        
        /// <summary>
        /// Order matters. FActive is cleared and the event set so that a worker blocked in its wait
        /// leaves its loop. base.Dispose then waits for the thread to end. Only after that are the
        /// queued windows, the list and the event freed, since Execute uses all three until it
        /// returns.
        /// </summary>
        public override void Dispose() {
            if (!this.Disposed_) {
                TList Queue;
                int I;
                int Limit;
                this.FActive = false;
                this.ResumeWork();
                base.Dispose();
                // Windows still queued here were never freed by the worker, so they are freed
                // under the list lock before the list itself goes.
                Queue = this.FHintWindowQueue.LockList();
                try {
                    I = 0;
                    Limit = (Queue.Count - 1);
                    if (I <= Limit) {
                        Limit = (Limit + 1);
                        do {
                            TObjectHelper.Free(Queue[I]);
                            I = (I + 1);
                        }
                        while (I != Limit);
                    }
                }
                finally {
                    this.FHintWindowQueue.UnlockList();
                }
                this.FHintWindowQueue.Clear();
                this.FHintWindowQueue.Free();
                this.FWaitEvent.Free();
                this.Disposed_ = true;
            }
        }
        
        /// <summary>
        /// Wakes the worker from its wait between passes. Called while the worker is busy, it
        /// leaves the event set, so the worker's next wait returns at once.
        /// </summary>
        public void ResumeWork() {
            this.FWaitEvent.SetEvent();
        }
        
        /// <summary>
        /// Each outer pass takes the newest queued window, shows and hides it, and frees it. It
        /// then waits for ResumeWork, or loops straight back to the FActive test when
        /// HintObject.FWorkComplete is set or the application has terminated. An empty queue gives
        /// a null window and skips to that wait.
        /// </summary>
        protected internal override void Execute() {
            while (this.FActive) {
                TCustomHintWindow Window;
                int Step;
                bool Switched;
                TCustomHint HintObject;
                bool FadeIn = true;
                Window = TCustomHintShowHideThread.GetCurHintWindow(this);
                HintObject = this.FHintObject;
                if (Window != null) {
                    try {
                        if (Window.HandleAllocated()) {
                            // Sets the alpha argument to 0 before the delay; this is the value the
                            // fade-in then raises step by step.
                            Elrevia.Vcl.Units.Forms.SetLayeredWindowAttributes.Invoke(Window.Handle, 65280u, 0, 3u);
                        }
                        // Waits the parent's Delay in milliseconds. If the parent stopped showing
                        // the hint meanwhile, the window is freed without being shown.
                        System.Threading.Thread.Sleep((int)Window.HintParent.Delay);
                        if (Window.HintParent.ShowingHint) {
                            // A switch to a newer window, or a fade-out that finds more windows
                            // queued, goes round this loop again. Only a full fade-out with
                            // exactly one window left ends it.
                            while (true) {
                                Switched = false;
                                if (Window.HandleAllocated()) {
                                    // Synchronize blocks until the main thread has run Paint, so
                                    // the window is drawn before ShowWindow.
                                    this.Synchronize(new TThreadMethod(Window.Paint));
                                    Elrevia.Vcl.Units.Windows.ShowWindow(Window.Handle, 4);
                                }
                                // Only the first window of a pass fades in; a window switched in
                                // later starts at full alpha below.
                                if (FadeIn) {
                                    FadeIn = false;
                                    // Alpha goes up by a tenth of 255 per step: step 1 gives 25.5
                                    // before Trunc, step 10 gives 255. Ten steps of 20 ms take about
                                    // 200 ms.
                                    Step = 1;
                                    do {
                                        TList Queue;
                                        int Count;
                                        if (Window.HandleAllocated()) {
                                            Elrevia.Vcl.Units.Forms.SetLayeredWindowAttributes.Invoke(Window.Handle, 65280u, (byte)Elrevia.Delphi.Units.System.Trunc(Step / 10d * 255d), 3u);
                                        }
                                        Queue = this.FHintWindowQueue.LockList();
                                        try {
                                            Count = Queue.Count;
                                        }
                                        finally {
                                            this.FHintWindowQueue.UnlockList();
                                        }
                                        // A count above one means a newer window is waiting behind
                                        // this one. GetCurHintWindow frees the older ones and
                                        // returns the newest, so Window must not be used as the old
                                        // window after this.
                                        if (Count > 1) {
                                            Window = TCustomHintShowHideThread.GetCurHintWindow(this);
                                            Switched = true;
                                            HintObject.ShowAnotherHint();
                                            break;
                                        }
                                        System.Threading.Thread.Sleep(20);
                                        Step = (Step + 1);
                                    }
                                    while (Step != 11);
                                }
                                if (!Switched) {
                                    // Taken after the fade-in, so HideAfter counts from full
                                    // visibility, not from the start of the delay.
                                    this.FDisplayTime = Elrevia.Vcl.Units.Windows.GetTickCount();
                                    if (Window.HandleAllocated()) {
                                        Elrevia.Vcl.Units.Forms.SetLayeredWindowAttributes.Invoke(Window.Handle, 65280u, 255, 3u);
                                    }
                                    // Polls every 20 ms for as long as the parent shows the hint,
                                    // checking both for a newer window and for the HideAfter
                                    // timeout.
                                    while (Window.HintParent.ShowingHint) {
                                        int HideAfter;
                                        TList Queue;
                                        int Count;
                                        System.Threading.Thread.Sleep(20);
                                        Queue = this.FHintWindowQueue.LockList();
                                        try {
                                            Count = Queue.Count;
                                        }
                                        finally {
                                            this.FHintWindowQueue.UnlockList();
                                        }
                                        if (Count > 1) {
                                            Window = TCustomHintShowHideThread.GetCurHintWindow(this);
                                            Switched = true;
                                            HintObject.ShowAnotherHint();
                                            break;
                                        }
                                        // A HideAfter of -1 turns the timeout off. Otherwise the
                                        // elapsed time uses unsigned tick arithmetic, which stays
                                        // right when the tick counter wraps: with FDisplayTime
                                        // 4294967000 and a current tick of 200 the difference is
                                        // 496. With HideAfter 2500 and display at tick 10000, a
                                        // check at 12520 sees 2520 and calls HideHint.
                                        HideAfter = Window.HintParent.HideAfter;
                                        if (-1 != HideAfter
                                                    && (uint)HideAfter < Elrevia.Vcl.Units.Windows.GetTickCount() - this.FDisplayTime) {
                                            // The loop does not break here; it keeps polling and
                                            // leaves only when ShowingHint reads false.
                                            Window.HintParent.HideHint();
                                        }
                                    }
                                    if (!Switched) {
                                        // Fade-out counts Step from 10 to 0, eleven steps, ending at
                                        // alpha zero.
                                        Step = 10;
                                        do {
                                            TList Queue;
                                            int Count;
                                            if (Window.HandleAllocated()) {
                                                Elrevia.Vcl.Units.Forms.SetLayeredWindowAttributes.Invoke(Window.Handle, 65280u, (byte)Elrevia.Delphi.Units.System.Trunc(Step / 10d * 255d), 3u);
                                            }
                                            Queue = this.FHintWindowQueue.LockList();
                                            try {
                                                Count = Queue.Count;
                                            }
                                            finally {
                                                this.FHintWindowQueue.UnlockList();
                                            }
                                            if (Count > 1) {
                                                Window = TCustomHintShowHideThread.GetCurHintWindow(this);
                                                Switched = true;
                                                HintObject.ShowAnotherHint();
                                                break;
                                            }
                                            System.Threading.Thread.Sleep(20);
                                            Step = (Step - 1);
                                        }
                                        while (Step != -1);
                                        if (!Switched) {
                                            TList Queue;
                                            int Count;
                                            Queue = this.FHintWindowQueue.LockList();
                                            try {
                                                Count = Queue.Count;
                                            }
                                            finally {
                                                this.FHintWindowQueue.UnlockList();
                                            }
                                            // Count 1 means only this window remains, so the show
                                            // loop ends and the finally frees it. A larger count
                                            // means a window arrived after the last fade step's
                                            // check, and the loop goes round again without a
                                            // fade-in.
                                            if (Count == 1) {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally {
                        TList Queue;
                        // Frees the window on the main thread, then deletes index 0, which is this
                        // window. GetCurHintWindow left it as the only entry, and later arrivals
                        // are appended behind it.
                        this.Synchronize(new TThreadMethod(Window.Free));
                        Queue = this.FHintWindowQueue.LockList();
                        try {
                            Queue.Delete(0);
                        }
                        finally {
                            this.FHintWindowQueue.UnlockList();
                        }
                    }
                }
                // When HintObject reports its work complete or the application has terminated, no
                // wait happens and the loop test runs at once.
                if (!HintObject.FWorkComplete && !Elrevia.Vcl.Units.Forms.Application.Terminated) {
                    // 4294967295 is the largest uint, passed here to mean wait with no time limit.
                    // The event is reset only after the wait, so a ResumeWork or Dispose that came
                    // since the loop test is not lost; the loop test runs again in any case.
                    this.FWaitEvent.WaitFor(4294967295u);
                    this.FWaitEvent.ResetEvent();
                }
            }
        }
        
        public void HideHint() {
            this.FHideHint = true;
        }
        
        /// <summary>
        /// Runs the Controls unit's class constructor first, so its static state is set up before
        /// this class is used.
        /// </summary>
        static TCustomHintShowHideThread() {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Controls).TypeHandle);
        }

        public TCustomHintShowHideThread(bool CreateSuspended)
                : 
                base(CreateSuspended) {
        }
        
        /// <summary>
        /// Trims the queue to its newest window and returns it, or returns null when the queue is
        /// empty. Older windows are moved out under the lock and freed afterwards on the main
        /// thread. With the queue [A, B, C], I=0 and I=1 each take and delete the head, leaving
        /// [C]; at I=2, which is Count-1, Queue[0] is C and is returned.
        /// </summary>
        private static TCustomHintWindow GetCurHintWindow([In()] TCustomHintShowHideThread Self) {
            int I;
            int QueueLimit;
            int OldLimit;
            TList OldWindows;
            TCustomHintWindow Newest = null;
            OldWindows = new TList();
            try {
                int Count;
                TList Queue;
                Queue = Self.FHintWindowQueue.LockList();
                try {
                    Count = Queue.Count;
                    I = 0;
                    QueueLimit = (Count - 1);
                    if (I <= QueueLimit) {
                        QueueLimit = (QueueLimit + 1);
                        do {
                            // Each earlier step deletes index 0, so by the last step the newest
                            // window has moved to index 0.
                            if (I == Count - 1) {
                                Newest = Queue[0] as TCustomHintWindow;
                            }
                            else {
                                OldWindows.Add(Queue[0]);
                                Queue.Delete(0);
                            }
                            I = (I + 1);
                        }
                        while (I != QueueLimit);
                    }
                }
                finally {
                    Self.FHintWindowQueue.UnlockList();
                }
                // Freed after UnlockList, so the list is not held locked while Synchronize waits
                // for the main thread.
                I = 0;
                OldLimit = (OldWindows.Count - 1);
                if (I <= OldLimit) {
                    OldLimit = (OldLimit + 1);
                    do {
                        Self.Synchronize(new TThreadMethod((OldWindows[I] as TCustomHintWindow).Free));
                        I = (I + 1);
                    }
                    while (I != OldLimit);
                }
            }
            finally {
                OldWindows.Free();
            }
            return Newest;
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class HintThreadMetaClass : Elrevia.Vcl.TThread.ThreadMetaClass {

            public static Elrevia.Vcl.TCustomHintShowHideThread.HintThreadMetaClass HintInstance;

            public HintThreadMetaClass() : 
                    base() {
                this.FInstanceTypeHandle = typeof(TCustomHintShowHideThread).TypeHandle;
                this.FClassParent = Elrevia.Vcl.TThread.ThreadMetaClass.Instance;
            }

            static HintThreadMetaClass() {
                Elrevia.Vcl.TCustomHintShowHideThread.HintThreadMetaClass.HintInstance = new Elrevia.Vcl.TCustomHintShowHideThread.HintThreadMetaClass();
                RuntimeHelpers.RunClassConstructor(typeof(TCustomHintShowHideThread).TypeHandle);
            }
            
            /// <summary>
            /// Creates a hint thread through the metaclass; that thread starts itself in its
            /// constructor.
            /// </summary>
            public virtual object Create(TCustomHintWindow Hint, TCustomHint HintObject) {
                return new TCustomHintShowHideThread(Hint, HintObject);
            }
            
            /// <summary>
            /// Forwards to the constructor that takes only the suspended flag.
            /// </summary>
            public virtual object Create(bool CreateSuspended) {
                return new TCustomHintShowHideThread(CreateSuspended);
            }
        }
    }
}
