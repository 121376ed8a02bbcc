/*
 * Shows a hint window for a component, with text either set directly through Title, Description
 * and ImageIndex or taken from a control's Hint string. ShowHint builds a TCustomHintWindow,
 * copies those values into it, positions it and hands it to a TCustomHintShowHideThread: the first
 * call creates that thread, and later calls queue the window and wake the thread. FShow (set by
 * ShowHint, cleared by HideHint) and FWorkComplete (cleared by ShowHint, set by Dispose) are read
 * back through ShowingHint and WorkComplete, and the thread is given this component. PaintHint and
 * SetHintSize take the window and draw or size it. TTaskWindowCheck holds window-enumeration
 * callbacks that look for one window handle.
 */
namespace Elrevia.Vcl {
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using Elrevia.Delphi;

	/// <summary>
	/// Carries the handle to look for in FocusWnd and reports a match in Found; its two methods fit
	/// the Win32 enumeration-callback shape, where a nonzero result lets enumeration continue and
	/// zero stops it.
	/// </summary>
	internal class TTaskWindowCheck {
		/// <summary>
		/// Handle the callbacks compare every enumerated window against; set it before enumeration
		/// starts.
		/// </summary>
		public IntPtr FocusWnd;
		/// <summary>
		/// Stays false until a callback meets FocusWnd, so reset it before reusing the same
		/// instance.
		/// </summary>
		public bool Found;
		public LongBool CheckTaskWindow([THandle] IntPtr Window, [THandle] IntPtr Data) {
			LongBool result;
			
			// Start with a nonzero value so that enumeration continues past every non-matching
			// window.
			result = (LongBool)(-1);
			if (FocusWnd == Window) {
				// Zero stops enumeration at the first match, so Found is set at most once per run.
				result = 0;
				Found = true;
			}
			return result;
		}
		
		/// <summary>
		/// Like CheckTaskWindow, but a window with the right handle only counts when it also
		/// belongs to this process.
		/// </summary>
		public LongBool CheckTaskWindowAll([THandle] IntPtr Window, [THandle] IntPtr Data) {
			LongBool result;
			uint ProcessID;
			
			result = (LongBool)(-1);
			// Fills ProcessID with the process that owns Window; the comparison below uses it to
			// rule out windows of other processes.
			Elrevia.Vcl.Units.Windows.GetWindowThreadProcessId(Window, out ProcessID);
			if ((FocusWnd == Window) && (Elrevia.Vcl.Units.Windows.GetCurrentProcessId(
				 )== ProcessID)) {
				result = 0;
				Found = true;
			}
			return result;
		}
		/// <summary>
		/// Frees the instance through the shared object helper rather than through IDisposable.
		/// </summary>
		public void Free() {
			TObjectHelper.Free(this);
		}
		
		[return: TAliasType(typeof(TClass))]
		public TClass ClassType() {
			return  (TObjectHelper.ClassType(this));
		}
		
		[TMethod(TMethodAttributes.Static | TMethodAttributes.Virtual)]
		public static string ClassName(TTaskWindowCheckClass Self) {
			return TObjectHelper.ClassName(Self);
		}
		
