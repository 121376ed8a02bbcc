/*
 * Holds a dropdown menu, a popup menu and a dropdown-enabled flag on an action, and pushes each
 * change to every client in FClients that is a TControlActionLink. Each setter compares the new
 * value with the stored one, forwards it to the matching links, stores it and then calls Change.
 * The two menu setters also move the free-notification registration from the old menu to the new
 * one, so the action is told when the menu it currently holds is freed. ControlActionFactory is a
 * class-reference object whose CreateInstance builds a TCustomControlAction for a given owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl.Units;
namespace Elrevia.Vcl
{
  [TUnitName("Elrevia.Vcl.Controls")]
  public class TCustomControlAction : TCustomAction
  {
    /// <summary>
    /// Forwarded to client links and registered for free notification while it is non-null.
    /// </summary>
    internal TPopupMenu FDropdownMenu;
    internal TPopupMenu FPopupMenu;
    internal bool FEnableDropdown;

    /// <summary>
    /// Returns without doing anything when Value is already stored, so assigning the same menu
    /// twice neither re-notifies links nor calls Change. Null is accepted and clears the menu after
    /// the old one is unregistered.
    /// </summary>
    internal void SetDropdownMenu(TPopupMenu Value)
    {
      if (!(this.FDropdownMenu == Value))
      {
        if (this.FDropdownMenu != null)
          this.FDropdownMenu.RemoveFreeNotification(this);
        // Links are updated before FDropdownMenu is overwritten, and clients of any other type are
        // skipped.
        IEnumerator enumerator = this.FClients.GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            object current = enumerator.Current;
            if (current is TControlActionLink)
            {
              if (current is TControlActionLink controlActionLink)
                controlActionLink.SetDropdownMenu(Value);
            }
          }
        }
        finally
        {
          // The enumerator is disposed only if it implements IDisposable, which is what a foreach
          // loop would do.
          if (enumerator is IDisposable disposable)
            disposable.Dispose();
        }
        // The new menu is registered after it is stored, and Change comes last so observers see
        // the updated field.
        this.FDropdownMenu = Value;
        if (this.FDropdownMenu != null)
          this.FDropdownMenu.FreeNotification(this);
        this.Change();
      }
    }

    internal void SetEnableDropdown(bool Value)
    {
      if (this.FEnableDropdown == Value)
        return;
      IEnumerator enumerator = this.FClients.GetEnumerator();
      try
      {
        while (enumerator.MoveNext())
        {
          object current = enumerator.Current;
          if (current is TControlActionLink)
          {
            if (current is TControlActionLink controlActionLink)
              controlActionLink.SetEnableDropdown(Value);
          }
        }
      }
      finally
      {
        if (enumerator is IDisposable disposable)
          disposable.Dispose();
      }
      // The flag is stored only after every link has received the value. An unchanged value
      // returns early and raises no Change.
      this.FEnableDropdown = Value;
      this.Change();
    }

    /// <summary>
    /// Follows the same order as SetDropdownMenu for the popup menu: unregister the old menu,
    /// forward to links, store, register the new menu, then call Change.
    /// </summary>
    internal void SetPopupMenu(TPopupMenu Value)
    {
      if (!(this.FPopupMenu == Value))
      {
        if (this.FPopupMenu != null)
          this.FPopupMenu.RemoveFreeNotification(this);
        IEnumerator enumerator = this.FClients.GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            object current = enumerator.Current;
            if (current is TControlActionLink)
            {
              if (current is TControlActionLink controlActionLink)
                controlActionLink.SetPopupMenu(Value);
            }
          }
        }
        finally
        {
          if (enumerator is IDisposable disposable)
            disposable.Dispose();
        }
        this.FPopupMenu = Value;
        if (this.FPopupMenu != null)
          this.FPopupMenu.FreeNotification(this);
        this.Change();
      }
    }

    /// <summary>
    /// The setter goes through SetDropdownMenu so that links and notifications stay in step;
    /// writing the field directly would bypass both.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public TPopupMenu DropdownMenu
    {
      get
      {
        return this.FDropdownMenu;
      }
      set
      {
        this.SetDropdownMenu(value);
      }
    }

    [System.ComponentModel.Browsable(false)]
    public bool EnableDropdown
    {
      get
      {
        return this.FEnableDropdown;
      }
      set
      {
        this.SetEnableDropdown(value);
      }
    }

    [System.ComponentModel.Browsable(false)]
    public TPopupMenu PopupMenu
    {
      get
      {
        return this.FPopupMenu;
      }
      set
      {
        this.SetPopupMenu(value);
      }
    }

    /// <summary>
    /// Makes the Controls unit type's static constructor run before this class is used.
    /// </summary>
    static TCustomControlAction()
    {
      RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Units.Controls).TypeHandle);
    }

    public TCustomControlAction(Component AOwner)
      : base(AOwner)
    {
    }

    [CLSCompliant(false)]
    [ComVisible(false)]
    public class ControlActionFactory : TCustomAction.CustomActionClass
    {
      /// <summary>
      /// Single shared factory, created by the static constructor.
      /// </summary>
      public static Elrevia.Vcl.TCustomControlAction.ControlActionFactory Instance;

      public ControlActionFactory()
      {
        this.FInstanceTypeHandle = typeof (TCustomControlAction).TypeHandle;
        // Chains this factory to the parent class's factory, mirroring the class hierarchy.
        this.FClassParent = Elrevia.Vcl.TCustomAction.CustomActionClass.Instance;
      }

      static ControlActionFactory()
      {
        Elrevia.Vcl.TCustomControlAction.ControlActionFactory.Instance = new Elrevia.Vcl.TCustomControlAction.ControlActionFactory();
        RuntimeHelpers.RunClassConstructor(typeof (TCustomControlAction).TypeHandle);
      }

      public override object CreateInstance(Component AOwner)
      {
        return new TCustomControlAction(AOwner);
      }
    }
  }
}
