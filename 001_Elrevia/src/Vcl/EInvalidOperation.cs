using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    /// <summary>
    /// Raised when a control is asked for something its state does not allow, such as a window
    /// without the parent it needs.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class EInvalidOperation : Exception
    {
        public EInvalidOperation(string Msg) : base(Msg)
        {
        }

        public static Exception CreateRes(OperationErrorKind Self, string Msg)
        {
            return (Exception)Self.CreateInstance(Msg);
        }

        public static Exception CreateFmt(OperationErrorKind Self, string Msg, object[] Args)
        {
            return (Exception)Self.CreateInstance(Elrevia.Vcl.Units.SysUtils.Format(Msg, Args));
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class OperationErrorKind : ComponentClassRef
        {
            public static OperationErrorKind Instance = new OperationErrorKind();

            public OperationErrorKind()
            {
                FInstanceTypeHandle = typeof(EInvalidOperation).TypeHandle;
            }

            public virtual object CreateInstance(string Msg)
            {
                return new EInvalidOperation(Msg);
            }
        }
    }
}
