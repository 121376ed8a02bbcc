namespace Elrevia.Vcl
{
    using System;
    using Elrevia.Delphi;

    /// <summary>
    /// Resource ids of the cursors for indices -22 to -2, at slot index + 22: the system IDC_ ids,
    /// and for -21 and -17 to -12 the ids looked up in this module.
    /// </summary>
    internal static class CursorResourceMap
    {
        internal static readonly int[] CursorMap = new int[] {
            32646, 32649, 32651, 32650, 32648, 32514, 32646, 32645, 32644, 32648, 32646, 32514,
            32516, 32644, 32642, 32645, 32643, 32646, 32513, 32515, 32512 };
    }

    /// <summary>
    /// EnumDisplayMonitors callback that adds one TMonitor per display to the list.
    /// </summary>
    internal class MonitorEnumerator
    {
        internal TList FList;
        internal TMonitorEnumProc FEnumProc;

        internal MonitorEnumerator(TList List)
        {
            FList = List;
            FEnumProc = EnumMonitor;
        }

        private bool EnumMonitor([THandle] IntPtr hm, [THandle] IntPtr dc, ref TRect r, [THandle] IntPtr l)
        {
            TMonitor Monitor = new TMonitor();
            Monitor.FHandle = hm;
            FList.Add(Monitor);
            return true;
        }
    }

    /// <summary>
    /// EnumFontFamiliesEx callback that adds each family name once.
    /// </summary>
    internal class FontEnumerator
    {
        internal TStrings FList;
        internal TFNOldFontEnumProc FEnumProc;

        internal FontEnumerator(TStrings List)
        {
            FList = List;
            FEnumProc = EnumFont;
        }

        private int EnumFont(ref Elrevia.Win32.tagLOGFONT LogFont, ref Elrevia.Win32.tagTEXTMETRIC TextMetric, uint FontType, [THandle] IntPtr Data)
        {
            if (FList.IndexOf(LogFont.lfFaceName) < 0)
                FList.Add(LogFont.lfFaceName);
            return 1;
        }
    }
}
