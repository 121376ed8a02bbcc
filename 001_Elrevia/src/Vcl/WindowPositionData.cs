/*
 * Exposes a static two-element ushort array through a one-byte struct with no instance fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Elrevia.Vcl
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 1)]
    internal struct WindowPositionData
    {
        internal static readonly ushort[] WindowPos;
        static WindowPositionData()
        {
            // Forces the Units.Controls static constructor to finish, if it has not already run,
            // before WindowPos is assigned.
            RuntimeHelpers.RunClassConstructor(typeof(Units.Controls).TypeHandle);
            WindowPos = new ushort[]{1, 0};
        }
    }
}
