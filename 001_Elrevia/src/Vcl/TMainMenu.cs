namespace Elrevia.Vcl
{
    using System;
    using System.ComponentModel;
    using Elrevia.Vcl.Units;

    /// <summary>
    /// The menu bar of a form. WindowHandle is the form's window, set by the form when it shows
    /// the menu; a rebuilt menu is set on that window again.
    /// </summary>
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.Menus")]
    public class TMainMenu : TMenu
    {
        internal IntPtr FWindowHandle;

        public TMainMenu(Component AOwner) : base(AOwner) { }

        public IntPtr WindowHandle
        {
            get { return FWindowHandle; }
            set { FWindowHandle = value; UpdateHandle(); }
        }

        protected internal override void UpdateHandle()
        {
            if (FWindowHandle != IntPtr.Zero)
            {
                Windows.SetMenu(FWindowHandle, Handle);
                Windows.DrawMenuBar(FWindowHandle);
            }
        }
    }
}
