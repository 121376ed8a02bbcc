/*
 * Holds the process-wide Application and Screen globals and the helper routines around them. These
 * cover enabling and disabling the thread's windows, focus-count snapshots, shift-state decoding,
 * parent-form lookup, hint tracking and the idle timer. The static constructor runs InitializeUnit
 * and then the Controls type initializer, so any use of a Forms member triggers both. The
 * window-enumeration callbacks DoDisableWindow and DoFindWindow get their inputs and return their
 * results through static fields (TaskActiveWindow, TaskWindowList, TaskFirstWindow,
 * TaskFirstTopMost). DisableTaskWindows saves and restores those fields around its enumeration so
 * that its calls can nest. Hint tracking combines a thread message hook, a polling thread and a
 * timer callback, started by HookHintHooks and stopped by UnhookHintHooks.
 */
#pragma warning disable 168
#pragma warning disable 169
#pragma warning disable 414
#pragma warning disable 649
#pragma warning disable 108
#pragma warning disable 109

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;

namespace Elrevia.Vcl.Units
{
  public sealed partial class Forms
  {
    public static TApplication Application;
    public static TScreen Screen;
    [TAliasType(typeof (THintWindow.HintWindowKind))]
    public static THintWindow.HintWindowKind HintWindowClass = THintWindow.HintWindowKind.Instance;
    /// <summary>
    /// Null until InitProcs binds the function from user32.dll; SupportsLayeredWindowAttributes
    /// mirrors whether that binding succeeded.
    /// </summary>
    public static TSetLayeredWindowAttributes SetLayeredWindowAttributes = null;
    public static bool SupportsLayeredWindowAttributes = false;
    public static bool DisableManagedWaitMessageCalls = false;
    /// <summary>
    /// Always true in the code shown.
    /// </summary>
    internal static bool FocusMessages = true;
    /// <summary>
    /// SendFocusMessage compares this counter before and after a message to tell whether the
    /// handler changed it; SaveFocusState and RestoreFocusState snapshot it and put it back.
    /// </summary>
    internal static int FocusCount = 0;
    internal static uint RM_TaskbarCreated;
    /// <summary>
    /// Input to the enumeration callbacks: the window that DoDisableWindow and DoFindWindow must
    /// skip. Both DisableTaskWindows and FindTopMostWindow overwrite it.
    /// </summary>
    internal static IntPtr TaskActiveWindow;
    internal static IntPtr TaskFirstWindow;
    internal static IntPtr TaskFirstTopMost;
    internal static bool DisablingWindows;
    /// <summary>
    /// Head of a singly linked list that DoDisableWindow builds by pushing nodes at the front, so
    /// the list runs from the last window disabled to the first.
    /// </summary>
    internal static WindowListNode TaskWindowList;
    internal static uint HintThreadID;
    internal static HintEvent HintDoneEvent;
    internal static IntPtr HintHook;
    internal static IntPtr HintThread;
    /// <summary>
    /// The three delegates are stored in static readonly fields so they stay reachable for as long
    /// as native code may call them through the timer, thread or hook.
    /// </summary>
    internal static readonly TFNTimerProc HintTimerDelegate = new TFNTimerProc(Forms.HintTimerProc);
    internal static readonly TFNThreadStartRoutine HintThreadDelegate = new TFNThreadStartRoutine(Forms.HintMouseThread);
    internal static readonly TFNHookProc HintHookDelegate = new TFNHookProc(Forms.HintGetMsgHook);
    internal static readonly uint[] MonitorDefaultFlags = new uint[] { 2U, 0U, 1U };
    /// <summary>
    /// Zero means no idle timer is pending; IdleTimerProc resets it to zero when the timer fires.
    /// </summary>
    internal static int IdleTimerHandle;
    internal static TFNTimerProc IdleTimerDelegate;
    internal static bool AppVisible = false;

    static Forms()
    {
      // Runs once, before the first use of any Forms member. The Controls unit's initialization
      // creates Application and Screen, so it is run here too.
      InitializeUnit();
      RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
    }

