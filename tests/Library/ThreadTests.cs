/*
 * Exercises TThread through a subclass whose Execute either spins until Terminated or runs a
 * throwing method through Synchronize and records what comes back. The tests start the thread only
 * with Resume and finish it with Free.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Elrevia.Vcl;
using Elrevia.Vcl.Units;
using Xunit;

namespace Tests.Library
{
    public class TTestThread : TThread
    {
        public bool RunUntilTerminated;
        public Exception Caught;

        /// <summary>
        /// The constructor passes true to the base, and the thread does not run until a test calls
        /// Resume.
        /// </summary>
        public TTestThread() : base(true) { }

        protected override void Execute()
        {
            if (RunUntilTerminated)
                while (!Terminated) Thread.Sleep(5);
            else
                try { Synchronize(() => { throw new InvalidOperationException("on the main thread"); }); }
                catch (Exception e) { Caught = e; }
        }
    }

    public class ThreadTests
    {
        [Fact]
        public void APriorityReadsBackAsSet()
        {
            TTestThread thread = new TTestThread();
            thread.Priority = TThreadPriority.tpHighest;
            Assert.Equal(TThreadPriority.tpHighest, thread.Priority);
            thread.Free();
        }

        [Fact]
        public void AnExceptionOfASynchronizedMethodReachesTheWaitingThread()
        {
            TTestThread thread = new TTestThread();
            Assert.NotSame(thread.Handle, Elrevia.Delphi.Units.System.MainThread());
            thread.Resume();
            // The synchronized method runs only when the waiting thread calls CheckSynchronize, so
            // the test thread pumps it between short joins; joining alone would never return.
            while (!thread.Handle.Join(10))
                Classes.CheckSynchronize(10);
            Assert.IsType<InvalidOperationException>(thread.Caught);
            thread.Free();
        }

        [Fact]
        public void DisposingASuspendedThreadEndsIt()
        {
            TTestThread thread = new TTestThread { RunUntilTerminated = true };
            thread.Resume();
            thread.Suspend();
            // Free runs on a task with a ten-second limit, so a hang fails the assertion and does
            // not block the test run.
            Assert.True(Task.Run(() => thread.Free()).Wait(10000));
        }
    }
}
