/*
 * Defines an attribute that may be applied several times to a property or field, together with a
 * nested metaclass object that can build it. Touching the metaclass creates its singleton
 * Instance, then runs the attribute's static constructor, which in turn runs the
 * Elrevia.Delphi.Units.System class constructor. So all three initializers run in that order
 * before the metaclass is used.
 */
using System;

namespace Elrevia.Delphi
{
  [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field, AllowMultiple = true)]
  [TUnitName("Elrevia.Delphi.System")]
  public class RuntimeRequiredAttribute : System.Attribute
  {
    /// <summary>
    /// The AType argument is accepted but not stored, so an applied attribute carries no type
    /// information at run time.
    /// </summary>
    public RuntimeRequiredAttribute(System.Type AType)
      : base()
    {
    }
    static RuntimeRequiredAttribute()
    {
      // Forces the Elrevia.Delphi.Units.System class constructor to run before this attribute type
      // is first used.
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Delphi.Units.System).TypeHandle);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(false)]
    public class MetaRuntimeRequiredAttribute : Elrevia.Delphi.TClass
    {
      public static Elrevia.Delphi.RuntimeRequiredAttribute.MetaRuntimeRequiredAttribute Instance;
      public MetaRuntimeRequiredAttribute()
        : base()
      {
        // Links this metaclass to the attribute type it describes.
        FInstanceTypeHandle = typeof (Elrevia.Delphi.RuntimeRequiredAttribute).TypeHandle;
      }
      static MetaRuntimeRequiredAttribute()
      {
        // Instance is assigned before the outer class constructor is forced, so that constructor
        // and anything it triggers can already see it.
        Elrevia.Delphi.RuntimeRequiredAttribute.MetaRuntimeRequiredAttribute.Instance = new Elrevia.Delphi.RuntimeRequiredAttribute.MetaRuntimeRequiredAttribute();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Delphi.RuntimeRequiredAttribute).TypeHandle);
      }

      /// <summary>
      /// Builds a new attribute for AType through the metaclass, returned as a plain object.
      /// </summary>
      public virtual object CreateInstance(System.Type AType)
      {
        object result = new Elrevia.Delphi.RuntimeRequiredAttribute(AType);
        return result;
      }
    }
  }
}
