using System;
using System.Collections.Generic;
using System.Reflection;
namespace Elrevia.Delphi
{
	/// <summary>
	/// What every object can do, for classes that do not inherit it: the class-reference queries,
	/// Free and message dispatch. Class references are typed dynamic where they are handed out,
	/// because callers hold them under any of the names of TClass (ComponentClassRef, TClassType).
	/// </summary>
	[TUnitName("Elrevia.Delphi.System")]
	public static class TObjectHelper
	{
		private static readonly Dictionary<Type, TClass> FClasses = new Dictionary<Type, TClass>();
		private static readonly Dictionary<Type, Dictionary<int, MethodInfo>> FHandlers = new Dictionary<Type, Dictionary<int, MethodInfo>>();

		/// <summary>
		/// The one class reference of AType: the nested metaclass's static instance when the class
		/// has one, else a plain reference made once and kept, so that references compare equal.
		/// </summary>
		internal static TClass ClassOf(Type AType)
		{
			lock (FClasses)
			{
				TClass result;
				if (FClasses.TryGetValue(AType, out result))
					return result;
				foreach (Type nested in AType.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
					if (typeof(TClass).IsAssignableFrom(nested))
						foreach (FieldInfo field in nested.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
						{
							// Reading the field runs the metaclass's class constructor, which sets it.
							TClass candidate = typeof(TClass).IsAssignableFrom(field.FieldType) ? field.GetValue(null) as TClass : null;
							if (candidate != null && candidate.InstanceType() == AType)
								result = candidate;
						}
				if (result == null)
				{
					// The leaf of the names, so it can stand for any of them.
					result = new TClassType();
					result.FInstanceTypeHandle = AType.TypeHandle;
				}
				FClasses[AType] = result;
				return result;
			}
		}

		public static dynamic ClassType(object AObject)
		{
			return ClassOf(AObject.GetType());
		}

		/// <summary>
		/// The parent the metaclass names, else the class reference of the base type; null above
		/// object.
		/// </summary>
		public static dynamic ClassParent(TClass Self)
		{
			if (Self.FClassParent != null)
				return Self.FClassParent;
			Type parent = Self.InstanceType().BaseType;
			return parent == null ? null : ClassOf(parent);
		}

		public static string ClassName(TClass Self)
		{
			return Self.InstanceType().Name;
		}

		public static bool ClassNameIs(TClass Self, string Name)
		{
			return string.Equals(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase);
		}

		public static Type ClassInfo(TClass Self)
		{
			return Self.InstanceType();
		}

		public static bool InheritsFrom(TClass Self, TClass AClass)
		{
			return AClass != null && AClass.InstanceType().IsAssignableFrom(Self.InstanceType());
		}

		public static MemberInfo MethodAddress(TClass Self, string AName)
		{
			foreach (MethodInfo method in Self.InstanceType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static))
				if (string.Equals(method.Name, AName, StringComparison.OrdinalIgnoreCase))
					return method;
			return null;
		}

		public static string MethodName(TClass Self, MemberInfo ACode)
		{
			return ACode == null ? string.Empty : ACode.Name;
		}

		/// <summary>
		/// No address can be taken of a managed field, so the field itself is returned, for the
		/// caller to read or set on AObject; null when AObject has no field of that name.
		/// </summary>
		public static object FieldAddress(object AObject, string AName)
		{
			return AObject.GetType().GetField(AName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
		}

		public static void Free(object AObject)
		{
			IDisposable disposable = AObject as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// Calls the handler marked [MessageMethod] for the message's number, the most derived one
		/// on AObject's class chain; a message no class handles goes to DefaultHandler. A handler
		/// asking for another record type gets the message converted to it, sharing the original.
		/// </summary>
		public static void Dispatch(object AObject, ref object Message)
		{
			Elrevia.Vcl.TMessage original = Elrevia.Vcl.Units.Messages.UnwrapMessage(Message);
			MethodInfo handler;
			if (original != null && Handlers(AObject.GetType()).TryGetValue(original.Msg, out handler))
			{
				Type recordType = handler.GetParameters()[0].ParameterType.GetElementType();
				object[] args = { recordType.IsInstanceOfType(Message) ? Message : recordType.IsInstanceOfType(original) ? original : Convert.ChangeType(original, recordType) };
				Invoke(handler, AObject, args);
				if (recordType.IsInstanceOfType(Message))
					Message = args[0];
				return;
			}
			MethodInfo defaultHandler = AObject.GetType().GetMethod("DefaultHandler", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(object).MakeByRefType() }, null);
			if (defaultHandler != null)
			{
				object[] args = { Message };
				Invoke(defaultHandler, AObject, args);
				Message = args[0];
			}
		}

		/// <summary>
		/// A handler's exception reaches the sender as the handler threw it, not wrapped.
		/// </summary>
		private static void Invoke(MethodInfo AMethod, object AObject, object[] AArgs)
		{
			try
			{
				AMethod.Invoke(AObject, AArgs);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		private static Dictionary<int, MethodInfo> Handlers(Type AType)
		{
			lock (FHandlers)
			{
				Dictionary<int, MethodInfo> result;
				if (!FHandlers.TryGetValue(AType, out result))
				{
					result = new Dictionary<int, MethodInfo>();
					// Walking from the class up, the first handler found for a number wins; an
					// override without the attribute is still reached through its base method.
					for (Type type = AType; type != null; type = type.BaseType)
						foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
							foreach (MessageMethodAttribute attribute in method.GetCustomAttributes(typeof(MessageMethodAttribute), false))
								if (!result.ContainsKey(attribute.ID))
									result.Add(attribute.ID, method);
					FHandlers[AType] = result;
				}
				return result;
			}
		}
	}
}
