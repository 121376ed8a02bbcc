/*
 * Holds a message record with a numeric message id, two pointer-sized parameters and a
 * pointer-sized result, and a wrapper that reads and writes those same fields through typed views.
 * TMessage stores the four fields and splits WParam and LParam into 16-bit high and low words.
 * TMessageBase gives it IConvertible-shaped members that throw an invalid-conversion exception, so
 * the only To... conversion that can succeed on a TMessage is ToType to a TMessageCracker
 * subclass. TMessageCracker keeps a reference to one TMessage and routes every accessor through
 * it, so changes made through a cracker are seen by that message. Each type has a nested meta
 * class with a singleton Instance and CreateInstance overloads that call the type's constructors,
 * and each static constructor forces the Messages unit class to initialize, directly or through
 * the type it describes.
 */
namespace Elrevia.Vcl
{
  using System;
  using System.ComponentModel;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Elrevia.Delphi;

  /// <summary>
  /// Mutable message record; its public fields can be written directly or through the Hi/Lo word
  /// properties, which change only part of WParam or LParam.
  /// </summary>
  [TUnitName("Elrevia.Vcl.Messages")]
  public class TMessage : TMessageBase, IConvertible
  {
    /// <summary>
    /// Forces the Messages unit class constructor to run before any TMessage member is used;
    /// RunClassConstructor does nothing if that constructor has already run.
    /// </summary>
    static TMessage()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Messages).TypeHandle);
    }

    /// <summary>
    /// Stored signed, while the constructor and TMessageCracker.Msg use UInt32; those entry points
    /// cast between the two representations.
    /// </summary>
    public int Msg;

    /// <summary>
    /// The WParamLo and WParamHi properties treat bits 0-15 and 16-31 of this value as two separate
    /// words.
    /// </summary>
    public IntPtr WParam;

    /// <summary>
    /// Split into words by the LParamLo and LParamHi properties in the same way as WParam.
    /// </summary>
    public IntPtr LParam;

    /// <summary>
    /// Read and written by TMessageCracker.Result and copied by both copy constructors.
    /// </summary>
    public IntPtr Result;

    /// <summary>
    /// Shifts right by 16 and truncates to 16 bits: LParam 0x00050001 gives 5, and on an 8-byte
    /// IntPtr any bits above 31 are dropped by the cast.
    /// </summary>
    internal UInt16 GetLParamHi()
    {
      UInt16 result = (UInt16)(THandleHelper.op_RightShift(LParam, 16));
      return result;
    }

    /// <summary>
    /// Masks down to bits 0-15: LParam 0x00050001 gives 1.
    /// </summary>
    internal UInt16 GetLParamLo()
    {
      UInt16 result = (UInt16)(THandleHelper.op_BitwiseAnd(LParam, 0xffff));
      return result;
    }

    /// <summary>
    /// Same extraction as GetLParamHi, applied to WParam.
    /// </summary>
    internal UInt16 GetWParamHi()
    {
      UInt16 result = (UInt16)(THandleHelper.op_RightShift(WParam, 16));
      return result;
    }

    /// <summary>
    /// Same extraction as GetLParamLo, applied to WParam.
    /// </summary>
    internal UInt16 GetWParamLo()
    {
      UInt16 result = (UInt16)(THandleHelper.op_BitwiseAnd(WParam, 0xffff));
      return result;
    }

    /// <summary>
    /// Keeps only the low word and places Value in bits 16-31: LParam 0x00020001 with Value 5
    /// becomes 0x00050001. The 0xffff mask clears any bits above 31 on an 8-byte IntPtr. Value
    /// &lt;&lt; 16 is computed as int, so Value 0x8000 gives a negative int whose UInt32 cast sets
    /// bit 31.
    /// </summary>
    internal void SetLParamHi([In] UInt16 Value)
    {
      LParam = THandleHelper.op_Implicit(THandleHelper.op_BitwiseAnd(LParam, 0xffff) | (UInt32)(Value << 16));
    }

    /// <summary>
    /// Keeps bits 16-31 and replaces bits 0-15 with Value. With a 4-byte IntPtr the kept bits are
    /// combined as Int32, so a high word of 0x8000 or more gives a negative 32-bit value. With 8
    /// bytes they stay UInt32, which gives a positive value and clears bits above 31.
    /// </summary>
    internal void SetLParamLo([In] UInt16 Value)
    {
      if (IntPtr.Size == 4)
        LParam = THandleHelper.op_Implicit((Int32)(THandleHelper.op_BitwiseAnd(LParam, 0xffff0000)) | Value);
      else
        LParam = THandleHelper.op_Implicit(THandleHelper.op_BitwiseAnd(LParam, 0xffff0000) | (UInt32)Value);
    }

    /// <summary>
    /// Same bit layout as SetLParamHi, applied to WParam.
    /// </summary>
    internal void SetWParamHi([In] UInt16 Value)
    {
      WParam = THandleHelper.op_Implicit(THandleHelper.op_BitwiseAnd(WParam, 0xffff) | (UInt32)(Value << 16));
    }

    /// <summary>
    /// Same size-dependent combination as SetLParamLo, applied to WParam.
    /// </summary>
    internal void SetWParamLo([In] UInt16 Value)
    {
      if (IntPtr.Size == 4)
        WParam = THandleHelper.op_Implicit((Int32)(THandleHelper.op_BitwiseAnd(WParam, 0xffff0000)) | Value);
      else
        WParam = THandleHelper.op_Implicit(THandleHelper.op_BitwiseAnd(WParam, 0xffff0000) | (UInt32)Value);
    }

    /// <summary>
    /// Hides TMessageBase.ToType with new, so code that calls ToType through a TMessageBase
    /// reference gets the base version, which always throws.
    /// </summary>
    protected internal new Object ToType(Type ToType, IFormatProvider Provider)
    {
      Object result = null;
      // IsSubclassOf is strict, so asking for typeof(TMessageCracker) itself is rejected and goes
      // on to Invalid.
      if (ToType.IsSubclassOf(typeof(TMessageCracker)))
      {
        // GetConstructor looks for a public instance constructor taking this object's runtime
        // type, TMessage or a subclass of it.
        ConstructorInfo constructor = ToType.GetConstructor(new Type[] { this.GetType() });
        if (constructor != null)
        {
          // The new cracker receives this instance itself, not a copy, through its constructor.
          result = constructor.Invoke(new Object[] { this });
          return result;
        }
      }
      // Reached for every other target type and when no matching constructor exists; Invalid
      // throws, so the null result is never returned.
      Invalid();
      return result;
    }

    /// <summary>
    /// IConvertible.ToType lands here and calls the hiding ToType above, because this is typed as
    /// TMessage.
    /// </summary>
    object System.IConvertible.ToType(Type ToType, IFormatProvider Provider)
    {
      return this.ToType(ToType, Provider);
    }

    /// <summary>
    /// Leaves Msg at 0 and all three pointer fields at IntPtr.Zero.
    /// </summary>
    public TMessage()
    {
    }

    /// <summary>
    /// Result is not assigned and stays IntPtr.Zero; a Msg above Int32.MaxValue is stored as a
    /// negative Int32.
    /// </summary>
    public TMessage(
      UInt32 Msg,
      [THandle] IntPtr WParam,
      [THandle] IntPtr LParam
    )
    {
      this.Msg = (Int32)Msg;
      this.WParam = WParam;
      this.LParam = LParam;
    }

    /// <summary>
    /// Copies the four fields out of the cracker's wrapped message into a new, independent object;
    /// later changes made through the cracker do not reach this copy. A null Message throws
    /// NullReferenceException.
    /// </summary>
    public TMessage(TMessageCracker Message)
    {
      this.Msg = Message.OriginalMessage.Msg;
      this.WParam = Message.OriginalMessage.WParam;
      this.LParam = Message.OriginalMessage.LParam;
      this.Result = Message.OriginalMessage.Result;
    }

    /// <summary>
    /// Field-by-field copy; IntPtr is a value type, so the new object shares no state with Message.
    /// </summary>
    public TMessage(TMessage Message)
    {
      this.Msg = Message.Msg;
      this.WParam = Message.WParam;
      this.LParam = Message.LParam;
      this.Result = Message.Result;
    }

    /// <summary>
    /// This and the three word properties that follow are thin wrappers over the Get/Set word
    /// methods above; Browsable(false) hides them from property browsers.
    /// </summary>
    [Browsable(false)]
    public UInt16 WParamLo
    {
      get
      {
        UInt16 result = this.GetWParamLo();
        return result;
      }

      [param: In]
      set
      {
        this.SetWParamLo(value);
      }
    }

    [Browsable(false)]
    public UInt16 WParamHi
    {
      get
      {
        UInt16 result = this.GetWParamHi();
        return result;
      }

      [param: In]
      set
      {
        this.SetWParamHi(value);
      }
    }

    [Browsable(false)]
    public UInt16 LParamLo
    {
      get
      {
        UInt16 result = this.GetLParamLo();
        return result;
      }

      [param: In]
      set
      {
        this.SetLParamLo(value);
      }
    }

    [Browsable(false)]
    public UInt16 LParamHi
    {
      get
      {
        UInt16 result = this.GetLParamHi();
        return result;
      }

      [param: In]
      set
      {
        this.SetLParamHi(value);
      }
    }

    /// <summary>
    /// Always TypeCode.Object, the only member of this conversion group that does not throw. It and
    /// each To... method below hide a TMessageBase member with new and forward to it, and the
    /// explicit IConvertible implementations send interface calls to them.
    /// </summary>
    protected internal new TypeCode GetTypeCode()
    {
      TypeCode result = base.GetTypeCode();
      return result;
    }

    TypeCode IConvertible.GetTypeCode()
    {
      return this.GetTypeCode();
    }

    /// <summary>
    /// TMessageBase.ToBoolean calls Invalid, so this throws and never returns; the char, numeric,
    /// DateTime, decimal and string conversions below behave the same way.
    /// </summary>
    protected internal new bool ToBoolean(IFormatProvider Provider)
    {
      bool result = base.ToBoolean(Provider);
      return result;
    }

    bool IConvertible.ToBoolean(IFormatProvider Provider)
    {
      return this.ToBoolean(Provider);
    }

    protected internal new char ToChar(IFormatProvider Provider)
    {
      char result = base.ToChar(Provider);
      return result;
    }

    char IConvertible.ToChar(IFormatProvider Provider)
    {
      return this.ToChar(Provider);
    }

    protected internal new sbyte ToSByte(IFormatProvider Provider)
    {
      sbyte result = base.ToSByte(Provider);
      return result;
    }

    sbyte IConvertible.ToSByte(IFormatProvider Provider)
    {
      return this.ToSByte(Provider);
    }

    protected internal new byte ToByte(IFormatProvider Provider)
    {
      byte result = base.ToByte(Provider);
      return result;
    }

    byte IConvertible.ToByte(IFormatProvider Provider)
    {
      return this.ToByte(Provider);
    }

    protected internal new Int16 ToInt16(IFormatProvider Provider)
    {
      Int16 result = base.ToInt16(Provider);
      return result;
    }

    Int16 IConvertible.ToInt16(IFormatProvider Provider)
    {
      return this.ToInt16(Provider);
    }

    protected internal new UInt16 ToUInt16(IFormatProvider Provider)
    {
      UInt16 result = base.ToUInt16(Provider);
      return result;
    }

    UInt16 IConvertible.ToUInt16(IFormatProvider Provider)
    {
      return this.ToUInt16(Provider);
    }

    protected internal new Int32 ToInt32(IFormatProvider Provider)
    {
      Int32 result = base.ToInt32(Provider);
      return result;
    }

    Int32 IConvertible.ToInt32(IFormatProvider Provider)
    {
      return this.ToInt32(Provider);
    }

    protected internal new UInt32 ToUInt32(IFormatProvider Provider)
    {
      UInt32 result = base.ToUInt32(Provider);
      return result;
    }

    UInt32 IConvertible.ToUInt32(IFormatProvider Provider)
    {
      return this.ToUInt32(Provider);
    }

    protected internal new Int64 ToInt64(IFormatProvider Provider)
    {
      Int64 result = base.ToInt64(Provider);
      return result;
    }

    Int64 IConvertible.ToInt64(IFormatProvider Provider)
    {
      return this.ToInt64(Provider);
    }

    protected internal new UInt64 ToUInt64(IFormatProvider Provider)
    {
      UInt64 result = base.ToUInt64(Provider);
      return result;
    }

    UInt64 IConvertible.ToUInt64(IFormatProvider Provider)
    {
      return this.ToUInt64(Provider);
    }

    protected internal new Single ToSingle(IFormatProvider Provider)
    {
      Single result = base.ToSingle(Provider);
      return result;
    }

    Single IConvertible.ToSingle(IFormatProvider Provider)
    {
      return this.ToSingle(Provider);
    }

    protected internal new Double ToDouble(IFormatProvider Provider)
    {
      Double result = base.ToDouble(Provider);
      return result;
    }

    Double IConvertible.ToDouble(IFormatProvider Provider)
    {
      return this.ToDouble(Provider);
    }

    protected internal new Decimal ToDecimal(IFormatProvider Provider)
    {
      Decimal result = base.ToDecimal(Provider);
      return result;
    }

    Decimal IConvertible.ToDecimal(IFormatProvider Provider)
    {
      return this.ToDecimal(Provider);
    }

    protected internal new DateTime ToDateTime(IFormatProvider Provider)
    {
      DateTime result = base.ToDateTime(Provider);
      return result;
    }

    DateTime IConvertible.ToDateTime(IFormatProvider Provider)
    {
      return this.ToDateTime(Provider);
    }

    /// <summary>
    /// Throws like the others; the parameterless ToString inherited from object is a different
    /// overload and is unaffected.
    /// </summary>
    protected internal new String ToString(IFormatProvider Provider)
    {
      String result = base.ToString(Provider);
      return result;
    }

    String IConvertible.ToString(IFormatProvider Provider)
    {
      return this.ToString(Provider);
    }

    /// <summary>
    /// Class-reference object for TMessage: its singleton records TMessage's type handle, links to
    /// the TMessageBase meta instance as parent, and builds TMessage objects through the
    /// CreateInstance overloads.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaTMessage : TMessageBase.MetaTMessageBase
    {
      /// <summary>
      /// Hides MetaTMessageBase.Instance; assigned once, in the static constructor.
      /// </summary>
      public static new Elrevia.Vcl.TMessage.MetaTMessage Instance;

      /// <summary>
      /// Within this constructor Instance is assigned before TMessage's own class constructor is
      /// forced to run.
      /// </summary>
      static MetaTMessage()
      {
        Elrevia.Vcl.TMessage.MetaTMessage.Instance = new Elrevia.Vcl.TMessage.MetaTMessage();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TMessage).TypeHandle);
      }

      /// <summary>
      /// Reading TMessageBase.MetaTMessageBase.Instance triggers that class's static constructor if
      /// it has not run, so the parent link gets the base singleton.
      /// </summary>
      public MetaTMessage() : base()
      {
        FInstanceTypeHandle = typeof(Elrevia.Vcl.TMessage).TypeHandle;
        FClassParent = TMessageBase.MetaTMessageBase.Instance;
      }

      /// <summary>
      /// Declared new virtual, so a call made through a MetaTMessageBase reference still reaches
      /// the base CreateInstance and builds a TMessageBase, not a TMessage.
      /// </summary>
      public new virtual Object CreateInstance()
      {
        Object result = new Elrevia.Vcl.TMessage();
        return result;
      }

      /// <summary>
      /// Each of these overloads matches one TMessage constructor and returns the new object typed
      /// as Object.
      /// </summary>
      public virtual Object CreateInstance(
        UInt32 Msg,
        [THandle] IntPtr WParam,
        [THandle] IntPtr LParam
      )
      {
        Object result = new Elrevia.Vcl.TMessage(Msg, WParam, LParam);
        return result;
      }

      public virtual Object CreateInstance(TMessageCracker Message)
      {
        Object result = new Elrevia.Vcl.TMessage(Message);
        return result;
      }

      public virtual Object CreateInstance(TMessage Message)
      {
        Object result = new Elrevia.Vcl.TMessage(Message);
        return result;
      }

    }

  }

  /// <summary>
  /// Base of TMessage: refuses every IConvertible-style conversion and passes the object-level
  /// helper calls to Delphi.TObjectHelper.
  /// </summary>
  [TUnitName("Elrevia.Vcl.Messages")]
  public class TMessageBase
  {
    /// <summary>
    /// Throws a plain Exception whose text is loaded from the SInvalidTypeConversion resource
    /// string, so callers never get past this call.
    /// </summary>
    protected internal void Invalid()
    {
      throw new Exception(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Elrevia.Vcl.Units.SysConst), "Elrevia.Vcl.SysConst:SInvalidTypeConversion"));
    }

    /// <summary>
    /// Reported as Object so conversion code treats the message as a reference type rather than a
    /// primitive.
    /// </summary>
    protected internal TypeCode GetTypeCode()
    {
      TypeCode result = TypeCode.Object;
      return result;
    }

    /// <summary>
    /// Invalid runs first, so the false below is never returned; each To... method in this class
    /// follows the same pattern with its own default value.
    /// </summary>
    protected internal bool ToBoolean(IFormatProvider Provider)
    {
      this.Invalid();
      bool result = false;
      return result;
    }

    protected internal byte ToByte(IFormatProvider Provider)
    {
      this.Invalid();
      byte result = 0;
      return result;
    }

    protected internal Char ToChar(IFormatProvider Provider)
    {
      this.Invalid();
      Char result = '\0';
      return result;
    }

    protected internal DateTime ToDateTime(IFormatProvider Provider)
    {
      this.Invalid();
      DateTime result = default(DateTime);
      return result;
    }

    protected internal Decimal ToDecimal(IFormatProvider Provider)
    {
      this.Invalid();
      Decimal result = default(Decimal);
      return result;
    }

    protected internal Double ToDouble(IFormatProvider Provider)
    {
      this.Invalid();
      Double result = 0.0;
      return result;
    }

    protected internal Int16 ToInt16(IFormatProvider Provider)
    {
      this.Invalid();
      Int16 result = 0;
      return result;
    }

    protected internal Int32 ToInt32(IFormatProvider Provider)
    {
      this.Invalid();
      Int32 result = 0;
      return result;
    }

    protected internal Int64 ToInt64(IFormatProvider Provider)
    {
      this.Invalid();
      Int64 result = 0;
      return result;
    }

    protected internal SByte ToSByte(IFormatProvider Provider)
    {
      this.Invalid();
      SByte result = 0;
      return result;
    }

    protected internal Single ToSingle(IFormatProvider Provider)
    {
      this.Invalid();
      Single result = 0;
      return result;
    }

    protected internal String ToString(IFormatProvider Provider)
    {
      this.Invalid();
      String result = "";
      return result;
    }

    /// <summary>
    /// Unlike TMessage.ToType, this version rejects every target type, including cracker classes.
    /// </summary>
    protected internal Object ToType(Type ToType, IFormatProvider Provider)
    {
      this.Invalid();
      Object result = null;
      return result;
    }

    protected internal UInt16 ToUInt16(IFormatProvider Provider)
    {
      this.Invalid();
      UInt16 result = 0;
      return result;
    }

    protected internal UInt32 ToUInt32(IFormatProvider Provider)
    {
      this.Invalid();
      UInt32 result = 0;
      return result;
    }

    protected internal UInt64 ToUInt64(IFormatProvider Provider)
    {
      this.Invalid();
      UInt64 result = 0;
      return result;
    }

    /// <summary>
    /// Free and the members after it delegate to Delphi.TObjectHelper; the static ones take the
    /// meta class object as Self instead of an instance.
    /// </summary>
    public void Free()
    {
      Delphi.TObjectHelper.Free(this);
    }

    [return: TAliasType(typeof(Elrevia.Delphi.TClass))]
    public Delphi.TClass ClassType()
    {
      return Delphi.TObjectHelper.ClassType(this);
    }

    [TMethod(4)]
    public static String ClassName(MetaTMessageBase Self)
    {
      return Delphi.TObjectHelper.ClassName(Self);
    }

    [TMethod(4)]
    public static Boolean ClassNameIs(MetaTMessageBase Self, [In] String Name)
    {
      return Delphi.TObjectHelper.ClassNameIs(Self, Name);
    }

    [TMethod(4)]
    [return: TAliasType(typeof(Elrevia.Delphi.TClass))]
    public static Delphi.TClass ClassParent(MetaTMessageBase Self)
    {
      return Delphi.TObjectHelper.ClassParent(Self);
    }

    [TMethod(4)]
    public static Type ClassInfo(MetaTMessageBase Self)
    {
      return Delphi.TObjectHelper.ClassInfo(Self);
    }

    [TMethod(4)]
    public static Boolean InheritsFrom(MetaTMessageBase Self, Delphi.TClass AClass)
    {
      return Delphi.TObjectHelper.InheritsFrom(Self, AClass);
    }

    [TMethod(4)]
    public static MemberInfo MethodAddress(MetaTMessageBase Self, [In] String AName)
    {
      return Delphi.TObjectHelper.MethodAddress(Self, AName);
    }

    [TMethod(4)]
    public static String MethodName(MetaTMessageBase Self, MemberInfo ACode)
    {
      return Delphi.TObjectHelper.MethodName(Self, ACode);
    }

    public Object FieldAddress([In] String AName)
    {
      return Delphi.TObjectHelper.FieldAddress(this, AName);
    }

    /// <summary>
    /// Message is passed by reference, so the helper can replace the caller's object.
    /// </summary>
    public void Dispatch(ref Object Message)
    {
      Delphi.TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Same unit initialization as the TMessage static constructor, for code that touches
    /// TMessageBase first.
    /// </summary>
    static TMessageBase()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Messages).TypeHandle);
    }

    /// <summary>
    /// Root meta class of this hierarchy; its constructor records the described type handle but
    /// sets no FClassParent.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaTMessageBase : Delphi.TClass
    {
      public static Elrevia.Vcl.TMessageBase.MetaTMessageBase Instance;

      /// <summary>
      /// Creates the singleton, then forces TMessageBase's class constructor, so the Messages unit
      /// is initialized as well.
      /// </summary>
      static MetaTMessageBase()
      {
        Elrevia.Vcl.TMessageBase.MetaTMessageBase.Instance = new Elrevia.Vcl.TMessageBase.MetaTMessageBase();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TMessageBase).TypeHandle);
      }

      public MetaTMessageBase()
      {
        FInstanceTypeHandle = typeof(Elrevia.Vcl.TMessageBase).TypeHandle;
      }

      /// <summary>
      /// Builds a bare TMessageBase, which has no message fields.
      /// </summary>
      public virtual Object CreateInstance()
      {
        Object result = new Elrevia.Vcl.TMessageBase();
        return result;
      }

    }

  }

  /// <summary>
  /// Typed accessor layer over one TMessage: each property reinterprets Msg, WParam, LParam or
  /// Result as another type without storing anything of its own.
  /// </summary>
  [TUnitName("Elrevia.Vcl.Messages")]
  public class TMessageCracker
  {
    /// <summary>
    /// Both constructors assign this. The TMessage overload stores whatever it is given, including
    /// null, and every accessor then throws NullReferenceException.
    /// </summary>
    internal TMessage FMessage;

    [return: THandle]
    protected internal IntPtr GetLParam()
    {
      IntPtr result = FMessage.LParam;
      return result;
    }

    protected internal LongBool GetLParamBool()
    {
      LongBool result = THandleHelper.op_Explicit(LParam);
      return result;
    }

    /// <summary>
    /// From here through GetLParamHWND the handle-typed getters return LParam unchanged; the name
    /// only says how the caller will use it, and no handle is checked.
    /// </summary>
    [return: THandle]
    protected internal IntPtr GetLParamHandle()
    {
      IntPtr result = LParam;
      return result;
    }

    [return: THandle]
    protected internal IntPtr GetLParamHICON()
    {
      IntPtr result = LParam;
      return result;
    }

    [return: THandle]
    protected internal IntPtr GetLParamHMENU()
    {
      IntPtr result = LParam;
      return result;
    }

    [return: THandle]
    protected internal IntPtr GetLParamHWND()
    {
      IntPtr result = LParam;
      return result;
    }

    /// <summary>
    /// Reads a null-terminated string at the address held in LParam with Marshal.PtrToStringAuto,
    /// so LParam must point at readable string memory; IntPtr.Zero gives null.
    /// </summary>
    protected internal String GetLParamLPSTR()
    {
      String result = Marshal.PtrToStringAuto(LParam);
      return result;
    }

    protected internal UInt16 GetLParamHi()
    {
      UInt16 result = FMessage.LParamHi;
      return result;
    }

    protected internal UInt16 GetLParamLo()
    {
      UInt16 result = FMessage.LParamLo;
      return result;
    }

    /// <summary>
    /// Reinterprets the unsigned high word as signed: 0xFFFE becomes -2, while 0x7FFF stays 32767.
    /// </summary>
    protected internal Int16 GetLParamHiSmall()
    {
      Int16 result = (Int16)(FMessage.LParamHi);
      return result;
    }

    protected internal Int16 GetLParamLoSmall()
    {
      Int16 result = (Int16)(FMessage.LParamLo);
      return result;
    }

    /// <summary>
    /// -(nonzero ? 1 : 0) gives -1 for any nonzero high word and 0 for zero, and that Int16 is
    /// converted to WordBool; LParamHi 3 and LParamHi 1 give the same result.
    /// </summary>
    protected internal WordBool GetLParamHiWordBool()
    {
      WordBool result = (WordBool)((Int16)(-(LParamHi != 0 ? 1 : 0)));
      return result;
    }

    protected internal WordBool GetLParamLoWordBool()
    {
      WordBool result = (WordBool)((Int16)(-(LParamLo != 0 ? 1 : 0)));
      return result;
    }

    /// <summary>
    /// Reverses the Int32 storage of Msg: a stored -1 reads as 0xFFFFFFFF.
    /// </summary>
    protected internal UInt32 GetMsg()
    {
      UInt32 result = (UInt32)(FMessage.Msg);
      return result;
    }

    [return: THandle]
    protected internal IntPtr GetResult()
    {
      IntPtr result = FMessage.Result;
      return result;
    }

    [return: THandle]
    protected internal IntPtr GetWParam()
    {
      IntPtr result = FMessage.WParam;
      return result;
    }

    protected internal LongBool GetWParamBool()
    {
      LongBool result = THandleHelper.op_Explicit(WParam);
      return result;
    }

    /// <summary>
    /// As with the LParam handle getters, these return WParam unchanged under different handle
    /// names.
    /// </summary>
    [return: THandle]
    protected internal IntPtr GetWParamHDC()
    {
      IntPtr result = WParam;
      return result;
    }

    [return: THandle]
    protected internal IntPtr GetWParamHFONT()
    {
      IntPtr result = WParam;
      return result;
    }

    [return: THandle]
    protected internal IntPtr GetWParamHMENU()
    {
      IntPtr result = WParam;
      return result;
    }

    [return: THandle]
    protected internal IntPtr GetWParamHRGN()
    {
      IntPtr result = WParam;
      return result;
    }

    [return: THandle]
    protected internal IntPtr GetWParamHWND()
    {
      IntPtr result = WParam;
      return result;
    }

    /// <summary>
    /// Same string read as GetLParamLPSTR, from the address held in WParam.
    /// </summary>
    protected internal String GetWParamLPSTR()
    {
      String result = Marshal.PtrToStringAuto(WParam);
      return result;
    }

    [return: THandle]
    protected internal IntPtr GetWParamHandle()
    {
      IntPtr result = WParam;
      return result;
    }

    protected internal UInt16 GetWParamHi()
    {
      UInt16 result = FMessage.WParamHi;
      return result;
    }

    protected internal UInt16 GetWParamLo()
    {
      UInt16 result = FMessage.WParamLo;
      return result;
    }

    protected internal Int16 GetWParamHiSmall()
    {
      Int16 result = (Int16)(FMessage.WParamHi);
      return result;
    }

    protected internal Int16 GetWParamLoSmall()
    {
      Int16 result = (Int16)(FMessage.WParamLo);
      return result;
    }

    protected internal WordBool GetWParamHiWordBool()
    {
      WordBool result = (WordBool)((Int16)(-(WParamHi != 0 ? 1 : 0)));
      return result;
    }

    protected internal WordBool GetWParamLoWordBool()
    {
      WordBool result = (WordBool)((Int16)(-(WParamLo != 0 ? 1 : 0)));
      return result;
    }

    /// <summary>
    /// The raw setters write FMessage directly; the typed setters below go through the LParam and
    /// WParam properties, which end up here.
    /// </summary>
    protected internal void SetLParam([In] [THandle] IntPtr Value)
    {
      FMessage.LParam = Value;
    }

    /// <summary>
    /// Value is converted to Int32 before widening to a pointer-sized value, so only its 32-bit
    /// value reaches LParam.
    /// </summary>
    protected internal void SetLParamBool([In] LongBool Value)
    {
      LParam = THandleHelper.op_Implicit((Int32)(Value));
    }

    protected internal void SetLParamHandle([In] [THandle] IntPtr Value)
    {
      LParam = Value;
    }

    protected internal void SetLParamHICON([In] [THandle] IntPtr Value)
    {
      LParam = Value;
    }

    protected internal void SetLParamHMENU([In] [THandle] IntPtr Value)
    {
      LParam = Value;
    }

    protected internal void SetLParamHWND([In] [THandle] IntPtr Value)
    {
      LParam = Value;
    }

    /// <summary>
    /// LParam itself is not changed: the bytes from PlatformBytesOf are copied into the memory
    /// LParam already points to, so that memory must exist and be at least as long as the byte
    /// array.
    /// </summary>
    protected internal void SetLParamLPSTR([In] String Value)
    {
      Byte[] nativeValue;
      nativeValue = Elrevia.Delphi.Units.System.PlatformBytesOf(Value);
      Marshal.Copy(nativeValue, 0, LParam, nativeValue != null ? nativeValue.Length : 0);
    }

    protected internal void SetLParamHi([In] UInt16 Value)
    {
      FMessage.LParamHi = Value;
    }

    protected internal void SetLParamLo([In] UInt16 Value)
    {
      FMessage.LParamLo = Value;
    }

    /// <summary>
    /// Stores the two's-complement bits: -2 becomes high word 0xFFFE, which GetLParamHiSmall reads
    /// back as -2 and LParamHi as 65534.
    /// </summary>
    protected internal void SetLParamHiSmall([In] Int16 Value)
    {
      FMessage.LParamHi = (UInt16)(Value);
    }

    protected internal void SetLParamLoSmall([In] Int16 Value)
    {
      FMessage.LParamLo = (UInt16)(Value);
    }

    /// <summary>
    /// Converts the WordBool to Int16 and reinterprets it as unsigned, so an Int16 value of -1
    /// becomes 0xFFFF in the high word.
    /// </summary>
    protected internal void SetLParamHiWordBool([In] WordBool Value)
    {
      LParamHi = (UInt16)((Int16)(Value));
    }

    protected internal void SetLParamLoWordBool([In] WordBool Value)
    {
      LParamLo = (UInt16)((Int16)(Value));
    }

    /// <summary>
    /// Unchecked reinterpretation: 0x80000000 is stored as Int32.MinValue, and GetMsg returns
    /// 0x80000000 again.
    /// </summary>
    protected internal void SetMsg([In] UInt32 Value)
    {
      FMessage.Msg = (Int32)(Value);
    }

    protected internal void SetResult([In] [THandle] IntPtr Value)
    {
      FMessage.Result = Value;
    }

    protected internal void SetWParam([In] [THandle] IntPtr Value)
    {
      FMessage.WParam = Value;
    }

    protected internal void SetWParamBool([In] LongBool Value)
    {
      WParam = THandleHelper.op_Implicit((Int32)(Value));
    }

    protected internal void SetWParamHDC([In] [THandle] IntPtr Value)
    {
      WParam = Value;
    }

    protected internal void SetWParamHFONT([In] [THandle] IntPtr Value)
    {
      WParam = Value;
    }

    protected internal void SetWParamHMENU([In] [THandle] IntPtr Value)
    {
      WParam = Value;
    }

    protected internal void SetWParamHRGN([In] [THandle] IntPtr Value)
    {
      WParam = Value;
    }

    protected internal void SetWParamHWND([In] [THandle] IntPtr Value)
    {
      WParam = Value;
    }

    /// <summary>
    /// Same in-place copy as SetLParamLPSTR, into the memory WParam points to; WParam itself is
    /// unchanged.
    /// </summary>
    protected internal void SetWParamLPSTR([In] String Value)
    {
      Byte[] nativeValue;
      nativeValue = Elrevia.Delphi.Units.System.PlatformBytesOf(Value);
      Marshal.Copy(nativeValue, 0, WParam, nativeValue != null ? nativeValue.Length : 0);
    }

    protected internal void SetWParamHandle([In] [THandle] IntPtr Value)
    {
      WParam = Value;
    }

    /// <summary>
    /// Goes through TMessage.WParamHi, so the bit rules of TMessage.SetWParamHi apply, including
    /// clearing bits above 31 on an 8-byte WParam.
    /// </summary>
    protected internal void SetWParamHi([In] UInt16 Value)
    {
      FMessage.WParamHi = Value;
    }

    protected internal void SetWParamLo([In] UInt16 Value)
    {
      FMessage.WParamLo = Value;
    }

    protected internal void SetWParamHiSmall([In] Int16 Value)
    {
      FMessage.WParamHi = (UInt16)(Value);
    }

    protected internal void SetWParamLoSmall([In] Int16 Value)
    {
      FMessage.WParamLo = (UInt16)(Value);
    }

    protected internal void SetWParamHiWordBool([In] WordBool Value)
    {
      WParamHi = (UInt16)((Int16)(Value));
    }

    protected internal void SetWParamLoWordBool([In] WordBool Value)
    {
      WParamLo = (UInt16)((Int16)(Value));
    }

    /// <summary>
    /// This property and the ones after it pass through the Get/Set methods above and act on
    /// FMessage; they are protected internal, so outside code uses OriginalMessage or a subclass.
    /// </summary>
    protected internal UInt32 Msg
    {
      get
      {
        UInt32 result = this.GetMsg();
        return result;
      }

      [param: In]
      set
      {
        this.SetMsg(value);
      }
    }

    [THandle]
    protected internal IntPtr WParam
    {
      [return: THandle]
      get
      {
        IntPtr result = this.GetWParam();
        return result;
      }

      [param: In]
      [param: THandle]
      set
      {
        this.SetWParam(value);
      }
    }

    [THandle]
    protected internal IntPtr LParam
    {
      [return: THandle]
      get
      {
        IntPtr result = this.GetLParam();
        return result;
      }

      [param: In]
      [param: THandle]
      set
      {
        this.SetLParam(value);
      }
    }

    [THandle]
    protected internal IntPtr Result
    {
      [return: THandle]
      get
      {
        IntPtr result = this.GetResult();
        return result;
      }

      [param: In]
      [param: THandle]
      set
      {
        this.SetResult(value);
      }
    }

    protected internal UInt16 WParamLo
    {
      get
      {
        UInt16 result = this.GetWParamLo();
        return result;
      }

      [param: In]
      set
      {
        this.SetWParamLo(value);
      }
    }

    protected internal UInt16 WParamHi
    {
      get
      {
        UInt16 result = this.GetWParamHi();
        return result;
      }

      [param: In]
      set
      {
        this.SetWParamHi(value);
      }
    }

    protected internal UInt16 LParamLo
    {
      get
      {
        UInt16 result = this.GetLParamLo();
        return result;
      }

      [param: In]
      set
      {
        this.SetLParamLo(value);
      }
    }

    protected internal UInt16 LParamHi
    {
      get
      {
        UInt16 result = this.GetLParamHi();
        return result;
      }

      [param: In]
      set
      {
        this.SetLParamHi(value);
      }
    }

    /// <summary>
    /// Starts with a new, all-zero TMessage that only this cracker refers to.
    /// </summary>
    public TMessageCracker()
    {
      this.FMessage = new Elrevia.Vcl.TMessage();
    }

    /// <summary>
    /// Stores the given message by reference: the caller's TMessage and this cracker share state,
    /// and OriginalMessage returns that same object.
    /// </summary>
    public TMessageCracker(TMessage Message)
    {
      this.FMessage = Message;
    }

    [Browsable(false)]
    public TMessage OriginalMessage
    {
      get
      {
        TMessage result = FMessage;
        return result;
      }
    }

    /// <summary>
    /// Free and the members after it delegate to Delphi.TObjectHelper, as in TMessageBase, with the
    /// static ones taking MetaTMessageCracker as Self.
    /// </summary>
    public void Free()
    {
      Delphi.TObjectHelper.Free(this);
    }

    [return: TAliasType(typeof(Elrevia.Delphi.TClass))]
    public Delphi.TClass ClassType()
    {
      return Delphi.TObjectHelper.ClassType(this);
    }

    [TMethod(4)]
    public static String ClassName(MetaTMessageCracker Self)
    {
      return Delphi.TObjectHelper.ClassName(Self);
    }

    [TMethod(4)]
    public static Boolean ClassNameIs(MetaTMessageCracker Self, [In] String Name)
    {
      return Delphi.TObjectHelper.ClassNameIs(Self, Name);
    }

    [TMethod(4)]
    [return: TAliasType(typeof(Elrevia.Delphi.TClass))]
    public static Delphi.TClass ClassParent(MetaTMessageCracker Self)
    {
      return Delphi.TObjectHelper.ClassParent(Self);
    }

    [TMethod(4)]
    public static Type ClassInfo(MetaTMessageCracker Self)
    {
      return Delphi.TObjectHelper.ClassInfo(Self);
    }

    [TMethod(4)]
    public static Boolean InheritsFrom(MetaTMessageCracker Self, Delphi.TClass AClass)
    {
      return Delphi.TObjectHelper.InheritsFrom(Self, AClass);
    }

    [TMethod(4)]
    public static MemberInfo MethodAddress(MetaTMessageCracker Self, [In] String AName)
    {
      return Delphi.TObjectHelper.MethodAddress(Self, AName);
    }

    [TMethod(4)]
    public static String MethodName(MetaTMessageCracker Self, MemberInfo ACode)
    {
      return Delphi.TObjectHelper.MethodName(Self, ACode);
    }

    public Object FieldAddress([In] String AName)
    {
      return Delphi.TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref Object Message)
    {
      Delphi.TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Same Messages unit initialization as the other two classes.
    /// </summary>
    static TMessageCracker()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Messages).TypeHandle);
    }

    /// <summary>
    /// Meta class for TMessageCracker; like MetaTMessageBase it sets no FClassParent, and its
    /// CreateInstance overloads call the two cracker constructors.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaTMessageCracker : Delphi.TClass
    {
      public static Elrevia.Vcl.TMessageCracker.MetaTMessageCracker Instance;

      /// <summary>
      /// Assigns the singleton, then forces TMessageCracker's class constructor and with it the
      /// Messages unit.
      /// </summary>
      static MetaTMessageCracker()
      {
        Elrevia.Vcl.TMessageCracker.MetaTMessageCracker.Instance = new Elrevia.Vcl.TMessageCracker.MetaTMessageCracker();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TMessageCracker).TypeHandle);
      }

      public MetaTMessageCracker()
      {
        FInstanceTypeHandle = typeof(Elrevia.Vcl.TMessageCracker).TypeHandle;
      }

      public virtual Object CreateInstance()
      {
        Object result = new Elrevia.Vcl.TMessageCracker();
        return result;
      }

      /// <summary>
      /// Passes Message straight through, so the returned cracker wraps that same TMessage.
      /// </summary>
      public virtual Object CreateInstance(TMessage Message)
      {
        Object result = new Elrevia.Vcl.TMessageCracker(Message);
        return result;
      }

    }

  }

}