    internal static Elrevia.Delphi.LongBool IsIconic([In] [THandle] IntPtr hWnd)
    {
      // LongBool uses -1 for true and 0 for false, hence the negation of a 0/1 value below.
      Elrevia.Delphi.LongBool iconic;
      // For the application window, the iconic state comes from Application.FAppIconic rather than
      // from the window itself.
      if (hWnd == Forms.Application.Handle)
        iconic = (Elrevia.Delphi.LongBool) (-(Forms.Application.FAppIconic ? 1 : 0));
      else
        iconic = Windows.IsIconic(hWnd);
      return iconic;
    }

    /// <summary>
    /// The returned value is only meaningful when passed back to RestoreFocusState.
    /// </summary>
    [return: TFocusState]
    public static int SaveFocusState()
    {
      return Forms.FocusCount;
    }

    public static void RestoreFocusState([TFocusState] int FocusState)
    {
      Forms.FocusCount = FocusState;
    }

    internal static void ShowMDIClientEdge([THandle] IntPtr ClientHandle, bool ShowEdge)
    {
      // A zero handle makes the call a no-op.
      if (ClientHandle != IntPtr.Zero)
      {
        int style = (int) (long) Windows.GetWindowLong(ClientHandle, -20);
        if (ShowEdge)
        {
          // If the 512 bit is already in the requested state, the method returns before
          // SetWindowLong and SetWindowPos, so no redundant style write happens.
          if ((style & 512) != 0)
            return;
          style |= 512;
        }
        else
        {
          if ((style & 512) == 0)
            return;
          // -513 is the bitwise complement of 512, so this clears just that bit.
          style &= -513;
        }
        Windows.SetWindowLong(ClientHandle, -20, new IntPtr(style));
        Windows.SetWindowPos(ClientHandle, IntPtr.Zero, 0, 0, 0, 0, 55U);
      }
    }

    internal static void ChangeAppWindow([In] [THandle] IntPtr Handle, [In] bool SetAppWindow, [In] bool RestoreVisibility)
    {
      int exStyle = (int) (long) Windows.GetWindowLong(Handle, -20);
      // Acts only when the 262144 bit differs from what SetAppWindow asks for. For example, with
      // SetAppWindow true and the bit already set, nothing happens.
      if (SetAppWindow && (exStyle & 262144) == 0 || !SetAppWindow && (exStyle & 262144) == 262144)
      {
        bool iconic = (int) Windows.IsIconic(Handle) != 0;
        bool visible = (int) Windows.IsWindowVisible(Handle) != 0;
        // The window is hidden before its style changes and shown again afterwards.
        if (visible || iconic)
          Windows.ShowWindow(Handle, 0);
        if (SetAppWindow)
          Windows.SetWindowLong(Handle, -20, new IntPtr(exStyle | 262144));
        else
          Windows.SetWindowLong(Handle, -20, new IntPtr(exStyle & -262145));
        // The && binds tighter than the ||, so an iconic window is always re-shown with command 6,
        // whatever RestoreVisibility is. A visible, non-iconic window is re-shown with command 5
        // only when RestoreVisibility is true.
        if (RestoreVisibility && visible || iconic)
        {
          if (iconic)
            Windows.ShowWindow(Handle, 6);
          else
            Windows.ShowWindow(Handle, 5);
        }
      }
    }

    /// <summary>
    /// Shuts down the application state in a fixed order. It hides owned popups, stops hints,
    /// destroys components, releases the test library, frees the icon, Screen and Mouse, and
    /// finally unhooks CheckIniChange.
    /// </summary>
    internal static void DoneApplication()
    {
      if (Forms.Application.Handle != IntPtr.Zero)
        Windows.ShowOwnedPopups(Forms.Application.Handle, (Elrevia.Delphi.LongBool) 0);
      Forms.Application.CancelHint();
      Forms.Application.ShowHint = false;
      Forms.Application.Destroying();
      Forms.Application.DestroyComponents();
      if (Forms.Application.FTestLib != IntPtr.Zero)
      {
        Windows.FreeLibrary(Forms.Application.FTestLib);
        Forms.Application.FTestLib = new IntPtr(0);
      }
      if (Forms.Application.Handle != IntPtr.Zero && Forms.Application.FHandleCreated && Controls.NewStyleControls)
        Windows.SendMessage(Forms.Application.Handle, 128U, new IntPtr(1), new IntPtr(0));
      // FreeAndNil takes an object by reference, so each field is copied to an object local, freed
      // and nulled, then cast back into its typed field.
      object icon = Forms.Application.FIcon;
      SysUtils.FreeAndNil(ref icon);
      Forms.Application.FIcon = icon as TIcon;
      object screen = Forms.Screen;
      SysUtils.FreeAndNil(ref screen);
      Forms.Screen = screen as TScreen;
      object mouse = Controls.Mouse;
      SysUtils.FreeAndNil(ref mouse);
      Controls.Mouse = mouse as TMouse;
      Forms.Application.UnhookMainWindow(new TWindowHook(Forms.Application.CheckIniChange));
    }

