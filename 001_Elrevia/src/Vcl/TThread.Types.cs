namespace Elrevia.Vcl
{
    /// <summary>
    /// A method run through TThread.Synchronize or Queue on the main thread.
    /// </summary>
    public delegate void TThreadMethod();

    /// <summary>
    /// Ordinals index Classes.Priorities, which maps each one to a System.Threading.ThreadPriority.
    /// </summary>
    public enum TThreadPriority : byte { tpIdle, tpLowest, tpLower, tpNormal, tpHigher, tpHighest, tpTimeCritical }

    /// <summary>
    /// One request to run FMethod on the main thread for FThread (null for a static Queue).
    /// </summary>
    public struct TSynchronizeRecord
    {
        public TThread FThread;
        public TThreadMethod FMethod;
        public object FSynchronizeException;
    }

    /// <summary>
    /// An entry of Classes.SyncList. Signal is null for a queued request, which nobody waits on;
    /// otherwise CheckSynchronize sets it once SyncRec.FMethod has run.
    /// </summary>
    internal struct SyncListEntry
    {
        public System.Threading.ManualResetEvent Signal;
        public bool Queued;
        public TSynchronizeRecord SyncRec;
    }

    public enum TWaitResult : byte { wrSignaled, wrTimeout, wrAbandoned, wrError }
}