		[TMethod(TMethodAttributes.Static | TMethodAttributes.Virtual)]
		public static bool ClassNameIs(TTaskWindowCheckClass Self, [In] string Name) {
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[TMethod(TMethodAttributes.Static | TMethodAttributes.Virtual)]
		[return: TAliasType(typeof(TClass))]
		public static TClass ClassParent(TTaskWindowCheckClass Self) {
			return TObjectHelper.ClassParent(Self);
		}
		
		[TMethod(TMethodAttributes.Static | TMethodAttributes.Virtual)]
		public static Type ClassInfo(TTaskWindowCheckClass Self) {
			return TObjectHelper.ClassInfo(Self);
		}
		
		[TMethod(TMethodAttributes.Static | TMethodAttributes.Virtual)]
		public static bool InheritsFrom(TTaskWindowCheckClass Self, TClass AClass) {
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[TMethod(TMethodAttributes.Static | TMethodAttributes.Virtual)]
		public static MemberInfo MethodAddress(TTaskWindowCheckClass Self, [In] string AName) {
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		[TMethod(TMethodAttributes.Static | TMethodAttributes.Virtual)]
		public static string MethodName(TTaskWindowCheckClass Self, MemberInfo ACode) {
			return TObjectHelper.MethodName(Self, ACode);
		}
		public object FieldAddress([In] string AName) {
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message) {
			TObjectHelper.Dispatch(this, ref Message);
		}
		
		
		/// <summary>
		/// Metaclass object for TTaskWindowCheck, through which the static ClassName, InheritsFrom
		/// and similar methods get a class to work on without needing an instance.
		/// </summary>
		[CLSCompliant(false), ComVisible(false)]
		public class TTaskWindowCheckClass : TClass
		{
			/// <summary>
			/// Shared metaclass instance; building it runs the static constructor below first.
			/// </summary>
			public static TTaskWindowCheckClass Instance = new TTaskWindowCheckClass();
			public TTaskWindowCheckClass() {
				// Records which runtime type this metaclass stands for, so the helper methods can
				// resolve class information from it.
				FInstanceTypeHandle = typeof(TTaskWindowCheck).TypeHandle;
			}
			static TTaskWindowCheckClass() {
				// Forces TTaskWindowCheck's static constructor to run, and with it the Forms unit
				// initialization it triggers.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TTaskWindowCheck).TypeHandle);
			}
			public virtual object CreateInstance() {
				object result;
				
				result = new TTaskWindowCheck();
				return result;
			}
		}
		
		
		
		/// <summary>
		/// Makes sure the Forms unit has initialized before this class is first used.
		/// </summary>
		static TTaskWindowCheck() {
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Forms).TypeHandle);
		}
	}
	
	[TUnitName("Elrevia.Vcl.Controls")]
	public class TCustomHint: Component, IDisposable, IComponentProtected, IPersistentProtected {
		internal string FTitle;
		internal string FDescription;
		internal TImageList FImages;
		internal int FImageIndex;
		internal TBalloonHintStyle FStyle;
		/// <summary>
		/// Created lazily by the first ShowHint and reused afterwards, so it is null until then and
		/// again after Dispose.
		/// </summary>
		internal TCustomHintShowHideThread FAnimateThread;
		/// <summary>
		/// Delay value in the unit the thread uses; it defaults to 500 here and in the Delay
		/// attribute.
		/// </summary>
		internal uint FShowDelay;
		/// <summary>
		/// True while a hint is meant to be visible; the thread reads it through ShowingHint.
		/// </summary>
		internal bool FShow;
		/// <summary>
		/// Starts at -1, matching the DefaultValue on HideAfter.
		/// </summary>
		internal int FHideAfter;
		/// <summary>
		/// Control whose Hint string produced the last hint, so HideHint(TControl) only hides that
		/// control's hint.
		/// </summary>
		internal TControl FLatestHintControl;
		/// <summary>
		/// False while hint work is pending and true once Dispose has run; readable through
		/// WorkComplete.
		/// </summary>
		internal bool FWorkComplete;
		/// <summary>
		/// Guards Dispose so that a second call does nothing.
		/// </summary>
		protected internal bool Disposed_;
		protected internal bool WorkComplete
		{
			get {
				bool result;
				
				result = FWorkComplete;
				return result;
			}
		}
		/// <summary>
		/// Only raises the show flag again; it does not build or queue a window.
		/// </summary>
		protected internal void ShowAnotherHint() {
			FShow = true;
		}
		/// <summary>
		/// Does nothing when the same list is assigned again, so FreeNotification is not requested
		/// twice for one list.
		/// </summary>
		protected internal void SetImages(TImageList Value) {
			if (!System.Object.Equals((Object)(Value), (Object)(FImages))) {
				FImages = Value;
				if (Images != null) {
					// Asks the image list to notify this component when it is freed, which arrives
					// in Notification as opRemove.
					Images.FreeNotification(this);
				}
			}
		}
		protected internal virtual void Notification(Component AComponent,
		 TOperation Operation) {
			TComponentHelper.Notification(this, AComponent, Operation);
			// When the assigned image list is being removed, the reference is dropped so it cannot
			// be used after the list has gone.
			if ((Operation == TOperation.opRemove) && System.Object.Equals((
			 Object)(AComponent), (Object)(Images))) {
				Images = null;
			}
		}
		/// <summary>
		/// Interface entry point that forwards to the virtual method, so overrides also run when
		/// the framework calls through IComponentProtected.
		/// </summary>
		void IComponentProtected.Notification(Component AComponent, 
		 TOperation Operation) {
			Notification(AComponent, Operation);
		}
		
