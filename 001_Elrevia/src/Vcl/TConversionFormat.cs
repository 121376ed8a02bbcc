using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// A file extension and the converter class registered for it.
    /// </summary>
    public struct TConversionFormat
    {
        public TConversion.ConversionClass ConversionClass;
        public string Extension;
    }
}
