/*
 * A borderless hint window that hands sizing and painting to its HintParent, a TCustomHint: Paint
 * calls PaintHint, non-client painting calls NCPaintHint and AutoSize calls SetHintSize.
 * PositionAt sizes the window first, then centres it horizontally under a rectangle and moves it
 * above the rectangle when it would start in the lower half of the screen. Window creation sets
 * fixed style values and, when themes are enabled, adds layered-window attributes. HintParent must
 * be assigned before any painting, sizing or positioning, because those paths use it without a
 * null check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl.Units;
namespace Elrevia.Vcl
{
  [TUnitName("Elrevia.Vcl.Controls")]
  public class TCustomHintWindow : TCustomControl
  {
    internal TCustomHint FHintParent;
    internal bool FPopAbove;
    internal string FTitle;
    internal string FDescription;
    internal int FImageIndex;

    [MessageMethod(132U)]
    public virtual void WMNCHitTest(ref TWMPosition Message)
    {
      // Answers the hit-test message with -1 and does not call the inherited handler.
      Message.Result = new IntPtr(-1);
    }

    [MessageMethod(133U)]
    public virtual void WMNCPaint(ref TWMNCPaint Message)
    {
      // Gets a device context for the whole window, frame included, and releases it in finally
      // even if NCPaint throws.
      IntPtr windowDC = Windows.GetWindowDC(this.Handle);
      try
      {
        this.NCPaint(windowDC);
      }
      finally
      {
        Windows.ReleaseDC(this.Handle, windowDC);
      }
    }

    [MessageMethod(45074U)]
    public virtual void CMTextChanged(ref TMessage Message)
    {
      base.CMTextChanged(ref Message);
    }

    protected internal override void CreateParams(ref TCreateParams Params)
    {
      base.CreateParams(ref Params);
      // Style and ExStyle are replaced, not combined, so any bits set by the base CreateParams are
      // dropped.
      Params.Style = 2147483648U;
      Params.ExStyle = 136U;
    }

    protected internal override void CreateWnd()
    {
      base.CreateWnd();
      // The layered setup below runs only when themes are enabled; otherwise the window stays as
      // created.
      if (!Themes.ThemeServices().ThemesEnabled)
        return;
      // Reads the current extended style at index -20 and ORs in one bit before writing it back,
      // so the bits already set are kept. The attributes call that follows needs that bit to be
      // present.
      Windows.SetWindowLong(this.Handle, -20, new IntPtr(Windows.GetWindowLong(this.Handle, -20).ToInt64() | 524288L));
      Forms.SetLayeredWindowAttributes.Invoke(this.Handle, 65280U, 0, 3U);
    }

    protected internal virtual void NCPaint([THandle] IntPtr DC)
    {
      this.HintParent.NCPaintHint(this, DC);
    }

    protected internal override void Paint()
    {
      this.HintParent.PaintHint(this);
    }

    [MessageMethod(791U)]
    public virtual void WMPrint(ref TMessage Message)
    {
      // Paints the client area and then the non-client area into the DC passed in WParam, so a
      // print request gets both parts in the same order as normal painting.
      this.PaintTo(Message.WParam, 0, 0);
      this.NCPaint(Message.WParam);
    }

    static TCustomHintWindow()
    {
      RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Units.Controls).TypeHandle);
    }

    /// <summary>
    /// True only when themes are enabled and Windows is at least version 6.0. NewStylePainting uses
    /// the lower 5.1 bound.
    /// </summary>
    protected internal bool IsThemed()
    {
      return Themes.ThemeServices().ThemesEnabled && SysUtils.CheckWin32Version(6, 0);
    }

    protected internal bool NewStylePainting()
    {
      return SysUtils.CheckWin32Version(5, 1) && Themes.ThemeServices().ThemesEnabled;
    }

    public TCustomHintWindow(Component AOwner)
      : base(AOwner)
    {
      // Starts hidden and zero-sized; the real size comes later from AutoSize through HintParent.
      this.Visible = false;
      this.Color = (TColor) 8454143;
      this.Canvas.Font = Forms.Screen.HintFont;
      this.Canvas.Brush.Style = TBrushStyle.bsClear;
      this.Width = 0;
      this.Height = 0;
    }

    public void AutoSize()
    {
      this.HintParent.SetHintSize(this);
    }

    public void PositionAt(TPoint Point)
    {
      // A point is treated as an empty rectangle, so the window is centred on the point's X and
      // its top is placed at the point's Y.
      this.PositionAt(Types.Rect(Point.X, Point.Y, Point.X, Point.Y));
    }

    public void PositionAt(TRect Rect)
    {
      // Sizing must come first because both Left and the pop-above shift use Width and Height.
      this.AutoSize();
      this.Top = Rect.Bottom;
      // Example: Rect.Left 100, rect width 40 and window width 60 give Left = 100 + 20 - 30 = 90.
      // The balloon style then adds 10, giving 100.
      this.Left = Rect.Left + Types.RectWidth(Rect) / 2 - this.Width / 2;
      if (this.HintParent.Style == TBalloonHintStyle.bhsBalloon)
        this.Left += 10;
      // Decided by comparing Top, which is Rect.Bottom at this point, with half the screen height.
      // For example, screen height 1080 and Rect.Bottom 600 set FPopAbove.
      this.FPopAbove = this.Top > Forms.Screen.Height / 2;
      if (!this.FPopAbove)
        return;
      // Moves up by the window height plus the rect height so the window's bottom lands on
      // Rect.Top. With Rect.Bottom 600, rect height 20 and window height 50, Top becomes 530.
      this.Top -= this.Height + Types.RectHeight(Rect);
    }

    public void PositionAtCursor()
    {
      TPoint CursorPos;
      // The cursor position is in screen coordinates, which is what Left and Top are set from.
      Windows.GetCursorPos(out CursorPos);
      this.PositionAt(CursorPos);
    }

    [System.ComponentModel.Browsable(false)]
    public TCustomHint HintParent
    {
      get
      {
        return this.FHintParent;
      }
      set
      {
        this.FHintParent = value;
      }
    }

    [System.ComponentModel.Browsable(false)]
    public bool PopAbove
    {
      get
      {
        return this.FPopAbove;
      }
    }

    [System.ComponentModel.Browsable(false)]
    public string Title
    {
      get
      {
        return this.FTitle;
      }
    }

    [System.ComponentModel.Browsable(false)]
    public string Description
    {
      get
      {
        return this.FDescription;
      }
    }

    [TImageIndex]
    [System.ComponentModel.Browsable(false)]
    public int ImageIndex
    {
      [return: TImageIndex()]
      get
      {
        return this.FImageIndex;
      }
    }

    [CLSCompliant(false)]
    [ComVisible(false)]
    public class HintWindowFactory : TCustomControl.CustomControlClass
    {
      public static Elrevia.Vcl.TCustomHintWindow.HintWindowFactory Instance;

      public HintWindowFactory()
      {
        this.FInstanceTypeHandle = typeof (TCustomHintWindow).TypeHandle;
        // Chains this factory to the TCustomControl factory, mirroring the class hierarchy.
        this.FClassParent = Elrevia.Vcl.TCustomControl.CustomControlClass.Instance;
      }

      static HintWindowFactory()
      {
        Elrevia.Vcl.TCustomHintWindow.HintWindowFactory.Instance = new Elrevia.Vcl.TCustomHintWindow.HintWindowFactory();
        RuntimeHelpers.RunClassConstructor(typeof (TCustomHintWindow).TypeHandle);
      }

      public override object CreateControl(Component AOwner)
      {
        return new TCustomHintWindow(AOwner);
      }
    }
  }
}