		/// <summary>
		/// Owner registration happens first through the helper, and then the hint defaults are set.
		/// </summary>
		public TCustomHint(Component AOwner) {
			TComponentHelper.Create(this, AOwner);
			FHideAfter = -1;
			FStyle = TBalloonHintStyle.bhsBalloon;
			FAnimateThread = null;
			FShowDelay = 500;
			FShow = true;
		}
		/// <summary>
		/// Order matters here: hide first, set FWorkComplete, then wake the thread so that once it
		/// resumes it sees the work already marked complete, and only after that free it.
		/// </summary>
		public virtual void Dispose() {
			if (!Disposed_) {
				HideHint();
				FWorkComplete = true;
				if (FAnimateThread != null) {
					// Without this wake-up the thread could stay waiting while it is being freed.
					FAnimateThread.ResumeWork();
					FAnimateThread.Free();
					FAnimateThread = null;
				}
				base.Dispose();
				Disposed_ = true;
			}
		}
		public void ShowHint() {
			// Shows the hint anchored at screen point (0, 0).
			ShowHint(Elrevia.Vcl.Units.Types.Point( 0, 0));
		}
		
		public void ShowHint(TPoint Point) {
			// Turns the point into an empty rectangle, so that a point (10, 20) becomes Rect(10,
			// 20, 10, 20).
			ShowHint(Elrevia.Vcl.Units.Types.Rect( Point.X, Point.Y, Point.X, Point.Y));
		}
		
		/// <summary>
		/// Builds a fresh, unowned hint window for every call and hands it to the animation thread.
		/// </summary>
		public void ShowHint(TRect Rect) {
			TCustomHintWindow Wnd;
			
			FShow = true;
			Wnd = new TCustomHintWindow(null);
			Wnd.HintParent = this;
			// Forces the window handle into existence before the window is filled and positioned.
			Wnd.HandleNeeded();
			// Title, Description and ImageIndex are copied into the window, so changing them later
			// does not affect a window already queued.
			Wnd.FTitle = Title;
			Wnd.FDescription = Description;
			Wnd.FImageIndex = ImageIndex;
			Wnd.PositionAt(Rect);
			// Marks work as pending again before the thread gets the new window.
			FWorkComplete = false;
			if (FAnimateThread == null) {
				// The first call creates the thread with its first window; later calls queue the
				// window and resume the thread instead.
				FAnimateThread = new TCustomHintShowHideThread(Wnd, this);
			}
			else {
				FAnimateThread.QueHintWindow(Wnd);
				FAnimateThread.ResumeWork();
			}
		}
		/// <summary>
		/// Parses Control.Hint as Title|Description|ImageIndex. For example, "Save|Writes the
		/// file|3" gives Title "Save", Description "Writes the file" and ImageIndex 3. A control
		/// whose Hint is empty shows nothing and leaves all state unchanged.
		/// </summary>
		public void ShowHint(TControl Control) {
			int DescriptionSeparator;
			int Idx;
			TPoint Cur;
			string S;
			int Separator;
			
			if (Elrevia.Delphi.Units.System.StrCompare(Control.Hint, "") != 0) {
				S = Control.Hint;
				// Pos returns 0 when no separator exists, which is used below to tell a title-only
				// hint apart.
				Idx = Elrevia.Delphi.Units.System.Pos("|", S);
				DescriptionSeparator = Idx;
				// The short hint is the text before the first separator, or the whole string when
				// there is none.
				Title = Elrevia.Vcl.Units.Controls.GetShortHint(Control.Hint);
				if (DescriptionSeparator != 0) {
					Description = Elrevia.Vcl.Units.Controls.GetLongHint(Control.Hint);
				}
				else {
					// With no separator the whole string is the title, so the description is
					// cleared rather than repeating it.
					Description = "";
				}
				S = Description;
				// A second separator, now inside the description, marks a trailing image index.
				Idx = Elrevia.Delphi.Units.System.Pos("|", S);
				Separator = Idx;
				if (Separator != 0) {
					// The text after that separator must parse as an integer, for example "3" from
					// "Writes the file|3".
					ImageIndex = Elrevia.Vcl.Units.SysUtils.StrToInt(Elrevia.Delphi.Units.System.Copy(Description, Separator + 1,
					 Int32.MaxValue));
					// Keeps only the description text that comes before the image-index separator.
					Description = Elrevia.Delphi.Units.System.Copy(Description, 0, Separator - 1);
				}
				else {
					// -1 stands for no image when the hint has no index part.
					ImageIndex = -1;
				}
				// Remembered before showing, so a later HideHint(control) can check that the hint
				// belongs to this control.
				FLatestHintControl = Control;
				// The hint is anchored at the current mouse position, not at the control's bounds.
				Elrevia.Vcl.Units.Windows.GetCursorPos(out Cur /* out param */);
				ShowHint(Cur);
			}
		}
		/// <summary>
		/// Only clears the flag; the window itself is handled by the thread, which reads
		/// ShowingHint.
		/// </summary>
		public void HideHint() {
			FShow = false;
		}
		
