/*
 * Implements a push button that can also be shown as a command link or a split button, with an
 * optional multi-state glyph, keyboard default and cancel handling, and modal result passing.
 * Image settings are mirrored into a private TImageList: UpdateImageList copies the format of
 * Images, UpdateImages fills it with five frames in a fixed order, and SetImageList hands it to
 * the native button when the OS version allows it. Most setters store the value and only touch the
 * window when HandleAllocated is true; CreateWnd and Loaded then push the stored state into a new
 * window. FocusChanged and SetButtonStyle keep the default-button look following the focused
 * control.
 */
namespace Elrevia.Vcl
{
  using Elrevia.Delphi;
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Runtime.InteropServices;
  
  [Elrevia.Delphi.TUnitName("Elrevia.Vcl.StdCtrls")]
  public class TCustomButton : TButtonControl
  {
    /// <summary>
    /// The ordinal is not used as an index anywhere; CreateParams and SetButtonStyle switch on it,
    /// and any value other than command link or split takes the normal styles.
    /// </summary>
    public enum TButtonStyle : byte
    {
      bsPushButton = 0,
      bsCommandLink = 1,
      bsSplitButton = 2
    }

    /// <summary>
    /// Mirrors TButtonControl.MetaClass; this Instance hides the base singleton, and FClassParent
    /// links back to it.
    /// </summary>
    [ComVisible(false), CLSCompliant(false)]
    public class MetaClass : TButtonControl.MetaClass
    {
      public static new TCustomButton.MetaClass Instance;
      
      public MetaClass() : base()
      {
        FInstanceTypeHandle = typeof(TCustomButton).TypeHandle;
        FClassParent = TButtonControl.MetaClass.Instance;
      }
      
      static MetaClass()
      {
        MetaClass.Instance = new TCustomButton.MetaClass();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomButton).TypeHandle);
      }
      
