namespace Elrevia.Vcl
{
    using System.Threading;

    /// <summary>
    /// A manual-reset event: it stays signalled until ResetEvent, so every waiter wakes.
    /// </summary>
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.SyncObjs")]
    public class TEvent : TSynchroObject
    {
        internal ManualResetEvent FEvent;

        public TEvent(bool InitialState) { FEvent = new ManualResetEvent(InitialState); }

        public void SetEvent() { FEvent.Set(); }

        public void ResetEvent() { FEvent.Reset(); }

        /// <summary>
        /// uint.MaxValue waits with no time limit.
        /// </summary>
        public TWaitResult WaitFor(uint Timeout)
        {
            if (FEvent == null)
                return TWaitResult.wrError;
            return FEvent.WaitOne(Timeout == uint.MaxValue ? -1 : (int)System.Math.Min(Timeout, int.MaxValue)) ? TWaitResult.wrSignaled : TWaitResult.wrTimeout;
        }

        public override void Dispose()
        {
            if (FEvent != null)
                FEvent.Close();
            FEvent = null;
        }
    }
}
