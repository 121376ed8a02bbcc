using System;
using System.ComponentModel;
using System.Security.Permissions;
using Elrevia.Delphi;


namespace Elrevia.Vcl {

  [Elrevia.Delphi.TUnitName("Elrevia.Vcl.Controls")]
  public class TGraphicControl : TControl
  {
    internal TCanvas FCanvas;
    
    [Elrevia.Delphi.MessageMethod(15)]
    public virtual void WMPaint(ref Elrevia.Vcl.TWMPaint Message)
    {
      // Painting happens only when the message carries a device context and the control is not
      // being destroyed; otherwise the message is ignored.
      if (THandleHelper.op_Inequality(Message.DC, 0L) && (TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
      {
        // The canvas stays locked for the whole paint, and the outer finally unlocks it even if
        // Paint throws.
        Canvas.Lock();
        try
        {
          // The canvas borrows the message's device context only while Paint runs; the inner
          // finally resets it to IntPtr.Zero so the canvas does not keep that handle afterwards.
          Canvas.Handle = Message.DC;
          try
          {
            Paint();
          }
          finally
          {
            Canvas.Handle = System.IntPtr.Zero;
          }
        }
        finally
        {
          Canvas.Unlock();
        }
      }
      return;
    }
    
    /// <summary>
    /// Empty by default; subclasses override it to draw through Canvas, which has a device context
    /// only while WMPaint runs.
    /// </summary>
    protected internal virtual void Paint()
    {
      return;
    }
    
    protected internal TCanvas Canvas
    {
      [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.SafeSubWindows)]
      
      get
      {
        return FCanvas;
      }
      
    }
    
    public TGraphicControl(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      // The canvas is created and linked back to this control, so Canvas is set once construction
      // finishes.
      FCanvas = new TControlCanvas();
      (FCanvas as TControlCanvas).Control = this;
    }

    public override void Dispose()
    {
      // Disposed_ makes repeated Dispose calls do nothing.
      if (!Disposed_) 
      {
        // If this control holds mouse capture, capture is cleared so CaptureControl does not keep
        // pointing at a disposed control.
        if (object.Equals(Elrevia.Vcl.Units.Controls.CaptureControl, this))
        {
          Elrevia.Vcl.Units.Controls.SetCaptureControl(null);
        }
        FCanvas.Free();
        base.Dispose();
        Disposed_ = true;
      }
      
    }

    static TGraphicControl()
    {
      // Forces the Controls unit's static constructor to run before this type is used.
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Controls).TypeHandle);
    }

    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GraphicControlClass : Elrevia.Vcl.TControl.ControlClass {
      public static Elrevia.Vcl.TGraphicControl.GraphicControlClass Instance;
      public GraphicControlClass()
      {
        FInstanceTypeHandle = typeof(Elrevia.Vcl.TGraphicControl).TypeHandle;
        FClassParent = Elrevia.Vcl.TControl.ControlClass.Instance;
      }
      public override object CreateControl(System.ComponentModel.Component AOwner) {
        return new Elrevia.Vcl.TGraphicControl(AOwner);
      }
      static GraphicControlClass() {
        // Creates the singleton Instance, then runs TGraphicControl's static constructor.
        Instance = new Elrevia.Vcl.TGraphicControl.GraphicControlClass();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TGraphicControl).TypeHandle);
      }
    }
  }
	
}
