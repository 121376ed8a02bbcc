/*
 * Supplies the shared behaviour of button-like windowed controls: word wrap through a window
 * creation flag, a virtual Checked pair for descendants to override, themed background painting,
 * and dropping of clicks while a mouse press takes focus. WndProc sets FClicksDisabled around its
 * SetFocus call, so a CN_COMMAND that arrives during that call is swallowed instead of reaching
 * the inherited handler. The nested MetaClass creates instances from an owner and links to the
 * parent type's metaclass singleton.
 */
namespace Elrevia.Vcl
{
  using Elrevia.Delphi;
  using System;
  using System.ComponentModel;
  using System.Runtime.InteropServices;
  
  [Elrevia.Delphi.TUnitName("Elrevia.Vcl.StdCtrls")]
  public class TButtonControl : TWinControl
  {
    /// <summary>
    /// Class-reference object for TButtonControl; the static constructor builds the single Instance
    /// and then forces TButtonControl's own static constructor to run.
    /// </summary>
    [ComVisible(false), CLSCompliant(false)]
    public class MetaClass : TWinControl.DockSiteClass
    {
      public static TButtonControl.MetaClass Instance;
      
      public MetaClass() : base()
      {
        FInstanceTypeHandle = typeof(TButtonControl).TypeHandle;
        // FClassParent points at the base type's metaclass singleton, which chains this metaclass
        // to its ancestor.
        FClassParent = TWinControl.DockSiteClass.Instance;
      }
      
      static MetaClass()
      {
        MetaClass.Instance = new TButtonControl.MetaClass();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TButtonControl).TypeHandle);
      }
      
