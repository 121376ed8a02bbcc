/*
 * Orders ListViewItem objects by the text of one sub-item column, ascending or descending, for use
 * as an IComparer. The remaining instance and class methods forward to
 * Elrevia.Delphi.TObjectHelper, passing this object or its metaclass. The nested metaclass keeps a
 * singleton Instance and can create sorters with a chosen column and direction.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
namespace Main
{
 class TItemSorter : Object, IComparer
 {
  /// <summary>
  /// Index into SubItems, where 0 is the item's own text; an index past the last sub-item makes
  /// Compare throw.
  /// </summary>
  internal int FSortColumn;
  internal bool FDescending;
  public TItemSorter(int Column, bool Descending)
  {
   FSortColumn = Column;
   FDescending = Descending;
  }
  /// <summary>
  /// Both arguments must be ListViewItem, or the casts throw InvalidCastException.
  /// </summary>
  public int Compare(object x, object y)
  {
   int RESULT = 0;
   // String.Compare with no options is culture-sensitive and case-aware, and a null string sorts
   // before any non-null one.
   RESULT = String.Compare(((ListViewItem)(x)).SubItems[FSortColumn].Text, ((ListViewItem)(y)).SubItems[FSortColumn].Text);
   // Flipping the sign reverses the order: "apple" against "banana" gives a negative result
   // ascending and a positive one descending.
   if (FDescending)
    RESULT = -(RESULT);
   return RESULT;
  }
  public void Free()
  {
   Elrevia.Delphi.TObjectHelper.Free(this);
  }

  [return: Elrevia.Delphi.TAliasType(typeof(Elrevia.Delphi.TClass))]
  public Elrevia.Delphi.TClass ClassType()
  {
   return Elrevia.Delphi.TObjectHelper.ClassType(this);
  }

  [Elrevia.Delphi.TMethod(Elrevia.Delphi.MethodAttributes.Class)]
  public static String ClassName(TItemSorter.MetaTItemSorter Self)
  {
   return Elrevia.Delphi.TObjectHelper.ClassName(Self);
  }

  [Elrevia.Delphi.TMethod(Elrevia.Delphi.MethodAttributes.Class)]
  public static bool ClassNameIs(TItemSorter.MetaTItemSorter Self, [System.Runtime.InteropServices.In]String Name)
  {
   return Elrevia.Delphi.TObjectHelper.ClassNameIs(Self, Name);
  }

  [Elrevia.Delphi.TMethod(Elrevia.Delphi.MethodAttributes.Class)]
  [return: Elrevia.Delphi.TAliasType(typeof(Elrevia.Delphi.TClass))]
  public static Elrevia.Delphi.TClass ClassParent(TItemSorter.MetaTItemSorter Self)
  {
   return Elrevia.Delphi.TObjectHelper.ClassParent(Self);
  }

  [Elrevia.Delphi.TMethod(Elrevia.Delphi.MethodAttributes.Class)]
  public static Type ClassInfo(TItemSorter.MetaTItemSorter Self)
  {
   return Elrevia.Delphi.TObjectHelper.ClassInfo(Self);
  }

  [Elrevia.Delphi.TMethod(Elrevia.Delphi.MethodAttributes.Class)]
  public static bool InheritsFrom(TItemSorter.MetaTItemSorter Self, Elrevia.Delphi.TClass AClass)
  {
   return Elrevia.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
  }

  [Elrevia.Delphi.TMethod(Elrevia.Delphi.MethodAttributes.Class)]
  public static MemberInfo MethodAddress(TItemSorter.MetaTItemSorter Self, [System.Runtime.InteropServices.In]String AName)
  {
   return Elrevia.Delphi.TObjectHelper.MethodAddress(Self, AName);
  }

  [Elrevia.Delphi.TMethod(Elrevia.Delphi.MethodAttributes.Class)]
  public static String MethodName(TItemSorter.MetaTItemSorter Self, MemberInfo ACode)
  {
   return Elrevia.Delphi.TObjectHelper.MethodName(Self, ACode);
  }

  public object FieldAddress([System.Runtime.InteropServices.In]String AName)
  {
   return Elrevia.Delphi.TObjectHelper.FieldAddress(this, AName);
  }

  public void Dispatch(ref object Message)
  {
   Elrevia.Delphi.TObjectHelper.Dispatch(this, ref Message);
  }
  /// <summary>
  /// Forces the Main.Units.Main class constructor to run before this sorter type is first used.
  /// </summary>
  static TItemSorter()
  {
   System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Main.Units.Main).TypeHandle);
  }
  [System.Runtime.InteropServices.ComVisible(false)]
  [System.CLSCompliant(false)]
  public class MetaTItemSorter : Elrevia.Delphi.TClass
  {
   public static TItemSorter.MetaTItemSorter Instance;
   public MetaTItemSorter()
     : base()
   {
    FInstanceTypeHandle = typeof(TItemSorter).TypeHandle;
   }
   static MetaTItemSorter()
   {
    // The singleton is created before the sorter's own static constructor is forced, so it exists
    // once the sorter initializes.
    TItemSorter.MetaTItemSorter.Instance = new TItemSorter.MetaTItemSorter();
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TItemSorter).TypeHandle);
   }

   /// <summary>
   /// Equivalent to calling the constructor directly, with the result returned as object.
   /// </summary>
   public virtual object CreateInstance(int Column, bool Descending)
   {
    object result = new TItemSorter(Column, Descending);
    return result;
   }
  }
 }
}
