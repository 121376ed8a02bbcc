using System;
using System.ComponentModel;
using System.Reflection;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// The component behaviour that System.ComponentModel.Component lacks, for every component
	/// class to call: each class's own virtual methods call in here for the base behaviour, and
	/// calls made here on another component go through that component's IComponentCore (or
	/// IComponentProtected) so its overrides run. The state lives in the component's
	/// TComponentSite.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public static class TComponentHelper
	{
		public static void Create(Component Self, Component AOwner)
		{
			GetSiteObject(Self);
			// Teardown is explicit (Free), so the finalizer must not run it on its own thread.
			GC.SuppressFinalize(Self);
			Self.Disposed += delegate (object Sender, EventArgs Args) { HandleDisposed(Self, Sender, Args); };
			if (AOwner != null)
				InsertComponent(AOwner, Self);
		}

		public static TComponentSite GetSiteObject(Component Self)
		{
			TComponentSite Result = Self.Site as TComponentSite;
			if (Result == null)
				Self.Site = Result = new TComponentSite(Self);
			return Result;
		}

		/// <summary>
		/// Runs when the component is disposed: those that asked are told it goes, what it owns is
		/// freed, and its owner lets it go.
		/// </summary>
		public static void HandleDisposed(Component Self, object Sender, EventArgs Args)
		{
			TComponentSite Site = GetSiteObject(Self);
			Destroying(Self);
			for (int I = Site.FFreeNotifies.Count - 1; I >= 0; I = Math.Min(I - 1, Site.FFreeNotifies.Count - 1))
				DoNotification((Component)Site.FFreeNotifies[I], Self, TOperation.opRemove);
			DestroyComponents(Self);
			if (Site.FOwner != null)
				RemoveComponent(Site.FOwner, Self);
		}

		public static TComponentState get_ComponentState(Component Self)
		{
			return GetSiteObject(Self).FComponentState;
		}

		internal static void SetState(Component Self, TComponentState State, bool Value)
		{
			TComponentSite Site = GetSiteObject(Self);
			if (Value)
				Site.FComponentState |= State;
			else
				Site.FComponentState &= ~State;
		}

		public static Component get_Owner(Component Self)
		{
			return GetSiteObject(Self).FOwner;
		}

		public static MarshalByRefObject GetOwner(Component Self)
		{
			return get_Owner(Self);
		}

		public static TComponentEnumerator GetEnumerator(Component Self)
		{
			return new TComponentEnumerator(Self);
		}

		[return: TComponentName]
		public static string get_Name(Component Self)
		{
			return GetSiteObject(Self).FName;
		}

		[return: TComponentName]
		public static string GetName(Component Self)
		{
			return get_Name(Self);
		}

		/// <summary>
		/// The writer puts the name in each component's header, never among its properties.
		/// </summary>
		public static bool stored_Name(Component Self)
		{
			return false;
		}

		/// <summary>
		/// A new name must be an identifier (or empty) and free among the owner's components. The
		/// owner's field of the old name lets go of the component, the one of the new name takes it.
		/// </summary>
		public static void SetName(Component Self, [TComponentName] string NewName)
		{
			TComponentSite Site = GetSiteObject(Self);
			if (Site.FName == NewName)
				return;
			if (NewName != "" && !IsValidIdent(NewName))
				throw new EComponentError(string.Format("''{0}'' is not a valid component name", NewName));
			if (Site.FOwner != null)
				DoValidateRename(Site.FOwner, Self, Site.FName, NewName);
			else
				DoValidateRename(Self, null, Site.FName, NewName);
			SetReference(Self, false);
			ChangeName(Self, NewName);
			SetReference(Self, true);
		}

		public static void ChangeName(Component Self, [TComponentName] string NewName)
		{
			GetSiteObject(Self).FName = NewName;
		}

		public static void ChangeComponentName(Component Instance, string NewName)
		{
			ChangeName(Instance, NewName);
		}

		/// <summary>
		/// Binds the owner's public field named like the component (case ignored) to it, or to
		/// nil; public fields are the ones a layout's components fill.
		/// </summary>
		internal static void SetReference(Component Self, bool Enable)
		{
			TComponentSite Site = GetSiteObject(Self);
			if (Site.FOwner == null || Site.FName == "")
				return;
			FieldInfo Field = Site.FOwner.GetType().GetField(Site.FName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
			if (Field != null && Field.FieldType.IsInstanceOfType(Self))
				Field.SetValue(Site.FOwner, Enable ? Self : null);
		}

		internal static bool IsValidIdent(string Ident)
		{
			for (int I = 0; I < Ident.Length; I++)
				if (!(Ident[I] == '_' || char.IsLetter(Ident[I]) || (I > 0 && char.IsDigit(Ident[I]))))
					return false;
			return Ident.Length > 0;
		}

		public static object get_Tag(Component Self)
		{
			return GetSiteObject(Self).FTag;
		}

		public static void set_Tag(Component Self, object Value)
		{
			GetSiteObject(Self).FTag = Value;
		}

		[return: Variant]
		public static object GetTag(Component Self)
		{
			return get_Tag(Self);
		}

		public static void SetTag(Component Self, [Variant] object Value)
		{
			set_Tag(Self, Value);
		}

		public static Component FindComponent(Component Self, string AName)
		{
			TComponentSite Site = GetSiteObject(Self);
			if (!string.IsNullOrEmpty(AName))
				for (int I = 0; I < Site.FComponents.Count; I++)
				{
					Component Result = (Component)Site.FComponents[I];
					if (string.Equals(get_Name(Result), AName, StringComparison.OrdinalIgnoreCase))
						return Result;
				}
			return null;
		}

		/// <summary>
		/// The container is asked first, then the name is checked, and only then is the component
		/// taken in and every owned component told of it.
		/// </summary>
		public static void InsertComponent(Component Self, Component AComponent)
		{
			DoValidateContainer(AComponent, Self);
			DoValidateRename(Self, AComponent, "", get_Name(AComponent));
			GetSiteObject(Self).FComponents.Add(AComponent);
			GetSiteObject(AComponent).FOwner = Self;
			SetReference(AComponent, true);
			if ((get_ComponentState(Self) & TComponentState.csDesigning) != 0)
				SetDesigning(AComponent, true, true);
			DoNotification(Self, AComponent, TOperation.opInsert);
		}

		public static void RemoveComponent(Component Self, Component AComponent)
		{
			DoNotification(Self, AComponent, TOperation.opRemove);
			SetReference(AComponent, false);
			GetSiteObject(Self).FComponents.Remove(AComponent);
			GetSiteObject(AComponent).FOwner = null;
		}

		/// <summary>
		/// Frees the owned components, last first; each is taken out before it is freed.
		/// </summary>
		public static void DestroyComponents(Component Self)
		{
			TList List = GetSiteObject(Self).FComponents;
			while (List.Count > 0)
			{
				Component Instance = (Component)List.Last();
				GetSiteObject(Instance).FOwner = null;
				List.Remove(Instance);
				((IDisposable)Instance).Dispose();
			}
		}

		public static void Destroying(Component Self)
		{
			if ((get_ComponentState(Self) & TComponentState.csDestroying) != 0)
				return;
			SetState(Self, TComponentState.csDestroying, true);
			TList List = GetSiteObject(Self).FComponents;
			for (int I = 0; I < List.Count; I++)
				Destroying((Component)List[I]);
		}

		/// <summary>
		/// A removed component leaves the free-notify list, then every owned component is told.
		/// </summary>
		public static void Notification(Component Self, Component AComponent, TOperation Operation)
		{
			if (Operation == TOperation.opRemove && AComponent != null)
				RemoveFreeNotification(Self, AComponent);
			TList List = GetSiteObject(Self).FComponents;
			for (int I = List.Count - 1; I >= 0; I = Math.Min(I - 1, List.Count - 1))
				DoNotification((Component)List[I], AComponent, Operation);
		}

		/// <summary>
		/// Components of the same owner go together anyway, so only others are remembered, each
		/// on both sides.
		/// </summary>
		public static void FreeNotification(this Component Self, Component AComponent)
		{
			TComponentSite Site = GetSiteObject(Self);
			if (Site.FOwner == null || get_Owner(AComponent) != Site.FOwner)
				if (Site.FFreeNotifies.IndexOf(AComponent) < 0)
				{
					Site.FFreeNotifies.Add(AComponent);
					FreeNotification(AComponent, Self);
				}
			Site.FComponentState |= TComponentState.csFreeNotification;
		}

		public static void RemoveFreeNotification(Component Self, Component AComponent)
		{
			GetSiteObject(Self).FFreeNotifies.Remove(AComponent);
			GetSiteObject(AComponent).FFreeNotifies.Remove(Self);
		}

		public static bool IsImplementorOf(Component Self, [Elrevia.Delphi.IInterface] object I)
		{
			return I != null && object.ReferenceEquals(I, Self);
		}

		/// <summary>
		/// An interface held by a field is followed like a component reference, so the holder
		/// hears when the implementing component goes.
		/// </summary>
		public static bool ReferenceInterface(Component Self, [Elrevia.Delphi.IInterface] object I, TOperation Operation)
		{
			Component AComponent = I as Component;
			if (AComponent != null)
			{
				if (Operation == TOperation.opInsert)
					FreeNotification(Self, AComponent);
				else
					RemoveFreeNotification(Self, AComponent);
			}
			return AComponent != null;
		}

		public static string GetNamePath(Component Self)
		{
			return get_Name(Self);
		}

		public static void Loaded(Component Self)
		{
			SetState(Self, TComponentState.csLoading, false);
		}

		public static void ReadState(Component Self, TReader Reader)
		{
			Reader.ReadData(Self);
		}

		public static void WriteState(Component Self, TWriter Writer)
		{
			Writer.WriteData(Self);
		}

		/// <summary>
		/// A plain component writes its owned components only through a root that lists them.
		/// </summary>
		public static void GetChildren(Component Self, TGetChildProc Proc, Component Root)
		{
		}

		public static Component GetChildOwner(Component Self)
		{
			return null;
		}

		public static Component GetChildParent(Component Self)
		{
			return Self;
		}

		/// <summary>
		/// Child order belongs to components with children of their own; a plain one has none.
		/// </summary>
		public static void SetChildOrder(Component Self, Component Child, int Order)
		{
		}

		public static bool HasParent(Component Self)
		{
			return false;
		}

		public static Component GetParentComponent(Component Self)
		{
			return null;
		}

		/// <summary>
		/// A plain component has no parent to take; controls and menu items take theirs in their
		/// own SetParentComponent.
		/// </summary>
		public static void SetParentComponent(Component Self, Component Value)
		{
		}

		public static void SetComponentParent(Component Instance, Component Parent)
		{
			IComponentCore Core = Instance as IComponentCore;
			if (Core != null)
				Core.SetParentComponent(Parent);
			else
				SetParentComponent(Instance, Parent);
		}

		/// <summary>
		/// A plain component keeps no values beyond its properties.
		/// </summary>
		public static void DefineProperties(Component Self, TFiler Filer)
		{
		}

		/// <summary>
		/// Only a component with a palette of its own answers this.
		/// </summary>
		public static void PaletteCreated(Component Self)
		{
		}

		public static void Updating(Component Self)
		{
			SetState(Self, TComponentState.csUpdating, true);
		}

		public static void Updated(Component Self)
		{
			SetState(Self, TComponentState.csUpdating, false);
		}

		/// <summary>
		/// Refuses a name that another component of this owner already has (case ignored).
		/// </summary>
		public static void ValidateRename(Component Self, Component AComponent, string CurName, string NewName)
		{
			if (AComponent != null && !string.Equals(CurName, NewName, StringComparison.OrdinalIgnoreCase) && get_Owner(AComponent) == Self && FindComponent(Self, NewName) != null)
				throw new EComponentError(string.Format("A component named {0} already exists", NewName));
		}

		public static void ValidateContainer(Component Self, Component AComponent)
		{
			IComponentCore Core = AComponent as IComponentCore;
			IComponentProtected Prot = AComponent as IComponentProtected;
			if (Core != null)
				Core.ValidateInsert(Self);
			else if (Prot != null)
				Prot.ValidateInsert(Self);
			else
				ValidateInsert(AComponent, Self);
		}

		/// <summary>
		/// Any component may be inserted into a plain one; containers that are picky override.
		/// </summary>
		public static void ValidateInsert(Component Self, Component AComponent)
		{
		}

		public static void SetAncestor(Component Self, bool Value)
		{
			SetState(Self, TComponentState.csAncestor, Value);
			TList List = GetSiteObject(Self).FComponents;
			for (int I = 0; I < List.Count; I++)
				SetAncestor((Component)List[I], Value);
		}

		public static void SetDesigning(Component Self, bool Value, bool SetChildren)
		{
			SetState(Self, TComponentState.csDesigning, Value);
			if (SetChildren)
			{
				TList List = GetSiteObject(Self).FComponents;
				for (int I = 0; I < List.Count; I++)
					SetDesigning((Component)List[I], Value, true);
			}
		}

		public static void SetInline(Component Self, bool Value)
		{
			SetState(Self, TComponentState.csInline, Value);
		}

		public static void SetDesignInstance(Component Self, bool Value)
		{
			SetState(Self, TComponentState.csDesignInstance, Value);
		}

		public static void SetSubComponent(Component Self, bool IsSubComponent)
		{
			TComponentSite Site = GetSiteObject(Self);
			if (IsSubComponent)
				Site.FComponentStyle |= TComponentStyle.csSubComponent;
			else
				Site.FComponentStyle &= ~TComponentStyle.csSubComponent;
		}

		public static bool ExecuteAction(Component Self, TBasicAction Action)
		{
			bool Result = Action.HandlesTarget(Self);
			if (Result)
				Action.ExecuteTarget(Self);
			return Result;
		}

		public static bool UpdateAction(Component Self, TBasicAction Action)
		{
			bool Result = Action.HandlesTarget(Self);
			if (Result)
				Action.UpdateTarget(Self);
			return Result;
		}

		/// <summary>
		/// Registration is for classes served to COM, and no class here is.
		/// </summary>
		public static void UpdateRegistry(object Self, bool Register, string ClassID, string ProgID)
		{
		}

		// The calls below reach the component's own override when it has one.

		internal static void DoNotification(Component Self, Component AComponent, TOperation Operation)
		{
			IComponentCore Core = Self as IComponentCore;
			IComponentProtected Prot = Self as IComponentProtected;
			if (Core != null)
				Core.Notification(AComponent, Operation);
			else if (Prot != null)
				Prot.Notification(AComponent, Operation);
			else
				Notification(Self, AComponent, Operation);
		}

		internal static void DoValidateRename(Component Self, Component AComponent, string CurName, string NewName)
		{
			IComponentCore Core = Self as IComponentCore;
			IComponentProtected Prot = Self as IComponentProtected;
			if (Core != null)
				Core.ValidateRename(AComponent, CurName, NewName);
			else if (Prot != null)
				Prot.ValidateRename(AComponent, CurName, NewName);
			else
				ValidateRename(Self, AComponent, CurName, NewName);
		}

		internal static void DoValidateContainer(Component Self, Component AComponent)
		{
			IComponentCore Core = Self as IComponentCore;
			IComponentProtected Prot = Self as IComponentProtected;
			if (Core != null)
				Core.ValidateContainer(AComponent);
			else if (Prot != null)
				Prot.ValidateContainer(AComponent);
			else
				ValidateContainer(Self, AComponent);
		}

		internal static void DoSetName(Component Self, string NewName)
		{
			IComponentCore Core = Self as IComponentCore;
			IComponentProtected Prot = Self as IComponentProtected;
			if (Core != null)
				Core.SetName(NewName);
			else if (Prot != null)
				Prot.SetName(NewName);
			else
				SetName(Self, NewName);
		}

		internal static void DoReadState(Component Self, TReader Reader)
		{
			IComponentCore Core = Self as IComponentCore;
			IComponentProtected Prot = Self as IComponentProtected;
			if (Core != null)
				Core.ReadState(Reader);
			else if (Prot != null)
				Prot.ReadState(Reader);
			else
				ReadState(Self, Reader);
		}

		internal static void DoLoaded(Component Self)
		{
			IComponentCore Core = Self as IComponentCore;
			IComponentProtected Prot = Self as IComponentProtected;
			if (Core != null)
				Core.Loaded();
			else if (Prot != null)
				Prot.Loaded();
			else
				Loaded(Self);
		}

		internal static Component DoGetChildParent(Component Self)
		{
			IComponentCore Core = Self as IComponentCore;
			IComponentProtected Prot = Self as IComponentProtected;
			return Core != null ? Core.GetChildParent() : Prot != null ? Prot.GetChildParent() : GetChildParent(Self);
		}

		internal static Component DoGetChildOwner(Component Self)
		{
			IComponentCore Core = Self as IComponentCore;
			IComponentProtected Prot = Self as IComponentProtected;
			return Core != null ? Core.GetChildOwner() : Prot != null ? Prot.GetChildOwner() : GetChildOwner(Self);
		}

		internal static void DoDefineProperties(object Self, TFiler Filer)
		{
			IPersistentObject Obj = Self as IPersistentObject;
			IPersistentProtected Prot = Self as IPersistentProtected;
			if (Obj != null)
				Obj.DefineProperties(Filer);
			else if (Prot != null)
				Prot.DefineProperties(Filer);
		}
	}
}
