/*
 * An exception type plus its class-reference object. CreateFmt formats the message and asks the
 * reference to build the exception, so a reference subclass can return its own type.
 */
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

        public static Exception CreateFmt(ThreadErrorClass Self, string Msg, object[] Args)
        {
            // Msg and Args go through SysUtils.Format first, and the formatted text becomes the
            // exception's message.
            return (Exception)Self.CreateInstance(Elrevia.Vcl.Units.SysUtils.Format(Msg, Args));
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class ThreadErrorClass : ComponentClassRef
        {
            public static ThreadErrorClass Instance = new ThreadErrorClass();

            public ThreadErrorClass()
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
