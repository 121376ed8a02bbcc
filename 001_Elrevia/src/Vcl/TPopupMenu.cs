namespace Elrevia.Vcl
{
    using System;
    using System.ComponentModel;
    using Elrevia.Vcl.Units;

    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.Menus")]
    public class TPopupMenu : TMenu
    {
        internal bool FAutoPopup = true;
        internal Component FPopupComponent;

        public TPopupMenu(Component AOwner) : base(AOwner) { }

        public bool AutoPopup { get { return FAutoPopup; } }

        public Component PopupComponent { get { return FPopupComponent; } set { FPopupComponent = value; } }

        /// <summary>
        /// Tracks the menu at the screen point and runs the chosen item's Click. TPM_RETURNCMD
        /// (0x100) makes the call return the command id instead of posting WM_COMMAND.
        /// </summary>
        public virtual void Popup(int X, int Y)
        {
            Menus.PopupList.Add(this);
            try
            {
                int Cmd = Windows.TrackPopupMenu(Handle, 0x100u, X, Y, 0, Forms.Application.Handle, IntPtr.Zero);
                if (Cmd != 0)
                    DispatchCommand((ushort)Cmd);
            }
            finally
            {
                Menus.PopupList.Remove(this);
            }
        }
    }
}