		public void HideHint(TControl HidingControl) {
			// Ignores requests from any control other than the one that produced the last hint, so
			// leaving an older control does not hide a newer hint.
			if (System.Object.Equals((Object)(FLatestHintControl), (Object)(HidingControl))) {
				HideHint();
			}
		}
		
		/// <summary>
		/// Fills the client area, frames it with a one-pixel black border, then measures each
		/// string and draws it centered in its half of the window.
		/// </summary>
		public virtual void PaintHint(TCustomHintWindow HintWindow) {
			TRect r;
			TRect Rect;
			IntPtr oldrgn;
			IntPtr rgn;
			TRect DescRect;
			TRect TitleRect;
			
			// Takes the bottom part of the client area, sized to the window height.
			Rect = Elrevia.Vcl.Units.Types.SplitRect(HintWindow.ClientRect, 
			 TSplitRectType.srBottom, HintWindow.Height);
			HintWindow.Canvas.Brush.Color = (TColor)0xB0FFFF;
			HintWindow.Canvas.FillRect(HintWindow.ClientRect);
			// A region is built around the drawing area so that FrameRgn can outline it and it can
			// be selected into the canvas.
			rgn = Elrevia.Vcl.Units.Windows.CreateRectRgn(Rect.Left, Rect.Top, 
			 Rect.Right, Rect.Bottom);
			// The previous object is kept so the finally block can restore it before the region is
			// deleted.
			oldrgn = Elrevia.Vcl.Units.Windows.SelectObject(HintWindow.Canvas.Handle, 
			 rgn);
			r = default(TRect);
			try {
				HintWindow.Canvas.Brush.Color = TColor.clBlack;
				Elrevia.Vcl.Units.Windows.FrameRgn(HintWindow.Canvas.Handle, rgn, HintWindow.Canvas.Brush.Handle,
				  1, 1);
				if (Elrevia.Delphi.Units.System.StrCompare(HintWindow.FDescription, "") != 0) {
					// With a description present the rectangle is split in half at ratio 0.5;
					// without one the full area is used.
					DescRect = Elrevia.Vcl.Units.Types.SplitRect(Rect, TSplitRectType.srTop,
					 0.5);
				}
				else {
					DescRect = Rect;
				}
				if (Elrevia.Delphi.Units.System.StrCompare(HintWindow.FTitle, "") != 0) {
					TitleRect = Elrevia.Vcl.Units.Types.SplitRect(Rect, TSplitRectType.srBottom,
					 0.5);
				}
				else {
					TitleRect = Rect;
				}
				// A clear brush keeps the text from painting over the filled background.
				HintWindow.Canvas.Brush.Style = TBrushStyle.bsClear;
				// tfCalcRect only measures: r receives the text's size and nothing is drawn.
				HintWindow.Canvas.TextRect(ref r, ref HintWindow.FTitle,
				 TTextFormat.tfCalcRect);
				// Centers the measured size inside the target half, and the text is then drawn
				// from that centered rectangle.
				DescRect = Elrevia.Vcl.Units.Types.CenteredRect(DescRect, r);
				HintWindow.Canvas.TextRect(ref DescRect, ref HintWindow.FTitle, 
				 TTextFormat.tfLeft | TTextFormat.tfNoClip | TTextFormat.tfTop | 
				TTextFormat.tfWordBreak);
				HintWindow.Canvas.TextRect(ref r, ref HintWindow.FDescription,
				 TTextFormat.tfCalcRect);
				TitleRect = Elrevia.Vcl.Units.Types.CenteredRect(TitleRect, r);
				HintWindow.Canvas.TextRect(ref TitleRect, ref HintWindow.FDescription, 
				 TTextFormat.tfLeft | TTextFormat.tfNoClip | TTextFormat.tfTop | TTextFormat.tfWordBreak);
			}
			finally {
				// Runs even if drawing throws, restoring the old object before the region is
				// deleted so that no GDI region handle is left behind.
				Elrevia.Vcl.Units.Windows.SelectObject(HintWindow.Canvas.Handle, 
				 oldrgn);
				Elrevia.Vcl.Units.Windows.DeleteObject(rgn);
			}
		}
		