      public override  object CreateInstance(Component AOwner)
      {
        object Result;
        Result = new TButtonControl(AOwner);
        return Result;
      }
    }

    /// <summary>
    /// Running the StdCtrls unit's class constructor first ensures that unit is initialized before
    /// TButtonControl's statics are used.
    /// </summary>
    static TButtonControl()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.StdCtrls).TypeHandle);
    }

    internal bool FClicksDisabled;
    
    internal bool FWordWrap;
    
    /// <summary>
    /// Checked needs saving only when no button action link supplies it; with an ActionLink whose
    /// IsCheckedLinked is true, the action owns the value and this returns false.
    /// </summary>
    internal bool IsCheckedStored()
    {
      return !(ActionLink != null && (ActionLink as TButtonActionLink).IsCheckedLinked());
    }
    
    [Elrevia.Delphi.MessageMethod( Elrevia.Vcl.Units.Messages.CN_CTLCOLORSTATIC )]
    public virtual  void CNCtlColorStatic(ref TWMCtlColor Message)
    {
      TThemeServices LThemeServices;
      LThemeServices = Elrevia.Vcl.Units.Themes.ThemeServices();
      // With theming on, the parent's background is painted into the child DC and the null stock
      // brush is returned, so the control's own fill leaves that background visible; a
      // double-buffered parent is erased through PerformEraseBackground instead.
      if (Elrevia.Vcl.Units.Themes.ThemeControl(this))
      {
        if (Parent != null && Parent.DoubleBuffered)
        {
          Elrevia.Vcl.Units.Controls.PerformEraseBackground(this, Message.ChildDC);
        }
        else
        {
          LThemeServices.DrawParentBackground(this.Handle, Message.ChildDC, IntPtr.Zero, false);
        }
        
        Message.Result = Elrevia.Vcl.Units.Windows.GetStockObject(Elrevia.Vcl.Units.Windows.NULL_BRUSH);
      }
      else
      {
        {
          // The message is boxed so DefaultHandler can take it by reference as an object, then
          // cast back so any Result it set reaches the caller.
          object LMessage = Message;
          DefaultHandler(ref LMessage);
          Message = LMessage as TWMCtlColor;
        }
      }
    }
    
    [Elrevia.Delphi.MessageMethod(20)]
    public virtual  void WMEraseBkGnd(ref TWMEraseBkgnd Message)
    {
      // As in CNCtlColorStatic, only a themed control leaves the erase to its parent's background.
      if (Elrevia.Vcl.Units.Themes.ThemeControl(this))
      {
        // A nonzero result reports the erase as done, so no default fill is painted over the
        // themed background.
        Message.Result = new IntPtr(1);
      }
      else
      {
        base.WMEraseBkgnd(ref Message);
      }
    }
    
    internal void SetWordWrap([System.Runtime.InteropServices.In] bool Value)
    {
      {
        if (FWordWrap != Value)
        {
          FWordWrap = Value;
          // BS_MULTILINE is only applied in CreateParams, so the window must be recreated for a
          // new value to show; an unchanged value skips that rebuild.
          RecreateWnd();
        }
      }
    }
    
    protected internal override  void ActionChange(object Sender, bool CheckDefaults)
    {
      base.ActionChange(Sender, CheckDefaults);
      if (Sender is TCustomAction)
      {
        TCustomAction A;
        A = Sender as TCustomAction;
        // With CheckDefaults set, the action's Checked is copied only while the control is
        // unchecked, so a control that is already checked keeps true.
        if (!CheckDefaults || !Checked)
        {
          Checked = A.Checked;
        }
      }
    }
    
    [return: Elrevia.Delphi.TAliasType(typeof(TControlActionLink.ActionLinkKind))]
    protected internal override  TControlActionLink.ActionLinkKind GetActionLinkClass()
    {
      TControlActionLink.ActionLinkKind Result;
      Result = TButtonActionLink.ButtonActionLinkClass.Instance;
      return Result;
    }
    
    /// <summary>
    /// Always false, and SetChecked ignores its argument, so Checked holds no state until a
    /// descendant overrides both.
    /// </summary>
    protected internal virtual  bool GetChecked()
    {
      return false;
    }
    
    protected internal virtual  void SetChecked(bool Value)
    {
    }
    
    protected internal override  void WndProc(ref TMessage Message)
    {
      switch (Message.Msg)
      {
        case Elrevia.Vcl.Units.Messages.WM_LBUTTONDOWN:
          
        case Elrevia.Vcl.Units.Messages.WM_LBUTTONDBLCLK:
          
          // At run time a press on an unfocused control first moves focus here, with
          // FClicksDisabled raised so the CN_COMMAND case below drops any command sent meanwhile;
          // if focus still did not arrive, the press is discarded and never reaches the base
          // WndProc.
          if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && !(Focused()))
          {
            FClicksDisabled = true;
            Elrevia.Vcl.Units.Windows.SetFocus(Handle);
            FClicksDisabled = false;
            if (!(Focused()))
            {
              return;
            }
          }
          
          break;
        
        case Elrevia.Vcl.Units.Messages.CN_COMMAND:
          if (FClicksDisabled)
          {
            return;
          }
          
          break;
      }
      
      base.WndProc(ref Message);
    }
    
    protected internal override  void CreateParams(ref TCreateParams Params)
    {
      base.CreateParams(ref Params);
      if (FWordWrap)
      {
        Params.Style |= (uint)(Elrevia.Vcl.Units.Windows.BS_MULTILINE);
      }
    }
    
    protected internal bool Checked
    {
      get
      {
        return GetChecked();
      }
      
      set
      {
        SetChecked(value);
      }
    }
    
    protected internal bool stored_Checked()
    {
      return IsCheckedStored();
    }
    
    protected internal bool ClicksDisabled
    {
      get
      {
        return FClicksDisabled;
      }
      
      set
      {
        FClicksDisabled = value;
      }
    }
    
    protected internal bool WordWrap
    {
      get
      {
        return FWordWrap;
      }
      
      [param: System.Runtime.InteropServices.In]
      set
      {
        SetWordWrap(value);
      }
    }
    
    public TButtonControl(Component AOwner) : base(AOwner)
    {
      // On Far East locales under the NT platform, the input method editor is disabled for the
      // control.
      if (Elrevia.Vcl.Units.SysUtils.SysLocale.FarEast && Elrevia.Vcl.Units.SysUtils.Win32Platform == Elrevia.Vcl.Units.Windows.VER_PLATFORM_WIN32_NT)
      {
        ImeMode = TImeMode.imDisable;
      }
    }
  }
}
