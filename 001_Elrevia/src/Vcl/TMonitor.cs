namespace Elrevia.Vcl
{
    using System;
    using System.Runtime.InteropServices;
    using Elrevia.Delphi;
    using Elrevia.Vcl.Units;

    /// <summary>
    /// One display, as enumerated by the screen. Geometry and flags are read from the system on
    /// each access.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Forms")]
    public class TMonitor
    {
        internal IntPtr FHandle;

        public IntPtr Handle { get { return FHandle; } }

        internal tagMONITORINFO GetInfo()
        {
            tagMONITORINFO Info = new tagMONITORINFO();
            Info.cbSize = (uint)Marshal.SizeOf(typeof(tagMONITORINFO));
            MultiMon.GetMonitorInfo(FHandle, ref Info);
            return Info;
        }

        /// <summary>
        /// MONITORINFOF_PRIMARY is bit 0 of dwFlags.
        /// </summary>
        public bool Primary { get { return (GetInfo().dwFlags & 1) != 0; } }


        public void Free() { TObjectHelper.Free(this); }
    }
}