		/// <summary>
		/// The base version does no non-client drawing.
		/// </summary>
		public virtual void NCPaintHint(TCustomHintWindow HintWindow, [THandle] IntPtr DC) {
		}
		
		/// <summary>
		/// Sizes the window to fit its text, measured from the parent component's current Title and
		/// Description rather than from the window's copies. For a 60x14 title and a 100x28
		/// description, the width is max(60+8, 100+8) = 108 and the height is (14+4) + (28+4) = 50.
		/// </summary>
		public virtual void SetHintSize(TCustomHintWindow HintWindow) {
			int TextWidth;
			int TextHeight;
			int W;
			int H;
			int WasBold;
			int DescWidth;
			TRect R;
			TCustomHint Hint;
			
			H = 0;
			W = 0;
			TextHeight = 0;
			TextWidth = 0;
			R = default(TRect);
			Hint = HintWindow.HintParent;
			if (Elrevia.Delphi.Units.System.StrCompare(Hint.Title, "") != 0) {
				// Remembers whether bold was already set, so the font is only restored when this
				// method turned bold on.
				WasBold = Convert.ToInt32((HintWindow.Canvas.Font.Style & TFontStyles.fsBold) != 0);
				// The title is measured in bold, so its width allows for bold glyphs.
				HintWindow.Canvas.Font.Style = HintWindow.Canvas.Font.Style | TFontStyles.fsBold;
				HintWindow.Canvas.TextRect(ref R, ref Hint.FTitle, 
				 TTextFormat.tfCalcRect | TTextFormat.tfLeft);
				if (WasBold == 0) {
					HintWindow.Canvas.Font.Style = HintWindow.Canvas.Font.Style & ~TFontStyles.fsBold;
				}
				// Adds 8 pixels of horizontal padding to the measured title width.
				TextWidth = Elrevia.Vcl.Units.Types.RectWidth(R) + 8;
				// Adds 4 pixels of vertical padding for each text block that is present.
				TextHeight = (TextHeight + Elrevia.Vcl.Units.Types.RectHeight(R) + 4);
			}
			if (Elrevia.Delphi.Units.System.StrCompare(Hint.Description, "") != 0) {
				HintWindow.Canvas.TextRect(ref R, ref Hint.FDescription, 
				 TTextFormat.tfCalcRect | TTextFormat.tfLeft);
				DescWidth = Elrevia.Vcl.Units.Types.RectWidth(R) + 8;
				// The window is as wide as the wider of the two blocks, and their heights add up.
				TextWidth = Math.Max(TextWidth, DescWidth);
				TextHeight = (TextHeight + Elrevia.Vcl.Units.Types.RectHeight(R) + 4);
			}
			// With both strings empty the window ends up 0 by 0.
			H = H + TextHeight;
			W = W + TextWidth;
			HintWindow.Height = H;
			HintWindow.Width = W;
		}
		/// <summary>
		/// Reports the show flag that ShowHint sets and HideHint clears, not whether a window is
		/// actually on screen.
		/// </summary>
		[Browsable(false)]
		public bool ShowingHint
		{
			get {
				bool result;
				
				result = FShow;
				return result;
			}
		}
		
