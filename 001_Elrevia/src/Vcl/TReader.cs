using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Reads a component stream ("TPF0", then the root; see TValueType for the values) into a
	/// component tree. Each component entry is created by class name, or, when its prefix says
	/// inherited, is the existing component of that name, which is updated in place. Properties
	/// are set by name through reflection: nested and dotted names, enums and sets by
	/// identifier, collections item by item, events bound to the root's methods of that name,
	/// and component references by name once the whole root is read.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TReader : TFiler
	{
		internal Component FOwner;
		internal Component FParent;
		internal List<Component> FLoaded = new List<Component>();
		internal List<TFixup> FFixups = new List<TFixup>();
		internal string FPropName = "";

		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.IgnoreCase;

		static TReader()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Classes).TypeHandle);
		}

		public TReader(TStream Stream, int BufSize) : base(Stream, BufSize)
		{
		}

		/// <summary>
		/// The component whose children are being read; a control takes it as its Parent in
		/// ReadState.
		/// </summary>
		public Component Parent
		{
			get { return FParent; }
			set { FParent = value; }
		}

		public Component ReadRootComponent(Component Root)
		{
			TFilerFlags Flags = 0;
			int I = 0;
			ReadSignature();
			ReadPrefix(ref Flags, ref I);
			ReadStr();
			string Name = ReadStr();
			FRoot = Root;
			FOwner = Root;
			TComponentHelper.SetState(Root, TComponentState.csLoading | TComponentState.csReading, true);
			FLoaded.Add(Root);
			try
			{
				if (TComponentHelper.get_Name(Root) != Name)
					TComponentHelper.DoSetName(Root, UniqueName(Root, Name));
				TComponentHelper.DoReadState(Root, this);
				TComponentHelper.SetState(Root, TComponentState.csReading, false);
				foreach (TFixup Fixup in FFixups)
				{
					Component Reference = FindReference(Fixup.Name);
					if (Reference == null || !MemberType(Fixup.Member).IsInstanceOfType(Reference))
						throw new EReadError(string.Format("Unresolved reference to {0}", Fixup.Name));
					SetMember(Fixup.Instance, Fixup.Member, Reference);
				}
				foreach (Component Component in FLoaded)
					TComponentHelper.DoLoaded(Component);
			}
			catch
			{
				foreach (Component Component in FLoaded)
					TComponentHelper.SetState(Component, TComponentState.csLoading | TComponentState.csReading, false);
				throw;
			}
			return Root;
		}

		/// <summary>
		/// Reads one component entry and its children. The component is found (inherited) or
		/// created, named, and put under Parent.
		/// </summary>
		public Component ReadComponent()
		{
			TFilerFlags Flags = 0;
			int Position = 0;
			ReadPrefix(ref Flags, ref Position);
			string CompClass = ReadStr();
			string CompName = ReadStr();
			Component Result;
			bool Created = (Flags & TFilerFlags.ffInherited) == 0;
			if (Created)
				Result = CreateComponent(FindComponentClass(CompClass), FOwner);
			else if ((Result = TComponentHelper.FindComponent(FOwner, CompName)) == null)
				throw new EReadError(string.Format("Ancestor for '{0}' not found", CompName));
			TComponentHelper.SetState(Result, TComponentState.csLoading | TComponentState.csReading, true);
			if (!FLoaded.Contains(Result))
				FLoaded.Add(Result);
			IComponentCore Core = Result as IComponentCore;
			if (Created)
				TComponentHelper.DoSetName(Result, CompName);
			// A component filed under a parent (a menu item under its menu) joins it here; a
			// control takes Parent itself in ReadState. An inherited one is already in place.
			if (Created && FParent != null && Core != null && Core.HasParent())
				Core.SetParentComponent(FParent);
			TComponentHelper.DoReadState(Result, this);
			TComponentHelper.SetState(Result, TComponentState.csReading, false);
			return Result;
		}

		/// <summary>
		/// The body of a component entry: its properties, then its children, which get the
		/// component's child parent as Parent and its child owner (or the root) as Owner.
		/// </summary>
		public void ReadData(Component Instance)
		{
			while (!EndOfList())
				ReadProperty(Instance);
			ReadListEnd();
			Component OldParent = FParent, OldOwner = FOwner;
			FParent = TComponentHelper.DoGetChildParent(Instance);
			try
			{
				FOwner = TComponentHelper.DoGetChildOwner(Instance) ?? FRoot;
				while (!EndOfList())
					ReadComponent();
				ReadListEnd();
			}
			finally
			{
				FParent = OldParent;
				FOwner = OldOwner;
			}
		}

		/// <summary>
		/// A name no member takes goes to the object's DefineProperties; if nothing takes it
		/// there either, the property does not exist.
		/// </summary>
		public void ReadProperty(object AInstance)
		{
			string Name = ReadStr();
			object Instance = AInstance;
			string PropName = Name;
			for (int Dot = PropName.IndexOf('.'); Dot >= 0; Dot = PropName.IndexOf('.'))
			{
				Instance = GetMember(Instance, PropName.Substring(0, Dot));
				if (Instance == null)
					throw new EReadError(string.Format("Property {0} does not exist", Name));
				PropName = PropName.Substring(Dot + 1);
			}
			MemberInfo Member = FindMember(Instance.GetType(), PropName);
			if (Member != null)
			{
				ReadMember(Instance, Member, PropName);
				return;
			}
			FPropName = PropName;
			TComponentHelper.DoDefineProperties(Instance, this);
			if (FPropName != "")
				throw new EReadError(string.Format("Property {0} does not exist", Name));
		}

		internal void ReadMember(object Instance, MemberInfo Member, string Name)
		{
			Type T = MemberType(Member);
			if (NextValue() == TValueType.vaCollection)
			{
				ReadValue();
				TCollection Collection = GetMember(Instance, Name) as TCollection;
				if (Collection == null)
					PropValueError();
				ReadCollection(Collection);
				return;
			}
			object Value = ReadAny();
			Ident Id = Value as Ident;
			if (Id != null && !T.IsValueType && T != typeof(string) && T != typeof(object) && !typeof(Delegate).IsAssignableFrom(T))
				FFixups.Add(new TFixup(Instance, Member, Id.Name));
			else
				SetMember(Instance, Member, ConvertValue(Value, T));
		}

		/// <summary>
		/// The items replace the collection's: each entry, a property list, becomes a new item.
		/// </summary>
		public void ReadCollection(TCollection Collection)
		{
			if (!EndOfList())
				Collection.Clear();
			while (!EndOfList())
			{
				TCollectionItem Item = Collection.Add();
				ReadListBegin();
				while (!EndOfList())
					ReadProperty(Item);
				ReadListEnd();
			}
			ReadListEnd();
		}

		public override void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData)
		{
			if (ReadData != null && string.Equals(Name, FPropName, StringComparison.OrdinalIgnoreCase))
			{
				FPropName = "";
				ReadData(this);
			}
		}

		/// <summary>
		/// The bytes of a vaBinary value reach ReadData as a memory stream positioned at 0.
		/// </summary>
		public override void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData)
		{
			if (ReadData != null && string.Equals(Name, FPropName, StringComparison.OrdinalIgnoreCase))
			{
				FPropName = "";
				CheckValue(TValueType.vaBinary);
				TMemoryStream Stream = new TMemoryStream();
				int Count = BitConverter.ToInt32(ReadBytes(4), 0);
				Stream.Write(ReadBytes(Count), 0, Count);
				Stream.Position = 0;
				ReadData(Stream);
			}
		}

		public virtual void ReadPrefix(ref TFilerFlags Flags, ref int AChildPos)
		{
			Flags = 0;
			if (((byte)NextValue() & 0xF0) == 0xF0)
				Flags = (TFilerFlags)((byte)ReadValue() & 0x0F);
		}

		public void ReadSignature()
		{
			if (Encoding.ASCII.GetString(ReadBytes(4)) != "TPF0")
				throw new EReadError("Invalid stream format");
		}

		public TValueType ReadValue()
		{
			return (TValueType)ReadBytes(1)[0];
		}

		public TValueType NextValue()
		{
			TValueType Result = ReadValue();
			FStream.Position--;
			return Result;
		}

		public bool EndOfList()
		{
			return NextValue() == TValueType.vaNull;
		}

		public void ReadListBegin()
		{
			CheckValue(TValueType.vaList);
		}

		public void ReadListEnd()
		{
			CheckValue(TValueType.vaNull);
		}

		/// <summary>
		/// A name: a length byte, then that many bytes of UTF-8.
		/// </summary>
		public string ReadStr()
		{
			return Encoding.UTF8.GetString(ReadBytes(ReadBytes(1)[0]));
		}

		public int ReadInteger()
		{
			object Value = ReadAny();
			if (!(Value is int))
				PropValueError();
			return (int)Value;
		}

		public bool ReadBoolean()
		{
			return ReadValue() == TValueType.vaTrue;
		}

		/// <summary>
		/// Any value but a collection: numbers, strings, identifiers (as Ident), booleans, sets
		/// (string[]), lists (object[]), nil and Null (null).
		/// </summary>
		internal object ReadAny()
		{
			TValueType Value = ReadValue();
			switch (Value)
			{
				case TValueType.vaNull:
				case TValueType.vaNil:
					return null;
				case TValueType.vaInt8:
					return (int)(sbyte)ReadBytes(1)[0];
				case TValueType.vaInt16:
					return (int)BitConverter.ToInt16(ReadBytes(2), 0);
				case TValueType.vaInt32:
					return BitConverter.ToInt32(ReadBytes(4), 0);
				case TValueType.vaString:
					return ReadStr();
				case TValueType.vaUTF8String:
					return Encoding.UTF8.GetString(ReadBytes(BitConverter.ToInt32(ReadBytes(4), 0)));
				case TValueType.vaIdent:
					return new Ident(ReadStr());
				case TValueType.vaFalse:
				case TValueType.vaTrue:
					return Value == TValueType.vaTrue;
				case TValueType.vaSet:
					List<string> Set = new List<string>();
					for (string S = ReadStr(); S != ""; S = ReadStr())
						Set.Add(S);
					return Set.ToArray();
				case TValueType.vaList:
					List<object> List = new List<object>();
					while (!EndOfList())
						List.Add(ReadAny());
					ReadListEnd();
					return List.ToArray();
			}
			FStream.Position--;
			PropValueError();
			return null;
		}

		/// <summary>
		/// Identifiers become delegates to the root's method of that name, enum values, or
		/// numbers through the identifier table registered for the type; sets become or'ed flags.
		/// </summary>
		internal object ConvertValue(object Value, Type T)
		{
			if (Value == null || T.IsInstanceOfType(Value))
				return Value;
			Ident Id = Value as Ident;
			string[] Set = Value as string[];
			try
			{
				if (Id != null && typeof(Delegate).IsAssignableFrom(T))
				{
					Delegate Result = Delegate.CreateDelegate(T, FRoot, Id.Name, true, false);
					if (Result == null)
						throw new EReadError(string.Format("Method {0} not found or not a {1}", Id.Name, T.Name));
					return Result;
				}
				if (Id != null && T.IsEnum)
					return Enum.Parse(T, Id.Name, true);
				if (Id != null)
				{
					TIdentToInt IdentToInt = Elrevia.Vcl.Units.Classes.FindIdentToInt(T);
					int I = 0;
					if (IdentToInt == null || !IdentToInt(Id.Name, ref I))
						PropValueError();
					Value = I;
				}
				if (Set != null && T.IsEnum)
				{
					ulong Bits = 0;
					foreach (string S in Set)
						Bits |= Convert.ToUInt64(Enum.Parse(T, S, true));
					return Enum.ToObject(T, Bits);
				}
				if (T.IsEnum)
					return Enum.ToObject(T, Value);
				if (T.IsPrimitive)
					return Convert.ChangeType(Value, T);
			}
			catch (Exception E) when (E is ArgumentException || E is InvalidCastException || E is FormatException || E is OverflowException)
			{
			}
			PropValueError();
			return null;
		}

		/// <summary>
		/// A property, then an event, searched from the most derived class up so that a
		/// redeclared property wins.
		/// </summary>
		internal static MemberInfo FindMember(Type T, string Name)
		{
			for (Type C = T; C != null; C = C.BaseType)
			{
				foreach (PropertyInfo P in C.GetProperties(Members))
					if (string.Equals(P.Name, Name, StringComparison.OrdinalIgnoreCase) && P.GetIndexParameters().Length == 0)
						return P;
				EventInfo E = C.GetEvent(Name, Members);
				if (E != null)
					return E;
			}
			return null;
		}

		internal static Type MemberType(MemberInfo Member)
		{
			return Member is PropertyInfo ? ((PropertyInfo)Member).PropertyType : ((EventInfo)Member).EventHandlerType;
		}

		internal static object GetMember(object Instance, string Name)
		{
			PropertyInfo P = FindMember(Instance.GetType(), Name) as PropertyInfo;
			return P == null || P.GetGetMethod(true) == null ? null : Invoke(P.GetGetMethod(true), Instance);
		}

		internal static void SetMember(object Instance, MemberInfo Member, object Value)
		{
			MethodInfo Setter = Member is PropertyInfo ? ((PropertyInfo)Member).GetSetMethod(true) : ((EventInfo)Member).GetAddMethod(true);
			if (Setter == null)
				throw new EReadError(string.Format("Property {0} is read-only", Member.Name));
			Invoke(Setter, Instance, Value);
		}

		/// <summary>
		/// Lets the exception of a setter or constructor through as itself, not wrapped.
		/// </summary>
		internal static object Invoke(MethodBase Method, object Instance, params object[] Args)
		{
			try
			{
				return Method is ConstructorInfo ? ((ConstructorInfo)Method).Invoke(Args) : Method.Invoke(Instance, Args);
			}
			catch (TargetInvocationException E)
			{
				ExceptionDispatchInfo.Capture(E.InnerException).Throw();
				throw;
			}
		}

		/// <summary>
		/// The class of the root's field of that type name first, then a registered class.
		/// </summary>
		internal Type FindComponentClass(string ClassName)
		{
			for (Type T = FRoot == null ? null : FRoot.GetType(); T != null; T = T.BaseType)
				foreach (FieldInfo F in T.GetFields(Members))
					if (F.FieldType.Name == ClassName && typeof(Component).IsAssignableFrom(F.FieldType))
						return F.FieldType;
			Type Result = Elrevia.Vcl.Units.Classes.GetClass(ClassName);
			if (Result == null)
				throw new EClassNotFound(string.Format("Class {0} not found", ClassName));
			return Result;
		}

		internal static Component CreateComponent(Type T, Component Owner)
		{
			ConstructorInfo Constructor = T.GetConstructor(new Type[] { typeof(Component) });
			if (Constructor == null)
				throw new EClassNotFound(string.Format("Class {0} has no constructor from an owner", T.Name));
			return (Component)Invoke(Constructor, null, Owner);
		}

		internal static string UniqueName(Component Root, string Name)
		{
			Component Owner = TComponentHelper.get_Owner(Root);
			string Result = Name;
			for (int I = 1; Owner != null && TComponentHelper.FindComponent(Owner, Result) != null && TComponentHelper.FindComponent(Owner, Result) != Root; I++)
				Result = Name + "_" + I;
			return Result;
		}

		/// <summary>
		/// A name among the root's components, the root itself, or a component found globally.
		/// </summary>
		internal Component FindReference(string Name)
		{
			return string.Equals(Name, TComponentHelper.get_Name(FRoot), StringComparison.OrdinalIgnoreCase) ? FRoot
				: TComponentHelper.FindComponent(FRoot, Name) ?? Elrevia.Vcl.Units.Classes.FindGlobalComponent(Name);
		}

		internal void CheckValue(TValueType Value)
		{
			if (ReadValue() != Value)
			{
				FStream.Position--;
				PropValueError();
			}
		}

		internal byte[] ReadBytes(int Count)
		{
			byte[] Result = new byte[Count];
			FStream.ReadBuffer(Result, Count);
			return Result;
		}

		internal static void PropValueError()
		{
			throw new EReadError("Invalid property value");
		}

		internal sealed class Ident
		{
			public readonly string Name;

			public Ident(string Name)
			{
				this.Name = Name;
			}
		}

		/// <summary>
		/// A component reference waiting for the end of the root.
		/// </summary>
		internal struct TFixup
		{
			public object Instance;
			public MemberInfo Member;
			public string Name;

			public TFixup(object Instance, MemberInfo Member, string Name)
			{
				this.Instance = Instance;
				this.Member = Member;
				this.Name = Name;
			}
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class ReaderClass : ComponentClassRef
		{
			public static ReaderClass Instance;

			public ReaderClass()
			{
				FInstanceTypeHandle = typeof(TReader).TypeHandle;
			}

			static ReaderClass()
			{
				Instance = new ReaderClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TReader).TypeHandle);
			}
		}
	}
}
