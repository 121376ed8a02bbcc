using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    /// <summary>
    /// The class that the registered text and rich-text formats name as their converter; the
    /// formats refer to it through its class reference.
    /// </summary>
    [TUnitName("Elrevia.Vcl.ComCtrls")]
    public class TConversion
    {
        [CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class ConversionClass : Elrevia.Delphi.TClass
        {
            public static TConversion.ConversionClass Instance;

            public ConversionClass()
            {
                FInstanceTypeHandle = typeof(TConversion).TypeHandle;
            }

            static ConversionClass()
            {
                Instance = new TConversion.ConversionClass();
            }
        }
    }
}