		[Browsable(false)]
		public string Title
		{
			get {
				string result;
				
				result = FTitle;
				return result;
			}
			set {
				FTitle = value;
			}
		}
		[Browsable(false)]
		public string Description
		{
			get {
				string result;
				
				result = FDescription;
				return result;
			}
			set {
				FDescription = value;
			}
		}
		[TImageIndex]
		[Browsable(false)]
		public int ImageIndex
		{
			[return: TImageIndex]
			get {
				int result;
				
				result = FImageIndex;
				return result;
			}
			[param: TImageIndex]
			set {
				FImageIndex = value;
			}
		}
		
		[Browsable(true)]
		public TImageList Images
		{
			get {
				TImageList result;
				
				result = FImages;
				return result;
			}
			set {
				// Goes through SetImages so that the free notification is registered.
				SetImages(value);
			}
		}
		
		/// <summary>
		/// Default attribute for Style; the constructor sets bhsBalloon.
		/// </summary>
		[Browsable(true), DefaultValue((short)1)]
		public TBalloonHintStyle Style
		{
			get {
				TBalloonHintStyle result;
				
				result = FStyle;
				return result;
			}
			set {
				FStyle = value;
			}
		}
		
		[Browsable(true), DefaultValue(500)]
		public uint Delay
		{
			get {
				uint result;
				
				result = FShowDelay;
				return result;
			}
			set {
				FShowDelay = value;
			}
		}
		
		/// <summary>
		/// -1 is the constructor default.
		/// </summary>
		[Browsable(true), DefaultValue(-1)]
		public int HideAfter
		{
			get {
				int result;
				
				result = FHideAfter;
				return result;
			}
			set {
				FHideAfter = value;
			}
		}
		
