namespace Elrevia.Vcl {
    using Elrevia.Delphi;
    using Elrevia.Vcl.Units;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    
    
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TCustomHintShowHideThread : TThread {
        
        internal TThreadList FHintWindowQueue;
        
        internal TCustomHint FHintObject;
        
        internal bool FHideHint;
        
        internal bool FActive;
        
        internal uint FDisplayTime;
        
        internal TEvent FWaitEvent;
        
        /// <summary>
        /// Several windows can be queued while one is showing; Execute treats a count above one as
        /// a newer hint waiting and switches to it.
        /// </summary>
        internal void QueHintWindow(TCustomHintWindow Value) {
            this.FHintWindowQueue.Add(Value);
        }
        
        public TCustomHintShowHideThread(TCustomHintWindow Hint, TCustomHint HintObject)
                : 
                base(true) {
            // The event starts unsignalled, so Execute blocks at the end of a pass until
            // ResumeWork or Dispose sets it.
            this.FWaitEvent = new TEvent(false);
            this.FHintWindowQueue = new TThreadList();
            // The same window may be queued more than once; each entry is removed and freed in
            // turn.
            this.FHintWindowQueue.Duplicates = TDuplicates.dupAccept;
            this.QueHintWindow(Hint);
            this.FHideHint = false;
            this.FActive = true;
            this.FHintObject = HintObject;
            // Started only now: Execute reads the fields set above.
            this.Resume();
        }
        
        public override void Dispose() {
            if (!this.Disposed_) {
                TList b;
                int d;
                int f;
                // FActive is cleared before the wait event is set, so a worker blocked at the end
                // of a pass wakes, sees the flag and leaves its loop before base.Dispose waits for
                // it.
                this.FActive = false;
                this.ResumeWork();
                base.Dispose();
                // The worker has finished by now, so each window still queued is freed here.
                b = this.FHintWindowQueue.LockList();
                try {
                    d = 0;
                    f = (b.Count - 1);
                    if ((d <= f)) {
                        f = (f + 1);
                        do {
                            TObjectHelper.Free(b[d]);
                            d = (d + 1);
                        }
                        while ((d != f));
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
        
        public void ResumeWork() {
            this.FWaitEvent.SetEvent();
        }
        
        /// <summary>
        /// Each pass takes the newest queued window, freeing any older ones, then waits the
        /// parent's Delay, fades in over ten steps of 20 ms, stays opaque until the parent stops
        /// showing or HideAfter passes, and fades out over eleven steps. A newer queued window at
        /// any step cuts the fade or wait short and switches to it.
        /// </summary>
        protected internal override void Execute() {
            while (this.FActive) {
                TCustomHintWindow b;
                int d;
                bool f;
                TCustomHint g;
                // Only the first appearance of a window fades in; after a switch the loop repaints
                // and starts at the hold stage.
                bool i = true;
                b = TCustomHintShowHideThread.GetCurHintWindow(this);
                g = this.FHintObject;
                if ((b != null)) {
                    try {
                        uint j;
                        if (b.HandleAllocated()) {
                            // Alpha starts at zero so the window is invisible until the fade-in
                            // starts.
                            Elrevia.Vcl.Units.Forms.SetLayeredWindowAttributes.Invoke(b.Handle, 65280u, 0, 3u);
                        }
                        j = b.HintParent.Delay;
                        System.Threading.Thread.Sleep(((int)(j)));
                        if (b.HintParent.ShowingHint) {
                            while (true) {
                                f = false;
                                if (b.HandleAllocated()) {
                                    // Painting touches the window, so it runs on the main thread
                                    // via Synchronize; ShowWindow is called straight from the
                                    // worker.
                                    this.Synchronize(new TThreadMethod(b.Paint));
                                    Elrevia.Vcl.Units.Windows.ShowWindow(b.Handle, 4);
                                }
                                if (i) {
                                    i = false;
                                    // Alpha goes up by a tenth of 255 per step: step 1 gives 25.5
                                    // before Trunc, step 10 gives 255. Ten steps of 20 ms take about
                                    // 200 ms.
                                    d = 1;
                                    do {
                                        TList l;
                                        int n;
                                        if (b.HandleAllocated()) {
                                            Elrevia.Vcl.Units.Forms.SetLayeredWindowAttributes.Invoke(b.Handle, 65280u, ((byte)(Elrevia.Delphi.Units.System.Trunc(((d / 10d) 
                                                            * 255d)))), 3u);
                                        }
                                        l = this.FHintWindowQueue.LockList();
                                        try {
                                            n = l.Count;
                                        }
                                        finally {
                                            this.FHintWindowQueue.UnlockList();
                                        }
                                        // A count above one means a newer window is waiting behind
                                        // this one. GetCurHintWindow frees the older ones and
                                        // returns the newest, so b must not be used as the old
                                        // window after this.
                                        if ((n > 1)) {
                                            b = TCustomHintShowHideThread.GetCurHintWindow(this);
                                            f = true;
                                            g.ShowAnotherHint();
                                            break;
                                        }
                                        System.Threading.Thread.Sleep(20);
                                        d = (d + 1);
                                    }
                                    while ((d != 11));
                                }
                                if (!f) {
                                    // Timing starts only once the window is fully opaque, so
                                    // HideAfter does not include the delay or fade-in.
                                    this.FDisplayTime = Elrevia.Vcl.Units.Windows.GetTickCount();
                                    if (b.HandleAllocated()) {
                                        Elrevia.Vcl.Units.Forms.SetLayeredWindowAttributes.Invoke(b.Handle, 65280u, 255, 3u);
                                    }
                                    while (b.HintParent.ShowingHint) {
                                        int q;
                                        TList r;
                                        int t;
                                        System.Threading.Thread.Sleep(20);
                                        r = this.FHintWindowQueue.LockList();
                                        try {
                                            t = r.Count;
                                        }
                                        finally {
                                            this.FHintWindowQueue.UnlockList();
                                        }
                                        if ((t > 1)) {
                                            b = TCustomHintShowHideThread.GetCurHintWindow(this);
                                            f = true;
                                            g.ShowAnotherHint();
                                            break;
                                        }
                                        q = b.HintParent.HideAfter;
                                        // A HideAfter of -1 keeps the hint visible until
                                        // ShowingHint turns false. GetTickCount arithmetic is
                                        // unsigned, so the difference remains correct across a
                                        // tick counter wrap.
                                        if (((-1 != q) 
                                                    && (((uint)(q)) < (Elrevia.Vcl.Units.Windows.GetTickCount() - this.FDisplayTime)))) {
                                            // The loop exits on the next check once HideHint
                                            // clears ShowingHint.
                                            b.HintParent.HideHint();
                                        }
                                    }
                                    if (!f) {
                                        // Fade-out counts d from 10 to 0, eleven steps, ending at
                                        // alpha zero.
                                        d = 10;
                                        do {
                                            TList u;
                                            int w;
                                            if (b.HandleAllocated()) {
                                                Elrevia.Vcl.Units.Forms.SetLayeredWindowAttributes.Invoke(b.Handle, 65280u, ((byte)(Elrevia.Delphi.Units.System.Trunc(((d / 10d) 
                                                                * 255d)))), 3u);
                                            }
                                            u = this.FHintWindowQueue.LockList();
                                            try {
                                                w = u.Count;
                                            }
                                            finally {
                                                this.FHintWindowQueue.UnlockList();
                                            }
                                            if ((w > 1)) {
                                                b = TCustomHintShowHideThread.GetCurHintWindow(this);
                                                f = true;
                                                g.ShowAnotherHint();
                                                break;
                                            }
                                            System.Threading.Thread.Sleep(20);
                                            d = (d - 1);
                                        }
                                        while ((d != -1));
                                        if (!f) {
                                            TList y;
                                            int aa;
                                            y = this.FHintWindowQueue.LockList();
                                            try {
                                                aa = y.Count;
                                            }
                                            finally {
                                                this.FHintWindowQueue.UnlockList();
                                            }
                                            // With only this window queued, leave the loop so the
                                            // finally block can free it. Otherwise loop back and
                                            // show the next one.
                                            if ((aa == 1)) {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally {
                        TList ab;
                        // The current window is always freed on the main thread and its queue
                        // entry removed, even on an exception or after a switch. Entry 0 is this
                        // window, because GetCurHintWindow left only the newest in the list.
                        this.Synchronize(new TThreadMethod(b.Free));
                        ab = this.FHintWindowQueue.LockList();
                        try {
                            ab.Delete(0);
                        }
                        finally {
                            this.FHintWindowQueue.UnlockList();
                        }
                    }
                }
                // The thread sleeps only while the hint owner has more work and the application is
                // not ending; otherwise it goes straight back to the loop test.
                if ((!g.FWorkComplete && !Elrevia.Vcl.Units.Forms.Application.Terminated)) {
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
        
        static TCustomHintShowHideThread() {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Controls).TypeHandle);
        }

        public TCustomHintShowHideThread(bool CreateSuspended)
                : 
                base(CreateSuspended) {
        }
        
        /// <summary>
        /// Leaves only the newest window in the queue and returns it, or null on an empty queue.
        /// Older ones are taken out under the lock, then freed on the main thread after the lock is
        /// released. Freeing under the lock could stall while the main thread needs the queue. With
        /// three windows A, B, C, it frees A and B and returns C.
        /// </summary>
        private static TCustomHintWindow GetCurHintWindow([In()] TCustomHintShowHideThread Self) {
            int b;
            int d;
            int f;
            TList g;
            TCustomHintWindow i = null;
            g = new TList();
            try {
                int h;
                TList j;
                j = Self.FHintWindowQueue.LockList();
                try {
                    h = j.Count;
                    b = 0;
                    d = (h - 1);
                    if ((b <= d)) {
                        d = (d + 1);
                        do {
                            // The loop always removes index 0, so the last entry still in the list
                            // on the final pass is the newest one.
                            if ((b == (h - 1))) {
                                i = j[0] as TCustomHintWindow;
                            }
                            else {
                                g.Add(j[0]);
                                j.Delete(0);
                            }
                            b = (b + 1);
                        }
                        while ((b != d));
                    }
                }
                finally {
                    Self.FHintWindowQueue.UnlockList();
                }
                b = 0;
                f = (g.Count - 1);
                if ((b <= f)) {
                    f = (f + 1);
                    do {
                        Self.Synchronize(new TThreadMethod((g[b] as TCustomHintWindow).Free));
                        b = (b + 1);
                    }
                    while ((b != f));
                }
            }
            finally {
                g.Free();
            }
            return i;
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
            
            public virtual object Create(TCustomHintWindow Hint, TCustomHint HintObject) {
                object b = new TCustomHintShowHideThread(Hint, HintObject);
                return b;
            }
            
            public virtual object Create(bool CreateSuspended) {
                object b = new TCustomHintShowHideThread(CreateSuspended);
                return b;
            }
        }
    }
}
