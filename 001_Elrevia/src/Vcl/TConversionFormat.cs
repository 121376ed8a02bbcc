using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// A file extension and the converter class registered for it.
    /// </summary>
    public struct TConversionFormat
    {
        public TConversion.pf ConversionClass;
        public string Extension;
    }
}