		[return: TComponentName]
		protected internal string GetName() {
			return TComponentHelper.GetName(this);
		}
		[System.Runtime.CompilerServices.SpecialName]
		[return: TComponentName]
		public string get_Name() {
			string result;
			
			result = GetName();
			return result;
		}
		protected internal virtual void SetName([In, TComponentName] string NewName) {
			TComponentHelper.SetName(this, NewName);
		}
		/// <summary>
		/// Explicit interface members like this one forward to the protected virtual methods, so
		/// overrides in subclasses also take effect when the framework calls through
		/// IComponentProtected or IPersistentProtected.
		/// </summary>
		void IComponentProtected.SetName(string NewName) {
			SetName(NewName);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_Name([In, TComponentName] string NewName
		 ) {
			SetName(NewName);
		}
		public bool stored_Name() {
			return TComponentHelper.stored_Name(this);
		}
		[return: Variant]
		protected internal object GetTag() {
			return TComponentHelper.GetTag(this);
		}
		[Variant]
		[Browsable(true)]
		public object Tag
		{
			[return: Variant]
			get {
				object result;
				
				result = GetTag();
				return result;
			}
			[param: Variant]
			set {
				SetTag(value);
			}
		}
		protected internal void SetTag([Variant] object Value) {
			TComponentHelper.SetTag(this, Value);
		}
		protected internal void ChangeName([In, TComponentName] string NewName) {
			TComponentHelper.ChangeName(this, NewName);
		}
		protected internal virtual void DefineProperties(TFiler Filer) {
			TComponentHelper.DefineProperties(this, Filer);
		}
		void IPersistentProtected.DefineProperties(TFiler Filer) {
			DefineProperties(Filer);
		}
		protected internal virtual void GetChildren(TGetChildProc Proc, Component Root
		 ) {
			TComponentHelper.GetChildren(this, Proc, Root);
		}
		void IComponentProtected.GetChildren(TGetChildProc Proc, Component Root
		 ) {
			GetChildren(Proc, Root);
		}
		protected internal virtual Component GetChildOwner() {
			return TComponentHelper.GetChildOwner(this);
		}
		Component IComponentProtected.GetChildOwner() {
			return GetChildOwner();
		}
		protected internal virtual Component GetChildParent() {
			return TComponentHelper.GetChildParent(this);
		}
		Component IComponentProtected.GetChildParent() {
			return GetChildParent();
		}
		protected internal virtual MarshalByRefObject GetOwner() {
			return TComponentHelper.GetOwner(this);
		}
		MarshalByRefObject IPersistentProtected.GetOwner() {
			return GetOwner();
		}
		protected internal TComponentSite GetSiteObject() {
			return TComponentHelper.GetSiteObject(this);
		}
		protected internal void HandleDisposed(Object Sender, EventArgs Args) {
			TComponentHelper.HandleDisposed(this, Sender, Args);
		}
		protected internal virtual void Loaded() {
			TComponentHelper.Loaded(this);
		}
		void IComponentProtected.Loaded() {
			Loaded();
		}
		protected internal virtual void PaletteCreated() {
			TComponentHelper.PaletteCreated(this);
		}
		void IComponentProtected.PaletteCreated() {
			PaletteCreated();
		}
		protected internal virtual void ReadState(TReader Reader) {
			TComponentHelper.ReadState(this, Reader);
		}
		void IComponentProtected.ReadState(TReader Reader) {
			ReadState(Reader);
		}
		protected internal void SetAncestor(bool Value) {
			TComponentHelper.SetAncestor(this, Value);
		}
		protected internal void SetDesigning(bool Value, [DefaultParameterValueAttribute(true)] 
		 bool SetChildren) {
			TComponentHelper.SetDesigning(this, Value, SetChildren);
		}
		protected internal void SetInline(bool Value) {
			TComponentHelper.SetInline(this, Value);
		}
		protected internal void SetDesignInstance(bool Value) {
			TComponentHelper.SetDesignInstance(this, Value);
		}
		protected internal virtual void SetChildOrder(Component Child, int Order) {
			TComponentHelper.SetChildOrder(this, Child, Order);
		}
		void IComponentProtected.SetChildOrder(Component Child, int Order) {
			SetChildOrder(Child, Order);
		}
		protected internal virtual void Updating() {
			TComponentHelper.Updating(this);
		}
		void IComponentProtected.Updating() {
			Updating();
		}
		protected internal virtual void Updated() {
			TComponentHelper.Updated(this);
		}
		void IComponentProtected.Updated() {
			Updated();
		}
		protected internal virtual void ValidateRename(Component AComponent, [In] string CurName,
		 [In] string NewName) {
			TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		}
		void IComponentProtected.ValidateRename(Component AComponent, string CurName
		, string NewName) {
			ValidateRename(AComponent, CurName, NewName);
		}
		protected internal virtual void ValidateContainer(Component AComponent) {
			TComponentHelper.ValidateContainer(this, AComponent);
		}
		void IComponentProtected.ValidateContainer(Component AComponent) {
			ValidateContainer(AComponent);
		}
		protected internal virtual void ValidateInsert(Component AComponent) {
			TComponentHelper.ValidateInsert(this, AComponent);
		}
		void IComponentProtected.ValidateInsert(Component AComponent) {
			ValidateInsert(AComponent);
		}
		protected internal virtual void WriteState(TWriter Writer) {
			TComponentHelper.WriteState(this, Writer);
		}
		void IComponentProtected.WriteState(TWriter Writer) {
			WriteState(Writer);
		}
		public void DestroyComponents() {
			TComponentHelper.DestroyComponents(this);
		}
		public void Destroying() {
			TComponentHelper.Destroying(this);
		}
		public virtual bool ExecuteAction(TBasicAction Action) {
			return TComponentHelper.ExecuteAction(this, Action);
		}
		
		public Component FindComponent([In] string AName) {
			return TComponentHelper.FindComponent(this, AName);
		}
		public void FreeNotification(Component AComponent) {
			TComponentHelper.FreeNotification(this, AComponent);
		}
		public void RemoveFreeNotification(Component AComponent) {
			TComponentHelper.RemoveFreeNotification(this, AComponent);
		}
		public TComponentEnumerator GetEnumerator() {
			return TComponentHelper.GetEnumerator(this);
		}
		public virtual Component GetParentComponent() {
			return TComponentHelper.GetParentComponent(this);
		}
		public virtual string GetNamePath() {
			return TComponentHelper.GetNamePath(this);
		}
		public virtual bool HasParent() {
			return TComponentHelper.HasParent(this);
		}
		public void InsertComponent(Component AComponent) {
			TComponentHelper.InsertComponent(this, AComponent);
		}
		public void RemoveComponent(Component AComponent) {
			TComponentHelper.RemoveComponent(this, AComponent);
		}
		public virtual void SetParentComponent(Component Value) {
			TComponentHelper.SetParentComponent(this, Value);
		}
		public void SetSubComponent(bool IsSubComponent) {
			TComponentHelper.SetSubComponent(this, IsSubComponent);
		}
		public virtual bool UpdateAction(TBasicAction Action) {
			return TComponentHelper.UpdateAction(this, Action);
		}
		public bool IsImplementorOf([In, IInterface()] object I) {
			return TComponentHelper.IsImplementorOf(this, I);
		}
		public bool ReferenceInterface([In, IInterface()] object I, TOperation Operation
		) {
			return TComponentHelper.ReferenceInterface(this, I, Operation);
		}
		public static void ChangeComponentName(Component Instance, [In] string NewName
		) {
			TComponentHelper.ChangeComponentName(Instance, NewName);
		}
		public static void SetComponentParent(Component Instance, Component Parent) {
			TComponentHelper.SetComponentParent(Instance, Parent);
		}
		protected internal virtual void AssignTo(MarshalByRefObject Dest) {
			TPersistentHelper.AssignTo(this, Dest);
		}
		void IPersistentProtected.AssignTo(MarshalByRefObject Dest) {
			AssignTo(Dest);
		}
		
		public virtual void Assign(System.MarshalByRefObject Source) {
			TPersistentHelper.Assign(this, Source);
		}
		
		public virtual IDesignerNotify GetRootDesigner() {
			return TPersistentHelper.GetRootDesigner(this);
		}
		
		/// <summary>
		/// Frees through the object helper; Dispose holds the hint-specific cleanup.
		/// </summary>
		public void Free() {
			TObjectHelper.Free(this);
		}
		
		[return: TAliasType(typeof(TClass))]
		public TClass ClassType() {
			return  (TObjectHelper.ClassType(this));
		}
		
		[TMethod(TMethodAttributes.Static | TMethodAttributes.Virtual)]
		public static string ClassName(TCustomHintClass Self) {
			return TObjectHelper.ClassName(Self);
		}
		
		[TMethod(TMethodAttributes.Static | TMethodAttributes.Virtual)]
		public static bool ClassNameIs(TCustomHintClass Self, [In] string Name) {
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[TMethod(TMethodAttributes.Static | TMethodAttributes.Virtual)]
		[return: TAliasType(typeof(TClass))]
		public static TClass ClassParent(TCustomHintClass Self) {
			return TObjectHelper.ClassParent(Self);
		}
		
		[TMethod(TMethodAttributes.Static | TMethodAttributes.Virtual)]
		public static Type ClassInfo(TCustomHintClass Self) {
			return TObjectHelper.ClassInfo(Self);
		}
		
		[TMethod(TMethodAttributes.Static | TMethodAttributes.Virtual)]
		public static bool InheritsFrom(TCustomHintClass Self, TClass AClass) {
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[TMethod(TMethodAttributes.Static | TMethodAttributes.Virtual)]
		public static MemberInfo MethodAddress(TCustomHintClass Self, [In] string AName) {
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		[TMethod(TMethodAttributes.Static | TMethodAttributes.Virtual)]
		public static string MethodName(TCustomHintClass Self, MemberInfo ACode) {
			return TObjectHelper.MethodName(Self, ACode);
		}
		public object FieldAddress([In] string AName) {
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message) {
			TObjectHelper.Dispatch(this, ref Message);
		}
		
		
		/// <summary>
		/// Metaclass object for TCustomHint, used by the static class-information methods and to
		/// create instances by class.
		/// </summary>
		[CLSCompliant(false), ComVisible(false)]
		public class TCustomHintClass: TClass
		{
			public static TCustomHintClass Instance = new TCustomHintClass();
			public TCustomHintClass() {
				FInstanceTypeHandle = typeof(TCustomHint).TypeHandle;
			}
			static TCustomHintClass() {
				// Forces TCustomHint's static constructor to run, which in turn triggers the
				// Controls unit initialization.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomHint).TypeHandle);
			}
			/// <summary>
			/// Creates a new hint with the given owner, so that creation by metaclass applies the
			/// same constructor defaults.
			/// </summary>
			public virtual object CreateInstance(Component AOwner) {
				object result;
				
				result = new TCustomHint(AOwner);
				return result;
			}
			protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID,
			 [In] string ProgID) {
				TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
			}
		}
		
		
		
		/// <summary>
		/// Makes sure the Controls unit has initialized before this class is first used.
		/// </summary>
		static TCustomHint() {
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Controls).TypeHandle);
		}
	}
}
