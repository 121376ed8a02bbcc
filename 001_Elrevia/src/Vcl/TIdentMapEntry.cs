/*
 * Packed, sequential struct that pairs an integer value with a name string.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TIdentMapEntry
    {
        public int Value;
        public string Name;

        static TIdentMapEntry()
        {
            // Runs the Classes type's static constructor, if it has not run yet, when this struct
            // is initialized.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Classes).TypeHandle);
        }
    }
}
