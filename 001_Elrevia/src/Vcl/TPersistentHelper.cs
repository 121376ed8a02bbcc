using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// The base behaviour of a persistent object, for classes that derive from other .NET roots
	/// and so keep it here. Assigning asks the source to assign itself to the destination; a
	/// source that cannot is refused.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public static class TPersistentHelper
	{
		/// <summary>
		/// A persistent object has no state of its own to set up.
		/// </summary>
		public static void Create(MarshalByRefObject Self)
		{
		}

		public static void Assign(MarshalByRefObject Self, MarshalByRefObject Source)
		{
			IPersistentObject Obj = Source as IPersistentObject;
			IPersistentProtected Prot = Source as IPersistentProtected;
			if (Obj != null)
				Obj.AssignTo(Self);
			else if (Prot != null)
				Prot.AssignTo(Self);
			else
				AssignError(Source, Self);
		}

		public static void AssignTo(MarshalByRefObject Self, MarshalByRefObject Dest)
		{
			AssignError(Self, Dest);
		}

		internal static void AssignError(object Source, object Dest)
		{
			throw new EConvertError(string.Format("Cannot assign a {0} to a {1}", Source == null ? "nil" : Source.GetType().Name, Dest.GetType().Name));
		}

		/// <summary>
		/// Nothing beyond the properties is stored for a plain persistent object.
		/// </summary>
		public static void DefineProperties(MarshalByRefObject Self, TFiler Filer)
		{
		}

		public static MarshalByRefObject GetOwner(MarshalByRefObject Self)
		{
			return null;
		}

		public static string GetNamePath(MarshalByRefObject Self)
		{
			return Self.GetType().Name;
		}

		/// <summary>
		/// The designer is the one of the owner chain's root; an object without owner has none.
		/// </summary>
		public static IDesignerNotify GetRootDesigner(MarshalByRefObject Self)
		{
			IPersistentObject Obj = Self as IPersistentObject;
			IPersistentProtected Prot = Self as IPersistentProtected;
			MarshalByRefObject Owner = Obj != null ? Obj.GetOwner() : Prot != null ? Prot.GetOwner() : null;
			IPersistentObject OwnerObj = Owner as IPersistentObject;
			return OwnerObj == null ? null : OwnerObj.GetRootDesigner();
		}
	}
}