    /// <summary>
    /// Enumeration callback for DisableTaskWindows. It skips TaskActiveWindow, hidden windows and
    /// already-disabled windows, so the list holds only windows this pass disabled. Returning -1
    /// (true) keeps the enumeration going.
    /// </summary>
    internal static Elrevia.Delphi.LongBool DoDisableWindow([THandle] IntPtr Window, [THandle] IntPtr Data)
    {
      if (Window != Forms.TaskActiveWindow && (int) Windows.IsWindowVisible(Window) != 0 && (int) Windows.IsWindowEnabled(Window) != 0)
      {
        WindowListNode node = new WindowListNode();
        node.Next = Forms.TaskWindowList;
        node.Window = Window;
        Forms.TaskWindowList = node;
        Windows.EnableWindow(Window, (Elrevia.Delphi.LongBool) 0);
      }
      return (Elrevia.Delphi.LongBool) (-1);
    }

    /// <summary>
    /// Disables every visible, enabled top-level window of the current thread except ActiveWindow.
    /// It returns the list of windows it disabled, or null if there were none, for a later
    /// EnableTaskWindows call.
    /// </summary>
    [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    public static object DisableTaskWindows([THandle] IntPtr ActiveWindow)
    {
      object windowList = null;
      // The previous globals are saved and restored in finally, so a nested call does not lose an
      // outer call's list.
      IntPtr savedActiveWindow = Forms.TaskActiveWindow;
      WindowListNode savedWindowList = Forms.TaskWindowList;
      Forms.TaskActiveWindow = ActiveWindow;
      Forms.TaskWindowList = null;
      TFNWndEnumProc tfnWndEnumProc = new TFNWndEnumProc(Forms.DoDisableWindow);
      try
      {
        Forms.DisablingWindows = true;
        try
        {
          Windows.EnumThreadWindows(Windows.GetCurrentThreadId(), tfnWndEnumProc, IntPtr.Zero);
          windowList = Forms.TaskWindowList;
        }
        catch (System.Exception ex)
        {
          // A non-Exception throw arrives wrapped in RuntimeWrappedException; the wrapped object
          // is unwrapped so ExceptObject holds what was actually thrown.
          object raised = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : (object) ex;
          Elrevia.Delphi.Units.System.ExceptObject = raised;
          // Windows disabled before the failure are re-enabled before rethrowing.
          Forms.EnableTaskWindows(Forms.TaskWindowList);
          throw;
        }
      }
      finally
      {
        Forms.DisablingWindows = false;
        Forms.TaskWindowList = savedWindowList;
        Forms.TaskActiveWindow = savedActiveWindow;
      }
      return windowList;
    }

    [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    public static void EnableTaskWindows(object WindowList)
    {
      for (; WindowList is WindowListNode; WindowList = ((WindowListNode) WindowList).Next)
      {
        // Windows destroyed since they were disabled are skipped.
        if ((int) Windows.IsWindow(((WindowListNode) WindowList).Window) != 0)
          Windows.EnableWindow(((WindowListNode) WindowList).Window, (Elrevia.Delphi.LongBool) (-1));
      }
    }

    /// <summary>
    /// Enumeration callback for FindTopMostWindow. It skips TaskActiveWindow, the application
    /// window, hidden windows and disabled windows. It keeps the first window without the 8 bit in
    /// TaskFirstWindow and the first window with it in TaskFirstTopMost.
    /// </summary>
    internal static Elrevia.Delphi.LongBool DoFindWindow([THandle] IntPtr Window, [THandle] IntPtr Param)
    {
      if (Window != Forms.TaskActiveWindow && Window != Forms.Application.Handle && (int) Windows.IsWindowVisible(Window) != 0 && (int) Windows.IsWindowEnabled(Window) != 0)
      {
        if (((long) Windows.GetWindowLong(Window, -20) & 8L) == 0L)
        {
          if (Forms.TaskFirstWindow == IntPtr.Zero)
            Forms.TaskFirstWindow = Window;
        }
        else if (Forms.TaskFirstTopMost == IntPtr.Zero)
          Forms.TaskFirstTopMost = Window;
      }
      return (Elrevia.Delphi.LongBool) (-1);
    }

    [return: THandle]
    internal static IntPtr FindTopMostWindow([THandle] IntPtr ActiveWindow)
    {
      Forms.TaskActiveWindow = ActiveWindow;
      Forms.TaskFirstWindow = new IntPtr(0);
      Forms.TaskFirstTopMost = new IntPtr(0);
      TFNWndEnumProc tfnWndEnumProc = new TFNWndEnumProc(Forms.DoFindWindow);
      Windows.EnumThreadWindows(Windows.GetCurrentThreadId(), tfnWndEnumProc, new IntPtr(0));
      IntPtr intPtr;
      if (Forms.TaskFirstWindow != IntPtr.Zero)
        intPtr = Forms.TaskFirstWindow;
      else
        intPtr = Forms.TaskFirstTopMost;
      return intPtr;
    }

    /// <summary>
    /// SendMessage is synchronous, so the handler has finished by the time the counter is compared.
    /// The result is true when the handler left FocusCount unchanged.
    /// </summary>
    internal static bool SendFocusMessage([THandle] IntPtr Window, ushort Msg)
    {
      int focusCount = Forms.FocusCount;
      Windows.SendMessage(Window, (uint) Msg, new IntPtr(0), new IntPtr(0));
      return Forms.FocusCount == focusCount;
    }

    internal static bool ForegroundTaskCheck(bool CheckAll)
    {
      // A fresh TTaskWindowCheck is created per call, so the callback's FocusWnd and Found state
      // is not shared between calls.
      TTaskWindowCheck finder = new TTaskWindowCheck();
      finder.FocusWnd = Windows.GetActiveWindow();
      finder.Found = false;
      TFNWndEnumProc enumFunc = new TFNWndEnumProc(finder.CheckTaskWindow);
      Windows.EnumThreadWindows(Windows.GetCurrentThreadId(), enumFunc, new IntPtr(0));
      return finder.Found;
    }

    /// <summary>
    /// Registered with Classes in InitializeUnit. It looks up a component by name, comparing with
    /// CompareText and ignoring case. Forms are searched before data modules, so a form wins over a
    /// data module with the same name. Forms in the csInline state are skipped. Null is returned
    /// when nothing matches.
    /// </summary>
    internal static System.ComponentModel.Component FindGlobalComponent([In] string Name)
    {
      System.ComponentModel.Component component;
      int lastForm = Forms.Screen.FormCount - 1;
      for (int index = 0; index <= lastForm; ++index)
      {
        component = Forms.Screen.get_Forms(index);
        if ((TComponentHelper.get_ComponentState(component) & TComponentState.csInline) == 0 && SysUtils.CompareText(Name, TComponentHelper.get_Name(component)) == 0)
          return component;
      }
      int lastDataModule = Forms.Screen.DataModuleCount - 1;
      for (int index = 0; index <= lastDataModule; ++index)
      {
        component = Forms.Screen.get_DataModules(index);
        if (SysUtils.CompareText(Name, TComponentHelper.get_Name(component)) == 0)
          return component;
      }
      return null;
    }

    /// <summary>
    /// Maps mouse-message key flags to a shift state: bit 4 to ssShift, 8 to ssCtrl, 1 to ssLeft, 2
    /// to ssRight and 16 to ssMiddle. The flags carry no Alt bit, so Alt is read live with
    /// GetKeyState(18). For example, Keys = 12 (4|8) gives ssShift|ssCtrl, plus ssAlt if that key
    /// is down.
    /// </summary>
    public static TShiftState KeysToShiftState(ushort Keys)
    {
      TShiftState tshiftState = 0;
      if (((int) Keys & 4) != 0)
        tshiftState |= TShiftState.ssShift;
      if (((int) Keys & 8) != 0)
        tshiftState |= TShiftState.ssCtrl;
      if (((int) Keys & 1) != 0)
        tshiftState |= TShiftState.ssLeft;
      if (((int) Keys & 2) != 0)
        tshiftState |= TShiftState.ssRight;
      if (((int) Keys & 16) != 0)
        tshiftState |= TShiftState.ssMiddle;
      if (Windows.GetKeyState(18) < 0)
        tshiftState |= TShiftState.ssAlt;
      return tshiftState;
    }

    /// <summary>
    /// Shift and Ctrl are read live through GetKeyState, where a negative result means the key is
    /// down. Alt comes from bit 29 (536870912) of KeyData, so KeyData = 0x20000000 yields ssAlt.
    /// </summary>
    public static TShiftState KeyDataToShiftState(int KeyData)
    {
      TShiftState tshiftState = 0;
      if (Windows.GetKeyState(16) < 0)
        tshiftState |= TShiftState.ssShift;
      if (Windows.GetKeyState(17) < 0)
        tshiftState |= TShiftState.ssCtrl;
      if ((KeyData & 536870912) != 0)
        tshiftState |= TShiftState.ssAlt;
      return tshiftState;
    }

    /// <summary>
    /// Each test looks at the high bit (128) of one entry in the array. The array must have at
    /// least 19 entries, otherwise index 18 throws.
    /// </summary>
    public static TShiftState KeyboardStateToShiftState([In] byte[] KeyboardState)
    {
      TShiftState tshiftState = 0;
      if (((int) KeyboardState[16] & 128) != 0)
        tshiftState |= TShiftState.ssShift;
      if (((int) KeyboardState[17] & 128) != 0)
        tshiftState |= TShiftState.ssCtrl;
      if (((int) KeyboardState[18] & 128) != 0)
        tshiftState |= TShiftState.ssAlt;
      if (((int) KeyboardState[1] & 128) != 0)
        tshiftState |= TShiftState.ssLeft;
      if (((int) KeyboardState[2] & 128) != 0)
        tshiftState |= TShiftState.ssRight;
      if (((int) KeyboardState[4] & 128) != 0)
        tshiftState |= TShiftState.ssMiddle;
      return tshiftState;
    }

    public static bool IsAccel(ushort VK, [In] string Str)
    {
      // True when the character for VK matches the hotkey that Menus.GetHotkey extracts from Str,
      // comparing without case in the user locale.
      return SysUtils.CompareText(Elrevia.Delphi.Units.System.CharToString((char) VK), Menus.GetHotkey(Str), TLocaleOptions.loUserLocale) == 0;
    }

    /// <summary>
    /// With TopForm true, the loop climbs to the root control. With false, it stops at the first
    /// TCustomForm, the control itself included. The result is null when the control it stops at is
    /// not a TCustomForm. Control must not be null.
    /// </summary>
    internal static TCustomForm GetRealParentForm(TControl Control, [Optional] [DefaultParameterValue(true)] bool TopForm)
    {
      for (; (TopForm || !(Control is TCustomForm)) && Control.Parent != null; Control = Control.Parent)
        ;
      return Control as TCustomForm;
    }

    [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    public static TCustomForm GetParentForm(TControl Control, [Optional] [DefaultParameterValue(true)] bool TopForm)
    {
      // For a component in the csDesigning state, the nearest form is returned rather than the top
      // one.
      if ((TComponentHelper.get_ComponentState(Control) & TComponentState.csDesigning) != 0)
        TopForm = false;
      return Forms.GetRealParentForm(Control, TopForm);
    }

    public static TCustomForm ValidParentForm(TControl Control, [Optional] [DefaultParameterValue(true)] bool TopForm)
    {
      TCustomForm parentForm = Forms.GetParentForm(Control, TopForm);
      if (parentForm == null)
      {
        EInvalidOperation.OperationErrorKind code = EInvalidOperation.OperationErrorKind.Instance;
        string sParentRequired = Elrevia.Delphi.Units.System.LoadResourceString(typeof (Consts), "Elrevia.Vcl.Consts:SParentRequired");
        // The error message is formatted with the control's name.
        throw EInvalidOperation.CreateFmt(code, sParentRequired, new object[] { Control.Name });
      }
      return parentForm;
    }

    [return: THandle]
    internal static IntPtr GetNonToolWindowPopupParent([THandle] IntPtr WndParent)
    {
      IntPtr parent;
      // The search starts at the parent of WndParent, not WndParent itself, and skips every
      // ancestor whose extended style has the 128 bit.
      for (parent = Windows.GetParent(WndParent); parent != IntPtr.Zero && ((long) Windows.GetWindowLong(parent, -20) & 128L) == 128L; parent = Windows.GetParent(parent))
        ;
      if (parent == IntPtr.Zero)
      {
        // If no such ancestor exists, the main form is used unless its own 128 bit is set; in that
        // case, or with no main form, the application window is used.
        if (Forms.Application.MainForm != null && ((long) Windows.GetWindowLong(Forms.Application.MainForm.Handle, -20) & 128L) == 0L)
          parent = Forms.Application.MainForm.Handle;
        else
          parent = Forms.Application.Handle;
      }
      return parent;
    }

    internal static void DoNestedActivation(uint Msg, TWinControl Control, TCustomForm Form)
    {
      if (Control == null)
        return;
      // Climbs to the nearest enclosing TCustomForm, or to the root control if there is none. Msg
      // is sent to it unless it is Form itself.
      while (Control.Parent != null && !(Control is TCustomForm))
        Control = Control.Parent;
      if (Control == null || object.Equals(Control, Form))
        return;
      Windows.SendMessage(Control.Handle, Msg, IntPtr.Zero, IntPtr.Zero);
    }

    internal static string GetHint(TControl Control)
    {
      string str;
      while (Control != null)
      {
        // Returns the first non-empty Hint found walking up from Control through its parents, or
        // the empty string if none has one.
        if (Elrevia.Delphi.Units.System.StrCompare(Control.Hint, "") != 0)
        {
          str = Control.Hint;
          return str;
        }
        Control = Control.Parent;
      }
      str = "";
      return str;
    }

    internal static TControl GetHintControl(TControl Control)
    {
      // Returns the nearest control, Control itself included, whose ShowHint is set. The result is
      // null when none is found or when the found control is in the csDesigning state.
      while (Control != null && !Control.ShowHint)
        Control = Control.Parent;
      if (Control != null && (TComponentHelper.get_ComponentState(Control) & TComponentState.csDesigning) != 0)
        Control = null;
      return Control;
    }

    internal static void HintTimerProc([THandle] IntPtr Wnd, uint Msg, [THandle] IntPtr TimerID, uint SysTime)
    {
      if (Forms.Application == null)
        return;
      // Exceptions are caught and routed to Application.HandleException, so none propagate out of
      // the timer callback. ExceptObject is cleared afterwards.
      try
      {
        Forms.Application.HintTimerExpired();
      }
      catch (System.Exception ex)
      {
        object raised = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : (object) ex;
        Elrevia.Delphi.Units.System.ExceptObject = raised;
        Forms.Application.HandleException(Forms.Application);
        Elrevia.Delphi.Units.System.ExceptObject = null;
      }
    }

    /// <summary>
    /// Runs on a separate thread that HookHintHooks creates. It polls every 100 ms for as long as
    /// the wait on HintDoneEvent returns 258; UnhookHintHooks sets that event to end the loop.
    /// While a hint control is recorded, it cancels the hint once the cursor is over no VCL window.
    /// </summary>
    internal static uint HintMouseThread(IntPtr Param)
    {
      Forms.HintThreadID = Windows.GetCurrentThreadId();
      while ((uint) Windows.WaitForSingleObject(Forms.HintDoneEvent.Handle, 100U) == 258U)
      {
        if (Forms.Application != null && Forms.Application.FHintControl != null)
        {
          TPoint lpPoint;
          Windows.GetCursorPos(out lpPoint);
          if (Controls.FindVCLWindow(lpPoint) == null)
            Forms.Application.CancelHint();
        }
      }
      return 0;
    }

    [return: THandle]
    internal static IntPtr HintGetMsgHook(int nCode, [THandle] IntPtr wParam, [THandle] IntPtr LParam)
    {
      // The next hook is called first and its result is returned unchanged. IsHintMsg receives a
      // copy of the MSG, so changes to Msg do not reach the message itself.
      IntPtr intPtr = Windows.CallNextHookEx(Forms.HintHook, nCode, wParam, LParam);
      if (nCode >= 0 && Forms.Application != null)
      {
        tagMSG Msg = (tagMSG) Marshal.PtrToStructure(LParam, typeof (tagMSG));
        Forms.Application.IsHintMsg(ref Msg);
      }
      return intPtr;
    }

    /// <summary>
    /// Does nothing while Application.FRunning is set. Otherwise it creates each hint resource only
    /// if it does not exist yet, so repeated calls do not install a second hook or thread.
    /// </summary>
    internal static void HookHintHooks()
    {
      if (!Forms.Application.FRunning)
      {
        if (Forms.HintHook == IntPtr.Zero)
          Forms.HintHook = Windows.SetWindowsHookEx(3, Forms.HintHookDelegate, IntPtr.Zero, Windows.GetCurrentThreadId());
        if (Forms.HintDoneEvent == null)
          Forms.HintDoneEvent = new HintEvent();
        if (Forms.HintThread == IntPtr.Zero)
        {
          uint lpThreadId;
          Forms.HintThread = Windows.CreateThread(IntPtr.Zero, 1000U, Forms.HintThreadDelegate, IntPtr.Zero, 0U, out lpThreadId);
        }
      }
    }

    internal static void UnhookHintHooks()
    {
      if (Forms.HintHook != IntPtr.Zero)
        Windows.UnhookWindowsHookEx(Forms.HintHook);
      Forms.HintHook = new IntPtr(0);
      if (Forms.HintThread != IntPtr.Zero)
      {
        Windows.SetEvent(Forms.HintDoneEvent.Handle);
        // Waiting with uint.MaxValue blocks with no time limit. The wait is skipped when this runs
        // on the hint thread itself, since that thread cannot wait for its own end.
        if (Windows.GetCurrentThreadId() != Forms.HintThreadID)
          Windows.WaitForSingleObject(Forms.HintThread, uint.MaxValue);
        Windows.CloseHandle(Forms.HintThread);
        Forms.HintThread = new IntPtr(0);
      }
    }

    internal static bool GetAnimation()
    {
      tagANIMATIONINFO AnimationInfo = new tagANIMATIONINFO();
      // cbSize must be filled in before the structure is passed to SystemParametersInfo.
      AnimationInfo.cbSize = (uint) Marshal.SizeOf(typeof (tagANIMATIONINFO));
      // Returns false if the call fails or iMinAnimate is zero.
      return (int) Windows.SystemParametersInfo(72U, AnimationInfo.cbSize, ref AnimationInfo, 0U) != 0 && AnimationInfo.iMinAnimate != 0;
    }

    internal static void SetAnimation(bool Value)
    {
      tagANIMATIONINFO AnimationInfo = new tagANIMATIONINFO();
      AnimationInfo.cbSize = (uint) Marshal.SizeOf(typeof (tagANIMATIONINFO));
      AnimationInfo.iMinAnimate = -(Value ? 1 : 0);
      Windows.SystemParametersInfo(73U, AnimationInfo.cbSize, ref AnimationInfo, 0U);
    }

    internal static void ShowWinNoAnimate([THandle] IntPtr Handle, int CmdShow)
    {
      // Animation is turned off only if it was on, and turned back on only in that case, so a
      // setting that was already off stays off.
      bool animation = Forms.GetAnimation();
      if (animation)
        Forms.SetAnimation(false);
      Windows.ShowWindow(Handle, CmdShow);
      if (!animation)
        return;
      Forms.SetAnimation(true);
    }

    internal static void IdleTimerProc([THandle] IntPtr Wnd, uint Msg, [THandle] IntPtr TimerID, uint SysTime)
    {
      if (Forms.Application == null)
        return;
      try
      {
        // The timer is killed and its handle cleared before DoActionIdle runs, so each timer fires
        // once. An exception from DoActionIdle goes to HandleException, like in HintTimerProc.
        Windows.KillTimer(IntPtr.Zero, new IntPtr(Forms.IdleTimerHandle));
        Forms.IdleTimerHandle = 0;
        Forms.Application.DoActionIdle();
      }
      catch (System.Exception ex)
      {
        object raised = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : (object) ex;
        Elrevia.Delphi.Units.System.ExceptObject = raised;
        Forms.Application.HandleException(Forms.Application);
        Elrevia.Delphi.Units.System.ExceptObject = null;
      }
    }

    internal static void InitProcs()
    {
      IntPtr Module = Windows.GetModuleHandle("user32.dll");
      if (Module != IntPtr.Zero)
      {
        // BindProcAddress takes an object by reference, so the field goes through an object local
        // and is cast back after binding.
        object proc = Forms.SetLayeredWindowAttributes;
        WinUtils.BindProcAddress(ref proc, typeof (TSetLayeredWindowAttributes), Module, "SetLayeredWindowAttributes");
        Forms.SetLayeredWindowAttributes = proc as TSetLayeredWindowAttributes;
      }
      Forms.SupportsLayeredWindowAttributes = Forms.SetLayeredWindowAttributes != null;
    }

    /// <summary>
    /// Runs from the static constructor. It binds the optional user32 function, registers the
    /// "TaskbarCreated" message, registers FindGlobalComponent as the global lookup, and marks no
    /// idle timer as pending.
    /// </summary>
    public static void InitializeUnit()
    {
      Forms.InitProcs();
      Forms.RM_TaskbarCreated = Windows.RegisterWindowMessage("TaskbarCreated");
      Classes.RegisterFindGlobalComponentProc(new TFindGlobalComponent(Forms.FindGlobalComponent));
      Forms.IdleTimerHandle = 0;
    }

    private sealed class FormMembers
    {
      private TScrollBarKind TScrollBarKind;
      private TScrollBarInc TScrollBarInc;
      private TScrollBarStyle TScrollBarStyle;
      private TControlScrollBar TControlScrollBar;
      private TWindowState TWindowState;
      private TScrollingWinControl TScrollingWinControl;
      private TFormBorderStyle TFormBorderStyle;
      private TBorderStyle TBorderStyle;
      private IDesignerHook IDesignerHook;
      private IOleForm IOleForm;
      private TFormStyle TFormStyle;
      private TBorderIcon TBorderIcon;
      private TBorderIcons TBorderIcons;
      private TPosition TPosition;
      private TDefaultMonitor TDefaultMonitor;
      private TPrintScale TPrintScale;
      private TShowAction TShowAction;
      private TCloseAction TCloseAction;
      private TCloseEvent TCloseEvent;
      private TCloseQueryEvent TCloseQueryEvent;
      private TFormState TFormState;
      private TShortCutEvent TShortCutEvent;
      private THelpEvent THelpEvent;
      private TPopupMode TPopupMode;
      private IMDIForm IMDIForm;
      private TCustomForm TCustomForm;
      private TForm TForm;
      private TCustomDockForm TCustomDockForm;
      private TMonitor TMonitor;
      private TCursorRec TCursorRec;
      private TCursorRec TCursorRecType;
      private TCursorInfo TCursorInfo;
      private TMonitorDefaultTo TMonitorDefaultTo;
      private TScreen TScreen;
      private TMessageEvent TMessageEvent;
      private TExceptionEvent TExceptionEvent;
      private TGetHandleEvent TGetHandleEvent;
      private TIdleEvent TIdleEvent;
      private TShowHintEvent TShowHintEvent;
      private TWindowHook TWindowHook;
      private TSettingChangeEvent TSettingChangeEvent;
      private object TTaskWindowList;
      private TApplication TApplication;
      private TSetLayeredWindowAttributes TSetLayeredWindowAttributes;
    }
  }
}
