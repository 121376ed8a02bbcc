using Elrevia.Delphi;
using Elrevia.Vcl.Units;
using System;

namespace Elrevia.Vcl
{
    /// <summary>
    /// The mouse as the application sees it (Controls.Mouse): whether it has a wheel, how many
    /// lines a wheel notch scrolls, and how far it must move before a pressed button starts a
    /// drag.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Controls")]
    public class TMouse
    {
        internal bool FDragImmediate = true;
        internal int FDragThreshold = 5;
        internal bool FWheelPresent;
        internal int FScrollLines;
        internal object FPanningWindow;

        private const int SM_MOUSEWHEELPRESENT = 75;
        private const int SPI_GETWHEELSCROLLLINES = 104;

        public TMouse()
        {
            FWheelPresent = Windows.GetSystemMetrics(SM_MOUSEWHEELPRESENT) != 0;
            SettingChanged(SPI_GETWHEELSCROLLLINES);
        }

        /// <summary>
        /// Reads a system setting again after the system reported it changed.
        /// </summary>
        public void SettingChanged(int Setting)
        {
            if (Setting == SPI_GETWHEELSCROLLLINES)
            {
                int LLines = 0;
                if (Windows.SystemParametersInfo(SPI_GETWHEELSCROLLLINES, 0, ref LLines, 0) != 0)
                    FScrollLines = LLines;
                else
                    FScrollLines = 3;
            }
        }

        public bool DragImmediate
        {
            get { return FDragImmediate; }
            set { FDragImmediate = value; }
        }

        public int DragThreshold
        {
            get { return FDragThreshold; }
            set { FDragThreshold = value; }
        }

        public bool WheelPresent
        {
            get { return FWheelPresent; }
        }

        public int WheelScrollLines
        {
            get { return FScrollLines; }
        }

        /// <summary>
        /// The window that is panning the view while the wheel button is held; null when none.
        /// </summary>
        public object PanningWindow
        {
            get { return FPanningWindow; }
            set { FPanningWindow = value; }
        }

        public bool IsPanning
        {
            get { return FPanningWindow != null; }
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }
    }
}