      public override  object CreateInstance(Component AOwner)
      {
        object Result;
        Result = new TCustomButton(AOwner);
        return Result;
      }
    }

    static TCustomButton()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.StdCtrls).TypeHandle);
    }

    /// <summary>
    /// Whether the button currently acts as the default; it is reset from FDefault on each
    /// CreateWnd and recomputed in FocusChanged, and CMDialogKey reads it for character code 13.
    /// </summary>
    internal bool FActive;
    
    internal bool FCancel;
    
    /// <summary>
    /// Note text for a command link; whether it is empty also picks the minimum height index in
    /// SetStyle.
    /// </summary>
    internal string FCommandLinkHint;
    
    internal bool FDefault;
    
    internal int FDisabledImageIndex;
    
    internal TPopupMenu FDropDownMenu;
    
    internal bool FElevationRequired;
    
    internal int FHotImageIndex;
    
    internal TImageAlignment FImageAlignment;
    
    /// <summary>
    /// Registered with Images so that changes to that list reach ImageListChange.
    /// </summary>
    internal TChangeLink FImageChangeLink;
    
    internal int FImageIndex;
    
    internal TImageMargins FImageMargins;
    
    internal TCustomImageList FImages;
    
    /// <summary>
    /// Created lazily by UpdateImageList and refilled from FImages by UpdateImages; this, not
    /// Images, is the list given to the native button, and it stays null until Images is set while
    /// a window exists on version 5.1 or later.
    /// </summary>
    internal TImageList FInternalImageList;
    
    internal TModalResult FModalResult;
    
    internal int FPressedImageIndex;
    
    internal int FSelectedImageIndex;
    
    internal TCustomButton.TButtonStyle FStyle;
    
    /// <summary>
    /// Raised from CNNotify when the split part is clicked, before any DropDownMenu is shown.
    /// </summary>
    internal TNotifyEvent FOnDropDownClick;
    
    [Elrevia.Delphi.MessageMethod( Elrevia.Vcl.Units.Messages.CM_DIALOGKEY )]
    public virtual  void CMDialogKey(ref TWMKey Message)
    {
      {
        // Code 13 clicks only while FActive is set, and code 27 only while FCancel is set; both
        // also need no shift-state modifiers and CanFocus. A Result of 1 and an early return mark
        // the key as handled, so the base handler never sees it.
        if (Message.CharCode == 13 && FActive || Message.CharCode == 27 && FCancel)
        {
          if (Elrevia.Vcl.Units.Forms.KeyDataToShiftState((int)Message.KeyData.ToInt64()) == 0 && CanFocus())
          {
            Click();
            Message.Result = new IntPtr(1);
            return;
          }
        }
      }
      base.CMDialogKey(ref Message);
    }
    
    [Elrevia.Delphi.MessageMethod( Elrevia.Vcl.Units.Messages.CM_DIALOGCHAR )]
    public virtual  void CMDialogChar(ref TWMKey Message)
    {
      {
        // IsAccel matches the character against the caption's accelerator; a match clicks the
        // button and consumes the message.
        if (Elrevia.Vcl.Units.Forms.IsAccel(Message.CharCode, this.Caption) && CanFocus())
        {
          Click();
          Message.Result = new IntPtr(1);
        }
        else
        {
          base.CMDialogChar(ref Message);
        }
      }
    }
    
    [Elrevia.Delphi.MessageMethod( Elrevia.Vcl.Units.Messages.CN_COMMAND )]
    public virtual  void CNCommand(ref TWMCommand Message)
    {
      {
        // Only BN_CLICKED becomes a Click; other notifications end here without reaching any base
        // handler.
        if (Message.NotifyCode == Elrevia.Vcl.Units.Windows.BN_CLICKED)
        {
          Click();
        }
      }
    }
    
    [Elrevia.Delphi.MessageMethod( Elrevia.Vcl.Units.Messages.CN_CTLCOLORBTN )]
    public virtual  void CNCtlColorBtn(ref TWMCtlColor Message)
    {
      TThemeServices LThemeServices;
      LThemeServices = Elrevia.Vcl.Units.Themes.ThemeServices();
      // Same painting as CNCtlColorStatic, but it tests the global ThemesEnabled instead of
      // ThemeControl for this control.
      if (LThemeServices.ThemesEnabled)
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
          object LMessage = Message;
          DefaultHandler(ref LMessage);
          Message = LMessage as TWMCtlColor;
        }
      }
    }
    
    [Elrevia.Delphi.MessageMethod( Elrevia.Vcl.Units.Messages.CN_NOTIFY )]
    public virtual  void CNNotify(ref TWMNotify Message)
    {
      TPoint P;
      TRect R;
      // The event fires first, then any menu pops up at the bottom-left corner of the reported
      // rcButton, in screen coordinates; e.g. rcButton (50,0,75,25) on a button whose client
      // origin is at screen (200,100) opens the menu at (250,125).
      if (Message.NMHdr.code == Elrevia.Vcl.Units.CommCtrl.BCN_DROPDOWN)
      {
        if (FOnDropDownClick != null)
        {
          FOnDropDownClick(this);
        }
        
        if (FDropDownMenu != null)
        {
          R = new TWMNotifyButton(Message.OriginalMessage).BCDropDown.rcButton;
          P = ClientToScreen(Elrevia.Vcl.Units.Types.Point(R.Left, R.Bottom));
          FDropDownMenu.Popup(P.X, P.Y);
        }
      }
    }
    
    internal void ImageListChange(object Sender)
    {
      // Without a window there is nothing to refresh; CreateWnd rebuilds the glyph later.
      if (HandleAllocated())
      {
        UpdateImageList();
      }
    }
    
    internal void ImageMarginsChange(object Sender)
    {
      // Margins travel inside the image list info, so sending the same list handle again applies
      // the new margins.
      if (HandleAllocated() && FInternalImageList != null)
      {
        SetImageList(FInternalImageList.Handle);
      }
      
      Invalidate();
    }
    
    internal bool IsImageIndexStored()
    {
      // ImageIndex is saved only when no push-button action link supplies it.
      return !(ActionLink != null && (ActionLink as TPushButtonActionLink).IsImageIndexLinked());
    }
    
    internal void SetCommandLinkHint([System.Runtime.InteropServices.In] string Value)
    {
      // The window note is only resent when the text differs and the button is a command link;
      // CreateWnd and Loaded send it for new windows.
      if (Elrevia.Delphi.Units.System.StrCompare(Value, FCommandLinkHint) != 0)
      {
        FCommandLinkHint = Value;
        if (HandleAllocated() && FStyle == TCustomButton.TButtonStyle.bsCommandLink)
        {
          UpdateCommandLinkHint();
        }
      }
    }
    
    internal void SetDefault(bool Value)
    {
      {
        // Unlike the other setters there is no equality check; with a window, the parent form's
        // focus handling is re-run with its current ActiveControl, so the default look can follow
        // the new value without waiting for the next focus change.
        FDefault = Value;
        if (HandleAllocated())
        {
          TCustomForm LForm;
          LForm = Elrevia.Vcl.Units.Forms.GetParentForm(this, true);
          if (LForm != null)
          {
            ((IWinControl)LForm).FocusChanged(LForm.ActiveControl);
          }
        }
      }
    }
    
    internal void SetDisabledImageIndex([System.Runtime.InteropServices.In, TImageIndex] int Value)
    {
      // The state index setters only rebuild once the internal list exists; before that,
      // UpdateImageList reads the stored index when it first builds the list.
      if (Value != FDisabledImageIndex)
      {
        FDisabledImageIndex = Value;
        if (FInternalImageList != null)
        {
          UpdateImages();
          Invalidate();
        }
      }
    }
    
    internal void SetDropDownMenu([System.Runtime.InteropServices.In] TPopupMenu Value)
    {
      if (!Object.Equals(Value, FDropDownMenu))
      {
        FDropDownMenu = Value;
        if (Value != null)
        {
          // FreeNotification lets Notification clear FDropDownMenu when the menu is destroyed, so
          // CNNotify never pops up a freed menu.
          Value.FreeNotification(this);
        }
      }
    }
    
    internal void SetElevationRequired([System.Runtime.InteropServices.In] bool Value)
    {
      if (Value != FElevationRequired)
      {
        FElevationRequired = Value;
        if (HandleAllocated())
        {
          SetElevationRequiredState();
          // Turning the shield off reinstalls the glyph, which SetImageList withholds on version 6
          // and later while ElevationRequired is set.
          if (!FElevationRequired)
          {
            UpdateImageList();
          }
        }
      }
    }
    
    internal void SetElevationRequiredState()
    {
      if (Elrevia.Vcl.Units.SysUtils.CheckWin32Version(6, 0) && HandleAllocated())
      {
        // The flag is sent as the negated boolean, -1 when elevation is required and 0 when not;
        // below version 6.0 no message is sent.
        Elrevia.Vcl.Units.Windows.SendMessage(Handle, Elrevia.Vcl.Units.CommCtrl.BCM_SETSHIELD, System.IntPtr.Zero, new IntPtr((Int32)(-(FElevationRequired? 1: 0))));
      }
    }
    
    internal void SetHotImageIndex([System.Runtime.InteropServices.In, TImageIndex] int Value)
    {
      if (Value != FHotImageIndex)
      {
        FHotImageIndex = Value;
        if (FInternalImageList != null)
        {
          UpdateImages();
          Invalidate();
        }
      }
    }
    
    internal void SetImageAlignment([System.Runtime.InteropServices.In] TImageAlignment Value)
    {
      {
        if (Value != FImageAlignment)
        {
          FImageAlignment = Value;
          if (FInternalImageList != null)
          {
            SetImageList(FInternalImageList.Handle);
          }
          
          Invalidate();
        }
      }
    }
    
    internal void SetImageIndex([System.Runtime.InteropServices.In, TImageIndex] int Value)
    {
      {
        if (Value != FImageIndex)
        {
          int PreviousImageIndex;
          PreviousImageIndex = FImageIndex;
          FImageIndex = Value;
          if (FInternalImageList != null)
          {
            if (FImageIndex != -1)
            {
              UpdateImages();
              if (PreviousImageIndex == -1)
              {
                SetImageList(FInternalImageList.Handle);
              }
            }
            else
            {
              FInternalImageList.Clear();
              SetImageList(IntPtr.Zero);
            }
            
            Invalidate();
          }
        }
      }
    }
    
    internal void SetImageList([THandle] IntPtr AHandle)
    {
      if (HandleAllocated())
      {
        bool IsSupported;
        // On version 6 and later a glyph is applied only while ElevationRequired is false, so the
        // shield takes precedence; earlier systems need at least 5.1.
        if (Elrevia.Vcl.Units.SysUtils.Win32MajorVersion >= 6)
        {
          IsSupported = !FElevationRequired;
        }
        else
        {
          IsSupported = Elrevia.Vcl.Units.SysUtils.CheckWin32Version(5, 1);
        }
        
        if (IsSupported)
        {
          var Info = new BUTTON_IMAGELIST();
          Info.himl = AHandle;
          Info.uAlign = gq.ImageAlignments[(byte)(FImageAlignment)];
          TImageMargins LMargins = FImageMargins;
          Info.margin = Elrevia.Vcl.Units.Types.Rect(LMargins.Left, LMargins.Top, LMargins.Right, LMargins.Bottom);
          // Passing IntPtr.Zero, as SetImageIndex and UpdateImageList do, detaches any glyph from
          // the button.
          Elrevia.Vcl.Units.CommCtrl.Button_SetImageList(Handle, Info);
        }
      }
    }
    
    internal void SetImageMargins([System.Runtime.InteropServices.In] TImageMargins Value)
    {
      // Values are copied into the owned margins object instead of replacing it, so the OnChange
      // handler wired in the constructor stays in place.
      FImageMargins.Assign(Value);
    }
    
    internal void SetImages([System.Runtime.InteropServices.In] TCustomImageList Value)
    {
      {
        if (!Object.Equals(Value, FImages))
        {
          // Images still returns the old list here, so its change link is unregistered before the
          // swap; the new list is then registered and asked for a free notification, so only the
          // current list reports to ImageListChange.
          if (Images != null)
          {
            Images.UnRegisterChanges(FImageChangeLink);
          }
          
          FImages = Value;
          if (Images != null)
          {
            Images.RegisterChanges(FImageChangeLink);
            Images.FreeNotification(this);
          }
          
          UpdateImageList();
        }
      }
    }
    
    internal void SetPressedImageIndex([System.Runtime.InteropServices.In, TImageIndex] int Value)
    {
      if (Value != FPressedImageIndex)
      {
        FPressedImageIndex = Value;
        if (FInternalImageList != null)
        {
          UpdateImages();
          Invalidate();
        }
      }
    }
    
    internal void SetSelectedImageIndex([System.Runtime.InteropServices.In, TImageIndex] int Value)
    {
      if (Value != FSelectedImageIndex)
      {
        FSelectedImageIndex = Value;
        if (FInternalImageList != null)
        {
          UpdateImages();
          Invalidate();
        }
      }
    }
    
    internal void SetStyle([System.Runtime.InteropServices.In] TCustomButton.TButtonStyle Value)
    {
      if (Value != FStyle)
      {
        // While loading from a stream only the field is stored, with no resizing or window
        // rebuild; CreateParams picks the style up when the window is made.
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0)
        {
          FStyle = Value;
        }
        else
        {
          switch (Value)
          {
            case TCustomButton.TButtonStyle.bsPushButton:
              
            case TCustomButton.TButtonStyle.bsSplitButton:
              
              // Leaving command link style returns the button to its ExplicitWidth and
              // ExplicitHeight before the window is recreated.
              if (FStyle == TCustomButton.TButtonStyle.bsCommandLink)
              {
                this.SetBounds(Left, Top, ExplicitWidth, ExplicitHeight);
              }
              
              FStyle = Value;
              RecreateWnd();
              break;
            
            case TCustomButton.TButtonStyle.bsCommandLink:
              bool SavedAligningState;
              // csAligning is raised around the resize only if it was not already set and cleared
              // in finally only then, so an enclosing alignment pass keeps its flag even if
              // RecreateWnd throws.
              SavedAligningState = (ControlState & TControlState.csAligning) != 0;
              if (!SavedAligningState)
              {
                ControlState |= TControlState.csAligning;
              }
              
              try
              {
                // The minimum height is taken from index 1 when CommandLinkHint is empty and from
                // index 0 otherwise; the button grows to at least that height and at least 175
                // wide, but is never shrunk.
                if (Height < gr.DefCmdLinkHeights[(Elrevia.Delphi.Units.System.StrCompare(FCommandLinkHint, "") == 0 ? 1 : 0)])
                {
                  Height = gr.DefCmdLinkHeights[(Elrevia.Delphi.Units.System.StrCompare(FCommandLinkHint, "") == 0 ? 1 : 0)];
                }
                
                if (Width < 175)
                {
                  Width = 175;
                }
                
                FStyle = Value;
                RecreateWnd();
              }
              finally
              {
                if (!SavedAligningState)
                {
                  ControlState &= ~TControlState.csAligning;
                }
              }
              
              break;
          }
        }
      }
    }
    
    internal void UpdateCommandLinkHint()
    {
      // Below version 6 nothing is sent; the hint only stays in FCommandLinkHint.
      if (Elrevia.Vcl.Units.SysUtils.Win32MajorVersion >= 6)
      {
        Elrevia.Vcl.Units.CommCtrl.Button_SetNote(Handle, FCommandLinkHint);
      }
    }
    
    [Elrevia.Delphi.MessageMethod(20)]
    public virtual  void WMEraseBkgnd(ref TWMEraseBkgnd Message)
    {
      // Like TButtonControl's handler, but keyed on global ThemesEnabled and falling back to
      // DefaultHandler instead of the inherited method.
      if (Elrevia.Vcl.Units.Themes.ThemeServices().ThemesEnabled)
      {
        Message.Result = new IntPtr(1);
      }
      else
      {
        {
          object LMessage = Message;
          DefaultHandler(ref LMessage);
          Message = LMessage as TWMEraseBkgnd;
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
        // With CheckDefaults set, the action's image is taken only while the button has none (-1).
        if (!CheckDefaults || ImageIndex == -1)
        {
          ImageIndex = A.ImageIndex;
        }
      }
    }
    
    protected internal override  void CreateParams(ref TCreateParams Params)
    {
      base.CreateParams(ref Params);
      // CreateSubClass makes the window an instance of the system BUTTON class.
      CreateSubClass(ref Params, "BUTTON");
      // Each style table is indexed 1 for a default button and 0 otherwise; below version 6 the
      // command link and split styles are never requested and the normal pair is always used.
      if (Elrevia.Vcl.Units.SysUtils.Win32MajorVersion >= 6)
      {
        switch (FStyle)
        {
          case TCustomButton.TButtonStyle.bsCommandLink:
            Params.Style |= gs.CommandLinkStyles[(Default? (int)(1): (int)(0))];
            break;
          case TCustomButton.TButtonStyle.bsSplitButton:
            Params.Style |= gs.SplitButtonStyles[(Default? (int)(1): (int)(0))];
            break;
          default:
            Params.Style |= gs.NormalStyles[(Default? (int)(1): (int)(0))];
            break;
        }
      }
      else
      {
        Params.Style |= gs.NormalStyles[(Default? (int)(1): (int)(0))];
      }
    }
    
    protected internal override  void CreateWnd()
    {
      base.CreateWnd();
      // Outside loading, the shield, glyph and note are pushed to the new window here; during
      // loading this is left to Loaded, once all properties have been read.
      FActive = FDefault;
      if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
      {
        SetElevationRequiredState();
        UpdateImageList();
        if (FStyle == TCustomButton.TButtonStyle.bsCommandLink)
        {
          UpdateCommandLinkHint();
        }
      }
    }
    
    [return: Elrevia.Delphi.TAliasType(typeof(TControlActionLink.ActionLinkKind))]
    protected internal override  TControlActionLink.ActionLinkKind GetActionLinkClass()
    {
      TControlActionLink.ActionLinkKind Result;
      Result = TPushButtonActionLink.PushButtonActionLinkClass.Instance;
      return Result;
    }
    
    protected internal override  void Loaded()
    {
      base.Loaded();
      SetElevationRequiredState();
      UpdateImageList();
      if (FStyle == TCustomButton.TButtonStyle.bsCommandLink)
      {
        UpdateCommandLinkHint();
      }
    }
    
    protected internal override  void Notification( Component AComponent,  TOperation Operation)
    {
      base.Notification(AComponent, Operation);
      // Only removals matter: references to a destroyed menu or image list are dropped, and the
      // glyph is detached because UpdateImageList with a null FImages clears the list.
      if (Operation == TOperation.opRemove)
      {
        if (Object.Equals(AComponent, FDropDownMenu))
        {
          FDropDownMenu = null;
        }
        
        if (Object.Equals(AComponent, FImages))
        {
          FImages = null;
          UpdateImageList();
        }
      }
    }
    
    protected internal virtual  void SetButtonStyle(bool ADefault)
    {
      if (HandleAllocated())
      {
        int NewStyle;
        if (Elrevia.Vcl.Units.SysUtils.Win32MajorVersion >= 6)
        {
          switch (FStyle)
          {
            case TCustomButton.TButtonStyle.bsCommandLink:
              NewStyle = gt.CommandLinkStyles[(ADefault? (int)(1): (int)(0))];
              break;
            case TCustomButton.TButtonStyle.bsSplitButton:
              NewStyle = gt.SplitButtonStyles[(ADefault? (int)(1): (int)(0))];
              break;
            default:
              NewStyle = gt.NormalStyles[(ADefault? (int)(1): (int)(0))];
              break;
          }
        }
        else
        {
          NewStyle = gt.NormalStyles[(ADefault? (int)(1): (int)(0))];
        }
        
        // Only the low four bits of the window style (mask 15) are compared, and BM_SETSTYLE with
        // lParam 1 is sent only when they differ from NewStyle; e.g. low bits 0 against a NewStyle
        // of 1 sends the message, while equal values send nothing.
        if ((Elrevia.Vcl.Units.Windows.GetWindowLong(Handle, Elrevia.Vcl.Units.Windows.GWL_STYLE).ToInt64() & 15) != NewStyle)
        {
          Elrevia.Vcl.Units.Windows.SendMessage(Handle, Elrevia.Vcl.Units.Windows.BM_SETSTYLE, new IntPtr(NewStyle), new IntPtr(1));
        }
      }
    }
    
    protected internal virtual  void UpdateImageList()
    {
      // A list is built only on 5.1 or later with Images set and a window present; otherwise the
      // glyph is detached. Format and size are copied from Images before the handle is created, or
      // its icon size is reset, so the frames fit, and the background colour is read from the
      // source list's native handle.
      if (Elrevia.Vcl.Units.SysUtils.CheckWin32Version(5, 1) && FImages != null && HandleAllocated())
      {
        if (FInternalImageList == null)
        {
          FInternalImageList = new TImageList(null);
        }
        
        TImageList InternalImageList;
        InternalImageList = FInternalImageList;
        InternalImageList.ColorDepth = FImages.ColorDepth;
        InternalImageList.Masked = FImages.Masked;
        InternalImageList.ImageType = FImages.ImageType;
        InternalImageList.DrawingStyle = FImages.DrawingStyle;
        InternalImageList.ShareImages = FImages.ShareImages;
        InternalImageList.SetSize(FImages.Width, FImages.Height);
        if (!InternalImageList.HandleAllocated())
        {
          InternalImageList.HandleNeeded();
        }
        else
        {
          Elrevia.Vcl.Units.CommCtrl.ImageList_SetIconSize(InternalImageList.Handle, InternalImageList.Width, InternalImageList.Height);
        }
        
        InternalImageList.BkColor = Elrevia.Vcl.Units.StdCtrls.GetColor(Elrevia.Vcl.Units.CommCtrl.ImageList_GetBkColor(FImages.Handle));
        InternalImageList.BlendColor = FImages.BlendColor;
        UpdateImages();
        // The list is attached only when an image is chosen; with ImageIndex -1 it stays built but
        // unattached, and SetImageIndex attaches it when the index leaves -1.
        if (FImageIndex != -1)
        {
          SetImageList(FInternalImageList.Handle);
        }
      }
      else
      {
        SetImageList(System.IntPtr.Zero);
      }
    }
    
    /// <summary>
    /// Callers must have created FInternalImageList first. The list is refilled with five frames in
    /// the order normal, hot, pressed, disabled, selected, each falling back to ImageIndex when its
    /// own index is -1; e.g. ImageIndex 3 with only PressedImageIndex 7 set yields 3, 3, 7, 3, 3.
    /// With ImageIndex -1 nothing is rebuilt.
    /// </summary>
    protected internal virtual  void UpdateImages()
    {
      if (Elrevia.Vcl.Units.SysUtils.CheckWin32Version(5, 1) && FImageIndex != -1)
      {
        FInternalImageList.Clear();
        FInternalImageList.AddImage(FImages, FImageIndex);
        if (FHotImageIndex != -1)
        {
          FInternalImageList.AddImage(FImages, FHotImageIndex);
        }
        else
        {
          FInternalImageList.AddImage(FImages, FImageIndex);
        }
        
        if (FPressedImageIndex != -1)
        {
          FInternalImageList.AddImage(FImages, FPressedImageIndex);
        }
        else
        {
          FInternalImageList.AddImage(FImages, FImageIndex);
        }
        
        if (FDisabledImageIndex != -1)
        {
          FInternalImageList.AddImage(FImages, FDisabledImageIndex);
        }
        else
        {
          FInternalImageList.AddImage(FImages, FImageIndex);
        }
        
        if (FSelectedImageIndex != -1)
        {
          FInternalImageList.AddImage(FImages, FSelectedImageIndex);
        }
        else
        {
          FInternalImageList.AddImage(FImages, FImageIndex);
        }
      }
    }
    
    [System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
    protected internal override  void FocusChanged( TWinControl NewFocusControl)
    {
      {
        // Focus on any button makes only that button active; focus on a non-button restores
        // FActive from FDefault. So a default button loses its look while another button has focus
        // and regains it when an edit box takes focus.
        if ((NewFocusControl is TCustomButton))
        {
          FActive = Object.Equals(NewFocusControl, this);
        }
        else
        {
          FActive = FDefault;
        }
        
        SetButtonStyle(FActive);
        base.FocusChanged(NewFocusControl);
      }
    }
    
    public TCustomButton(Component AOwner) : base(AOwner)
    {
      // ControlStyle is assigned, not combined, so only these two flags are set. Image indexes
      // start at -1, which UpdateImages and SetImageIndex treat as no image.
      ControlStyle = TControlStyle.csSetCaption | TControlStyle.csDoubleClicks;
      Width = 75;
      Height = 25;
      TabStop = true;
      FImageChangeLink = new TChangeLink();
      FImageChangeLink.set_OnChange(new TNotifyEvent(ImageListChange));
      FImageMargins = new TImageMargins();
      FImageMargins.set_OnChange(new TNotifyEvent(ImageMarginsChange));
      FInternalImageList = null;
      FCommandLinkHint = "";
      FDisabledImageIndex = -1;
      FElevationRequired = false;
      FHotImageIndex = -1;
      FImageAlignment = TImageAlignment.iaLeft;
      FImageIndex = -1;
      FPressedImageIndex = -1;
      FSelectedImageIndex = -1;
      FStyle = TCustomButton.TButtonStyle.bsPushButton;
    }
    
    public override  void Dispose()
    {
      {
        // Disposed_ stops a second pass. The owned change link, internal list and margins are
        // freed and their fields nulled through a boxed temporary, because FreeAndNil takes an
        // object by reference; Images and DropDownMenu are only referenced and are not freed here.
        if (!Disposed_)
        {
          object Dummy;
          Dummy = FImageChangeLink;
          Elrevia.Vcl.Units.SysUtils.FreeAndNil(ref Dummy);
          FImageChangeLink = Dummy as TChangeLink;
          if (FInternalImageList != null)
          {
            Dummy = FInternalImageList;
            Elrevia.Vcl.Units.SysUtils.FreeAndNil(ref Dummy);
            FInternalImageList = Dummy as TImageList;
          }
          
          Dummy = FImageMargins;
          Elrevia.Vcl.Units.SysUtils.FreeAndNil(ref Dummy);
          FImageMargins = Dummy as TImageMargins;
          base.Dispose();
          Disposed_ = true;
        }
      }
    }
    
    protected internal override  void Click()
    {
      TCustomForm Form;
      Form = Elrevia.Vcl.Units.Forms.GetParentForm(this, true);
      // The form's ModalResult is set before the inherited Click runs; a button without a parent
      // form just clicks.
      if (Form != null)
      {
        Form.ModalResult = ModalResult;
      }
      
      base.Click();
    }
    
    public override  bool UseRightToLeftAlignment()
    {
      // Always returns false, whatever BiDiMode is set.
      return false;
    }
    
    [System.ComponentModel.Browsable(false)]
    public bool Cancel
    {
      get
      {
        return FCancel;
      }
      
      // No window update is needed, because CMDialogKey reads FCancel on each key.
      set
      {
        FCancel = value;
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public string CommandLinkHint
    {
      get
      {
        return FCommandLinkHint;
      }
      
      [param: System.Runtime.InteropServices.In]
      set
      {
        SetCommandLinkHint(value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public bool Default
    {
      get
      {
        return FDefault;
      }
      
      set
      {
        SetDefault(value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    [TImageIndex()]
    public int DisabledImageIndex
    {
      [return: TImageIndex()]
      get
      {
        return FDisabledImageIndex;
      }
      
      [param: System.Runtime.InteropServices.In]
      [param: TImageIndex()]
      set
      {
        SetDisabledImageIndex(value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public TPopupMenu DropDownMenu
    {
      get
      {
        return FDropDownMenu;
      }
      
      [param: System.Runtime.InteropServices.In]
      set
      {
        SetDropDownMenu(value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public bool ElevationRequired
    {
      get
      {
        return FElevationRequired;
      }
      
      [param: System.Runtime.InteropServices.In]
      set
      {
        SetElevationRequired(value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    [TImageIndex()]
    public int HotImageIndex
    {
      [return: TImageIndex()]
      get
      {
        return FHotImageIndex;
      }
      
      [param: System.Runtime.InteropServices.In]
      [param: TImageIndex()]
      set
      {
        SetHotImageIndex(value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public TCustomImageList Images
    {
      get
      {
        return FImages;
      }
      
      [param: System.Runtime.InteropServices.In]
      set
      {
        SetImages(value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public TImageAlignment ImageAlignment
    {
      get
      {
        return FImageAlignment;
      }
      
      [param: System.Runtime.InteropServices.In]
      set
      {
        SetImageAlignment(value);
      }
    }
    
    public int ImageIndex
    {
      [return: TImageIndex()]
      get
      {
        return FImageIndex;
      }
      
      [param: System.Runtime.InteropServices.In]
      [param: TImageIndex()]
      set
      {
        SetImageIndex(value);
      }
    }
    
    public bool stored_ImageIndex()
    {
      return IsImageIndexStored();
    }
    
    [System.ComponentModel.Browsable(false)]
    public TImageMargins ImageMargins
    {
      get
      {
        return FImageMargins;
      }
      
      [param: System.Runtime.InteropServices.In]
      set
      {
        SetImageMargins(value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public TModalResult ModalResult
    {
      get
      {
        return FModalResult;
      }
      
      // Read only in Click, which copies it to the parent form.
      set
      {
        FModalResult = value;
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    [TImageIndex()]
    public int PressedImageIndex
    {
      [return: TImageIndex()]
      get
      {
        return FPressedImageIndex;
      }
      
      [param: System.Runtime.InteropServices.In]
      [param: TImageIndex()]
      set
      {
        SetPressedImageIndex(value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    [TImageIndex()]
    public int SelectedImageIndex
    {
      [return: TImageIndex()]
      get
      {
        return FSelectedImageIndex;
      }
      
      [param: System.Runtime.InteropServices.In]
      [param: TImageIndex()]
      set
      {
        SetSelectedImageIndex(value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public TCustomButton.TButtonStyle Style
    {
      get
      {
        return FStyle;
      }
      
      [param: System.Runtime.InteropServices.In]
      set
      {
        SetStyle(value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public bool TabStop
    {
      get
      {
        return base.TabStop;
      }
      
      set
      {
        base.TabStop = value;
      }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnDropDownClick()
    {
      return FOnDropDownClick;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnDropDownClick(TNotifyEvent Value)
    {
      FOnDropDownClick = Value;
    }
    
    [System.ComponentModel.Browsable(false)]
    public event TNotifyEvent OnDropDownClick
    {
      // Only one handler is held: add replaces any previous handler, and remove clears the event
      // whatever handler is passed.
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
      {
        set_OnDropDownClick(value);
      }
      remove
      {
        set_OnDropDownClick(null);
      }
    }
  }
}
