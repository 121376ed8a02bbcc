/*
 * Implements a page of a TPageControl: a client-aligned windowed control that joins a page
 * control's page list, tracks whether its tab is shown, and passes most inherited properties and
 * events straight through. A page joins a control through SetPageControl, which removes it from
 * the old control, reparents it and inserts it into the new control; Dispose undoes the same link.
 * Tab state is worked out in two steps. FTabVisible is the requested state, and UpdateTabShowing
 * combines it with having a page control to set FTabShowing, which drives InsertTab and DeleteTab
 * on the owner. Page and tab positions are computed on demand from the owner's FPages order. Show
 * and hide notifications reach OnShow and OnHide from the showing-changed message, and handler
 * exceptions go to the application's exception handler.
 */
namespace Elrevia.Vcl {
using Elrevia.Delphi;
using Elrevia.Vcl.Units;
using Elrevia.Vcl;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Runtime.CompilerServices;

[Elrevia.Delphi.TUnitName("Elrevia.Vcl.ComCtrls")]
public partial class TTabSheet : Elrevia.Vcl.TWinControl {
  /// <summary>
  /// Image index shown on the tab; SetImageIndex refreshes the tab after a change only while the
  /// tab is showing.
  /// </summary>
  internal int FImageIndex;
  /// <summary>
  /// Owning page control, or null; GetPageIndex and UpdateTabShowing treat null as belonging to no
  /// page list. SetPageControl never assigns this field directly.
  /// </summary>
  internal Elrevia.Vcl.TPageControl FPageControl;
  /// <summary>
  /// Requested tab visibility, set true by the constructor; the tab appears only when a page
  /// control is also set.
  /// </summary>
  internal bool FTabVisible;
  /// <summary>
  /// Whether a tab for this page currently exists in the page control; only SetTabShowing changes
  /// it, each time paired with InsertTab or DeleteTab so the flag and the owner's tabs agree.
  /// </summary>
  internal bool FTabShowing;
  /// <summary>
  /// Last requested highlight state; it is also stored while the component is being read, when
  /// SetHighlighted sends no message.
  /// </summary>
  internal bool FHighlighted;
  /// <summary>
  /// Handler invoked by DoHide when the page stops showing; OnShow's counterpart is FOnShow, called
  /// by DoShow.
  /// </summary>
  internal TNotifyEvent FOnHide;
  internal TNotifyEvent FOnShow;
  /// <summary>
  /// Refreshes the tab text through the page control only while a tab exists. UpdateTabShowing
  /// requests a showing tab only when FPageControl is set, so the owner is reachable here.
  /// </summary>
  [Elrevia.Delphi.MessageMethod(45074)] public virtual void CMTextChanged(ref TMessage Message) {
    if (FTabShowing) {
      FPageControl.UpdateTab(this);
    }
  }
  /// <summary>
  /// The base call runs first so that Showing already holds the new state when choosing between
  /// DoShow and DoHide.
  /// </summary>
  [Elrevia.Delphi.MessageMethod(45081)] public virtual void CMShowingChanged(ref TMessage Message) {
    base.CMShowingChanged(ref Message);
    if (Showing) {
      {
        // Handler exceptions stop here instead of leaving message handling: a runtime-wrapped
        // non-Exception throw is unwrapped, published as ExceptObject while
        // Application.HandleException runs, then cleared.
        try {
          DoShow();
        } catch (System.Exception Ex) {
          object E = Ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Ex).WrappedException : Ex;
          Elrevia.Delphi.Units.System.ExceptObject = E;
          Elrevia.Vcl.Units.Forms.Application.HandleException(this);
          Elrevia.Delphi.Units.System.ExceptObject = null;
        }
      }
    }
    else if (!Showing) {
      {
        // Same unwrap-and-report handling as the show branch, applied to OnHide.
        try {
          DoHide();
        } catch (System.Exception Ex) {
          object E = Ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Ex).WrappedException : Ex;
          Elrevia.Delphi.Units.System.ExceptObject = E;
          Elrevia.Vcl.Units.Forms.Application.HandleException(this);
          Elrevia.Delphi.Units.System.ExceptObject = null;
        }
      }
    }
  }
  /// <summary>
  /// With themes enabled and a nonzero border, this paints the border band itself with the themed
  /// tab-body background and marks the message handled; in every other case the base class paints.
  /// </summary>
  [Elrevia.Delphi.MessageMethod(133)] public virtual void WMNCPaint(ref Elrevia.Vcl.TWMNCPaint Message) {
    TThemeServices ThemeServices = Elrevia.Vcl.Units.Themes.ThemeServices();
    // BorderWidth is cast to uint, so this is an unsigned greater-than-zero test; the
    // non-short-circuit & evaluates both operands.
    if (ThemeServices.ThemesEnabled & (uint)BorderWidth > 0u) {
      System.IntPtr DC = Elrevia.Vcl.Units.Windows.GetWindowDC(Handle);
      {
        try {
          // Example: BorderWidth 3 and ClientRect (0,0,100,50) give R (3,3,103,53), the client
          // area in window-DC coordinates. Excluding it leaves only the border band paintable.
          Elrevia.Vcl.TRect R = ClientRect;
          Elrevia.Vcl.Units.Types.OffsetRect(ref R, (int)(uint)BorderWidth, (int)(uint)BorderWidth);
          Elrevia.Vcl.Units.Windows.ExcludeClipRect(DC, R.Left, R.Top, R.Right, R.Bottom);
          // A window origin of -BorderWidth maps logical (0,0) onto the client corner, so the
          // parent background drawn next lines up with the client coordinate space.
          Elrevia.Vcl.Units.Windows.SetWindowOrgEx(DC, -(int)(uint)BorderWidth, -(int)(uint)BorderWidth, System.IntPtr.Zero);
          Elrevia.Vcl.TThemedElementDetails Details = ThemeServices.GetElementDetails(Elrevia.Vcl.TThemedTab.ttBody);
          ThemeServices.DrawParentBackground(Handle, DC, Details, false);
        }
        finally {
          // Releasing in finally keeps the window DC from leaking when a theme call throws.
          Elrevia.Vcl.Units.Windows.ReleaseDC(Handle, DC);
        }
      }
      // A zero result reports the message as handled, and base non-client painting is skipped.
      Message.Result = System.IntPtr.Zero;
    }
    else {
      base.WMNCPaint(ref Message);
    }
  }
  /// <summary>
  /// With themes enabled, this fills the caller's DC with the parent's themed background and
  /// returns 1; without themes the base class handles the print request.
  /// </summary>
  [Elrevia.Delphi.MessageMethod(792)] public virtual void WMPrintClient(ref Elrevia.Vcl.TWMPrint Message) {
    TThemeServices ThemeServices = Elrevia.Vcl.Units.Themes.ThemeServices();
    if (ThemeServices.ThemesEnabled) {
      ThemeServices.DrawParentBackground(Handle, Message.DC, System.IntPtr.Zero, false);
      Message.Result = (IntPtr)(1);
    }
    else {
      base.WMPrintClient(ref Message);
    }
  }
  /// <summary>
  /// Virtual hook for descendants; it invokes OnHide only when a handler is assigned.
  /// </summary>
  protected internal virtual void DoHide() {
    if (FOnHide != null) {
      FOnHide(this);
    }
  }
  /// <summary>
  /// Virtual hook for descendants; it invokes OnShow only when a handler is assigned.
  /// </summary>
  protected internal virtual void DoShow() {
    if (FOnShow != null) {
      FOnShow(this);
    }
  }
  /// <summary>
  /// After the base reads the streamed state, a page read as a child of a page control joins that
  /// control through the PageControl setter, which adds it to the page list.
  /// </summary>
  protected internal override void ReadState(TReader Reader) {
    base.ReadState(Reader);
    if (Reader.Parent is TPageControl) {
      PageControl = Reader.Parent as TPageControl;
    }
  }
  /// <summary>
  /// Outside streaming, and only before a window handle exists, the original parent width is
  /// reduced by the border on both sides. For example, BorderWidth 4 turns X 200 into 192.
  /// </summary>
  protected internal override void UpdateControlOriginalParentSize(Elrevia.Vcl.TControl AControl, ref Elrevia.Vcl.TPoint AOriginalParentSize) {
    base.UpdateControlOriginalParentSize(AControl, ref AOriginalParentSize);
    if ((TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.TComponentState.csReading) == 0) {
      if (!HandleAllocated()) {
        AOriginalParentSize.X = AOriginalParentSize.X - ((int)(uint)BorderWidth << 1);
      }
    }
  }
  /// <summary>
  /// New pages fill their parent, start hidden, and request a visible, unhighlighted tab; the extra
  /// ControlStyle flags are ORed into the inherited set, not replacing it.
  /// </summary>
  public TTabSheet(System.ComponentModel.Component AOwner) : base(AOwner) {
    Align = Elrevia.Vcl.TAlign.alClient;
    ControlStyle = (Elrevia.Vcl.TControlStyle)((uint)ControlStyle | 787457u);
    Visible = false;
    FTabVisible = true;
    FHighlighted = false;
  }
  /// <summary>
  /// Disposed_ makes repeated calls do nothing. The page clears itself as the owner's undocking
  /// page and leaves the page list before base disposal runs.
  /// </summary>
  public override void Dispose() {
    if (!Disposed_) {
      if (FPageControl != null) {
        if (FPageControl.FUndockingPage == this) {
          FPageControl.FUndockingPage = null;
        }
        FPageControl.RemovePage(this);
      }
      base.Dispose();
      Disposed_ = true;
    }
  }
  [System.ComponentModel.Browsable(false)]
  public Elrevia.Vcl.TPageControl PageControl {
    get {
      Elrevia.Vcl.TPageControl Result = FPageControl;
      return Result;
    }
    set {
      SetPageControl(value);
    }
  }
  [System.ComponentModel.Browsable(false)]
  public int TabIndex {
    get {
      int Result = GetTabIndex();
      return Result;
    }
  }
  [System.ComponentModel.Browsable(true)]
  [System.ComponentModel.DefaultValue(0)]
  new public Elrevia.Vcl.TBorderWidth BorderWidth {
    get {
      Elrevia.Vcl.TBorderWidth Result = base.BorderWidth;
      return Result;
    }
    set {
      base.BorderWidth = value;
    }
  }
  /// <summary>
  /// The get_/set_/stored_ groups for Caption, DoubleBuffered, Enabled, Font, ShowHint and Visible,
  /// and for the bounds Height, Left, Top and Width, forward to the inherited members except where
  /// a stored_ method returns a constant.
  /// </summary>
  [return: TCaption] public string get_Caption() {
    string Result = base.Caption;
    return Result;
  }
  public void set_Caption([In, TCaption] string Value) {
    base.Caption = Value;
  }
  public bool stored_Caption() {
    bool Result = base.stored_Caption();
    return Result;
  }
  public bool get_DoubleBuffered() {
    bool Result = base.DoubleBuffered;
    return Result;
  }
  public void set_DoubleBuffered(bool Value) {
    base.DoubleBuffered = Value;
  }
  public bool stored_DoubleBuffered() {
    bool Result = base.stored_DoubleBuffered();
    return Result;
  }
  [System.ComponentModel.DefaultValue((short)0)]
  [System.ComponentModel.Browsable(true)]
  public Elrevia.Vcl.TDragMode DragMode {
    get {
      Elrevia.Vcl.TDragMode Result = base.DragMode;
      return Result;
    }
    set {
      base.DragMode = value;
    }
  }
  public bool get_Enabled() {
    bool Result = base.Enabled;
    return Result;
  }
  public void set_Enabled(bool Value) {
    base.Enabled = Value;
  }
  public bool stored_Enabled() {
    bool Result = base.stored_Enabled();
    return Result;
  }
  public Elrevia.Vcl.TFont get_Font() {
    Elrevia.Vcl.TFont Result = base.Font;
    return Result;
  }
  public void set_Font(Elrevia.Vcl.TFont Value) {
    base.Font = Value;
  }
  public bool stored_Font() {
    bool Result = base.stored_Font();
    return Result;
  }
  public int get_Height() {
    int Result = base.Height;
    return Result;
  }
  public void set_Height(int Value) {
    base.Height = Value;
  }
  /// <summary>
  /// Reports false regardless of value; the constructor sets Align to alClient, so the page's
  /// bounds follow its parent.
  /// </summary>
  public bool stored_Height() {
    bool Result = false;
    return Result;
  }
  [System.ComponentModel.DefaultValue((short)0)]
  [System.ComponentModel.Browsable(true)]
  public bool Highlighted {
    get {
      bool Result = FHighlighted;
      return Result;
    }
    set {
      SetHighlighted(value);
    }
  }
  [System.ComponentModel.DefaultValue(0)]
  [TImageIndex]
  [System.ComponentModel.Browsable(true)]
  public int ImageIndex {
    [return: TImageIndex] get {
      int Result = FImageIndex;
      return Result;
    }
    [param: TImageIndex] set {
      SetImageIndex(value);
    }
  }
  public int get_Left() {
    int Result = base.Left;
    return Result;
  }
  public void set_Left(int Value) {
    base.Left = Value;
  }
  public bool stored_Left() {
    bool Result = false;
    return Result;
  }
  [System.ComponentModel.Browsable(true)]
  new public Elrevia.Vcl.TSizeConstraints Constraints {
    get {
      Elrevia.Vcl.TSizeConstraints Result = base.Constraints;
      return Result;
    }
    [param: In] set {
      base.Constraints = value;
    }
  }
  /// <summary>
  /// Index in the owner's FPages list; assigning reorders the page and its tab through
  /// SetPageIndex.
  /// </summary>
  public int PageIndex { get {
    int Result = GetPageIndex();
    return Result;
  }
  set {
    SetPageIndex(value);
  } }
  /// <summary>
  /// Reports false for PageIndex regardless of its value.
  /// </summary>
  public bool stored_PageIndex() {
    bool Result = false;
    return Result;
  }
  [System.ComponentModel.DefaultValue((short)(-1))]
  [System.ComponentModel.Browsable(true)]
  new public bool ParentDoubleBuffered {
    get {
      bool Result = base.ParentDoubleBuffered;
      return Result;
    }
    set {
      base.ParentDoubleBuffered = value;
    }
  }
  [System.ComponentModel.DefaultValue((short)(-1))]
  [System.ComponentModel.Browsable(true)]
  public bool ParentFont {
    get {
      bool Result = base.ParentFont;
      return Result;
    }
    set {
      base.ParentFont = value;
    }
  }
  [System.ComponentModel.DefaultValue((short)(-1))]
  [System.ComponentModel.Browsable(true)]
  new public bool ParentShowHint {
    get {
      bool Result = base.ParentShowHint;
      return Result;
    }
    set {
      base.ParentShowHint = value;
    }
  }
  [System.ComponentModel.Browsable(true)]
  new public Elrevia.Vcl.TPopupMenu PopupMenu {
    get {
      Elrevia.Vcl.TPopupMenu Result = base.PopupMenu;
      return Result;
    }
    set {
      base.PopupMenu = value;
    }
  }
  public bool get_ShowHint() {
    bool Result = base.ShowHint;
    return Result;
  }
  public void set_ShowHint(bool Value) {
    base.ShowHint = Value;
  }
  public bool stored_ShowHint() {
    bool Result = base.stored_ShowHint();
    return Result;
  }
  [System.ComponentModel.DefaultValue((short)(-1))]
  [System.ComponentModel.Browsable(true)]
  public bool TabVisible {
    get {
      bool Result = FTabVisible;
      return Result;
    }
    set {
      SetTabVisible(value);
    }
  }
  public int get_Top() {
    int Result = base.Top;
    return Result;
  }
  public void set_Top(int Value) {
    base.Top = Value;
  }
  public bool stored_Top() {
    bool Result = false;
    return Result;
  }
  public bool get_Visible() {
    bool Result = base.Visible;
    return Result;
  }
  public void set_Visible(bool Value) {
    base.Visible = Value;
  }
  public bool stored_Visible() {
    bool Result = false;
    return Result;
  }
  public int get_Width() {
    int Result = base.Width;
    return Result;
  }
  public void set_Width(int Value) {
    base.Width = Value;
  }
  public bool stored_Width() {
    bool Result = false;
    return Result;
  }
  /// <summary>
  /// The event accessors from here on are synchronized on this instance and forward to inherited
  /// storage, except OnHide and OnShow, which use this class's own fields.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)] public Elrevia.Vcl.TContextPopupEvent get_OnContextPopup() {
    Elrevia.Vcl.TContextPopupEvent Result = base.get_OnContextPopup();
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnContextPopup(Elrevia.Vcl.TContextPopupEvent Value) {
    base.set_OnContextPopup(Value);
  }
  new public event Elrevia.Vcl.TContextPopupEvent OnContextPopup {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      base.OnContextPopup += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      base.OnContextPopup -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public Elrevia.Vcl.TDragDropEvent get_OnDragDrop() {
    Elrevia.Vcl.TDragDropEvent Result = base.get_OnDragDrop();
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnDragDrop(Elrevia.Vcl.TDragDropEvent Value) {
    base.set_OnDragDrop(Value);
  }
  new public event Elrevia.Vcl.TDragDropEvent OnDragDrop {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      base.OnDragDrop += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      base.OnDragDrop -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public Elrevia.Vcl.TDragOverEvent get_OnDragOver() {
    Elrevia.Vcl.TDragOverEvent Result = base.get_OnDragOver();
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnDragOver(Elrevia.Vcl.TDragOverEvent Value) {
    base.set_OnDragOver(Value);
  }
  new public event Elrevia.Vcl.TDragOverEvent OnDragOver {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      base.OnDragOver += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      base.OnDragOver -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public Elrevia.Vcl.TEndDragEvent get_OnEndDrag() {
    Elrevia.Vcl.TEndDragEvent Result = base.get_OnEndDrag();
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnEndDrag(Elrevia.Vcl.TEndDragEvent Value) {
    base.set_OnEndDrag(Value);
  }
  new public event Elrevia.Vcl.TEndDragEvent OnEndDrag {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      base.OnEndDrag += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      base.OnEndDrag -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public TNotifyEvent get_OnEnter() {
    TNotifyEvent Result = base.get_OnEnter();
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnEnter(TNotifyEvent Value) {
    base.set_OnEnter(Value);
  }
  new public event TNotifyEvent OnEnter {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      base.OnEnter += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      base.OnEnter -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public TNotifyEvent get_OnExit() {
    TNotifyEvent Result = base.get_OnExit();
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnExit(TNotifyEvent Value) {
    base.set_OnExit(Value);
  }
  new public event TNotifyEvent OnExit {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      base.OnExit += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      base.OnExit -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public TNotifyEvent get_OnHide() {
    TNotifyEvent Result = FOnHide;
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnHide(TNotifyEvent Value) {
    FOnHide = Value;
  }
  /// <summary>
  /// Adding calls set_OnHide, which assigns the field, so an earlier handler is replaced rather
  /// than combined; removing applies Delegate.Remove to the current field.
  /// </summary>
  new public event TNotifyEvent OnHide {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      set_OnHide(value);
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      set_OnHide((TNotifyEvent)System.Delegate.Remove(FOnHide, value));
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public Elrevia.Vcl.TMouseActivateEvent get_OnMouseActivate() {
    Elrevia.Vcl.TMouseActivateEvent Result = base.get_OnMouseActivate();
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnMouseActivate(Elrevia.Vcl.TMouseActivateEvent Value) {
    base.set_OnMouseActivate(Value);
  }
  new public event Elrevia.Vcl.TMouseActivateEvent OnMouseActivate {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      base.OnMouseActivate += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      base.OnMouseActivate -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public Elrevia.Vcl.TMouseEvent get_OnMouseDown() {
    Elrevia.Vcl.TMouseEvent Result = base.get_OnMouseDown();
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnMouseDown(Elrevia.Vcl.TMouseEvent Value) {
    base.set_OnMouseDown(Value);
  }
  new public event Elrevia.Vcl.TMouseEvent OnMouseDown {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      base.OnMouseDown += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      base.OnMouseDown -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public TNotifyEvent get_OnMouseEnter() {
    TNotifyEvent Result = base.get_OnMouseEnter();
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnMouseEnter(TNotifyEvent Value) {
    base.set_OnMouseEnter(Value);
  }
  new public event TNotifyEvent OnMouseEnter {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      base.OnMouseEnter += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      base.OnMouseEnter -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public TNotifyEvent get_OnMouseLeave() {
    TNotifyEvent Result = base.get_OnMouseLeave();
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnMouseLeave(TNotifyEvent Value) {
    base.set_OnMouseLeave(Value);
  }
  new public event TNotifyEvent OnMouseLeave {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      base.OnMouseLeave += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      base.OnMouseLeave -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public Elrevia.Vcl.TMouseMoveEvent get_OnMouseMove() {
    Elrevia.Vcl.TMouseMoveEvent Result = base.get_OnMouseMove();
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnMouseMove(Elrevia.Vcl.TMouseMoveEvent Value) {
    base.set_OnMouseMove(Value);
  }
  new public event Elrevia.Vcl.TMouseMoveEvent OnMouseMove {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      base.OnMouseMove += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      base.OnMouseMove -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public Elrevia.Vcl.TMouseEvent get_OnMouseUp() {
    Elrevia.Vcl.TMouseEvent Result = base.get_OnMouseUp();
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnMouseUp(Elrevia.Vcl.TMouseEvent Value) {
    base.set_OnMouseUp(Value);
  }
  new public event Elrevia.Vcl.TMouseEvent OnMouseUp {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      base.OnMouseUp += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      base.OnMouseUp -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public TNotifyEvent get_OnResize() {
    TNotifyEvent Result = base.get_OnResize();
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnResize(TNotifyEvent Value) {
    base.set_OnResize(Value);
  }
  new public event TNotifyEvent OnResize {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      base.OnResize += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      base.OnResize -= value;
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public TNotifyEvent get_OnShow() {
    TNotifyEvent Result = FOnShow;
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnShow(TNotifyEvent Value) {
    FOnShow = Value;
  }
  /// <summary>
  /// As with OnHide, adding assigns FOnShow through set_OnShow, and removing applies
  /// Delegate.Remove to the field.
  /// </summary>
  new public event TNotifyEvent OnShow {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      set_OnShow(value);
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      set_OnShow((TNotifyEvent)System.Delegate.Remove(FOnShow, value));
    }
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public Elrevia.Vcl.TStartDragEvent get_OnStartDrag() {
    Elrevia.Vcl.TStartDragEvent Result = base.get_OnStartDrag();
    return Result;
  }
  [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnStartDrag(Elrevia.Vcl.TStartDragEvent Value) {
    base.set_OnStartDrag(Value);
  }
  new public event Elrevia.Vcl.TStartDragEvent OnStartDrag {
    [MethodImpl(MethodImplOptions.Synchronized)] add {
      base.OnStartDrag += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove {
      base.OnStartDrag -= value;
    }
  }
  /// <summary>
  /// Forces the ComCtrls unit's static constructor to run before this type is used.
  /// </summary>
  static TTabSheet() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.ComCtrls).TypeHandle);

  }
  /// <summary>
  /// Looks the page up in the owner's FPages; -1 when there is no page control.
  /// </summary>
  internal int GetPageIndex() {
    int Result;
    if (FPageControl != null) {
      Result = FPageControl.FPages.IndexOf(this);
    }
    else {
      Result = -1;
    }
    return Result;
  }
  /// <summary>
  /// Counts pages before this one whose tabs are showing, giving this page's tab position; -1 when
  /// this page's own tab is hidden.
  /// </summary>
  internal int GetTabIndex() {
    int Result;
    int I;
    int StopI_;
    Result = 0;
    if (!FTabShowing) {
      Result--;
    }
    else {
      // Example: with PageIndex 3 the loop visits pages 0, 1 and 2; if their tabs show as true,
      // false, true, the result is 2. With PageIndex 0, StopI_ is -1, no page is visited and the
      // result is 0.
      StopI_ = PageIndex - 1;
      I = 0;
      if (StopI_ >= I) {
        StopI_++;
        do {
          // Each FPages entry is read as a TTabSheet to reach its FTabShowing flag.
          if ((FPageControl.FPages[I] as TTabSheet).FTabShowing) {
            Result++;
          }
          I++;
        }
        while (!(I == StopI_));
      }
    }
    return Result;
  }
  /// <summary>
  /// Outside streaming, this sends the highlight message to the page control's window with this
  /// tab's index and 1 or 0. Without a page control it throws EInvalidOperation before FHighlighted
  /// is changed. While reading, only the field is set.
  /// </summary>
  internal void SetHighlighted(bool Value) {
    if ((TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.TComponentState.csReading) == 0) {
      if (PageControl != null) {
        Elrevia.Vcl.Units.Windows.SendMessage(PageControl.Handle, 4915u, (IntPtr)TabIndex, (IntPtr)(Value ? 1 : 0));
      }
      else {
        throw new EInvalidOperation(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Elrevia.Vcl.Units.Consts), "Elrevia.Vcl.Consts:SPageControlNotSet"));
      }
    }
    FHighlighted = Value;
  }
  /// <summary>
  /// An unchanged index does nothing; a new index is stored and redrawn only when the tab exists.
  /// </summary>
  internal void SetImageIndex([TImageIndex] int Value) {
    if (FImageIndex != Value) {
      FImageIndex = Value;
      if (FTabShowing) {
        FPageControl.UpdateTab(this);
      }
    }
  }
  /// <summary>
  /// Does nothing when the control is unchanged. Otherwise the page leaves the old control's list
  /// first, becomes a child of the new control (Parent null for none), and is then inserted into
  /// the new list.
  /// </summary>
  internal void SetPageControl(Elrevia.Vcl.TPageControl APageControl) {
    if (!object.Equals(FPageControl, APageControl)) {
      if (FPageControl != null) {
        FPageControl.RemovePage(this);
      }
      Parent = APageControl;
      if (APageControl != null) {
        APageControl.InsertPage(this);
      }
    }
  }
  /// <summary>
  /// Moves the page within FPages and moves the matching tab. Example: with 5 pages MaxPageIndex is
  /// 4, so Value 5 raises EListError formatted with 5 and 4. With no page control the call does
  /// nothing.
  /// </summary>
  internal void SetPageIndex(int Value) {
    int TabIndex;
    int MaxPageIndex;
    if (FPageControl != null) {
      MaxPageIndex = FPageControl.FPages.Count - 1;
      if (Value > MaxPageIndex) {
        throw EListError.CreateResFmt(EListError.ListErrorClass.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Elrevia.Vcl.Units.ComStrs), "Elrevia.Vcl.ComStrs:sPageIndexError"), new System.Object[] {Value, MaxPageIndex});
      }
      // The local shadows the property, so this.TabIndex is read before the move and again after
      // it, because moving changes how many showing tabs come first.
      TabIndex = this.TabIndex;
      FPageControl.FPages.Move(PageIndex, Value);
      // The tab moves only if the page had one, meaning the old index was 0 or more.
      if (TabIndex >= 0) {
        FPageControl.MoveTab(TabIndex, this.TabIndex);
      }
    }
  }
  /// <summary>
  /// Keeps FTabShowing and the owner's tabs in step. When showing, the flag is set before
  /// InsertTab; when hiding, the index is captured first, because GetTabIndex returns -1 once the
  /// flag is false, and DeleteTab needs the old position.
  /// </summary>
  internal void SetTabShowing(bool Value) {
    int Index;
    if (FTabShowing != Value) {
      if (Value) {
        FTabShowing = true;
        FPageControl.InsertTab(this);
      }
      else {
        Index = this.TabIndex;
        FTabShowing = false;
        FPageControl.DeleteTab(this, Index);
      }
    }
  }
  /// <summary>
  /// Only a real change triggers UpdateTabShowing.
  /// </summary>
  internal void SetTabVisible(bool Value) {
    if (FTabVisible != Value) {
      FTabVisible = Value;
      UpdateTabShowing();
    }
  }
  /// <summary>
  /// A tab shows only when there is a page control and FTabVisible is true; any other combination
  /// hides it.
  /// </summary>
  internal void UpdateTabShowing() {
    int NewTabShowing;
    if (FPageControl != null) {
      if (FTabVisible) {
        NewTabShowing = 1;
      }
      else {
        NewTabShowing = 0;
      }
    }
    else {
      NewTabShowing = 0;
    }
    SetTabShowing(NewTabShowing != 0);
  }
  [System.CLSCompliant(false)]
  [System.Runtime.InteropServices.ComVisible(false)]
  public class TabSheetClass : Elrevia.Vcl.TWinControl.DockSiteClass {
    /// <summary>
    /// Shared instance created by the static constructor, which also forces TTabSheet's static
    /// constructor to run.
    /// </summary>
    public static Elrevia.Vcl.TTabSheet.TabSheetClass Instance;
    static TabSheetClass() {
      Instance = new Elrevia.Vcl.TTabSheet.TabSheetClass();
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TTabSheet).TypeHandle);
    }
    /// <summary>
    /// The class-reference object records TTabSheet as its instance type and TWinControl's class
    /// reference as its parent. CreateInstance creates a new page for the given owner.
    /// </summary>
    public TabSheetClass() : base() {
      FInstanceTypeHandle = typeof(TTabSheet).TypeHandle;
      FClassParent = Elrevia.Vcl.TWinControl.DockSiteClass.Instance;
    }
    /// <summary>
    /// Creates a TTabSheet owned by AOwner; the return type is object so that it matches the
    /// overridden signature.
    /// </summary>
    override public object CreateControl(System.ComponentModel.Component AOwner) {
      object Result = new TTabSheet(AOwner);
      return Result;
    }
  }
}
}
