/*
 * Free only calls Dispose, which does nothing here until a subclass overrides it.
 */
namespace Elrevia.Vcl
{
    using System;

    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.SyncObjs")]
    public class TSynchroObject : IDisposable
    {
        public virtual void Dispose() { }
        public void Free() { Dispose(); }
    }
}
