using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    /// <summary>
    /// Raised when a thread operation (priority, suspend, wait) fails; the message carries the
    /// system's reason.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Classes")]
    public class EThread : Exception
    {
        public EThread(string Msg) : base(Msg)
        {
        }

        public static Exception CreateFmt(qs Self, string Msg, object[] Args)
        {
            return (Exception)Self.CreateInstance(Elrevia.Vcl.Units.SysUtils.Format(Msg, Args));
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class qs : ComponentClassRef
        {
            public static qs axm = new qs();

            public qs()
            {
                FInstanceTypeHandle = typeof(EThread).TypeHandle;
            }

            public virtual object CreateInstance(string Msg)
            {
                return new EThread(Msg);
            }
        }
    }
}
