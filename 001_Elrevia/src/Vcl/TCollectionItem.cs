/*
 * An element that belongs to at most one TCollection. SetCollection is the one path for moving it:
 * it leaves the old collection's list and is appended to the new one, whose InsertItem and
 * RemoveItem set FCollection. Index is found by searching the owner's list each time. Dispose
 * detaches the item, and CollectionItemClass is the overridable factory TCollection.Add calls.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// One item of a TCollection. Creating it with a collection puts it there; freeing it takes it
	/// out again.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TCollectionItem : MarshalByRefObject, IPersistentObject, IDisposable
	{
		internal TCollection FCollection;
		protected internal bool Disposed_;

		static TCollectionItem()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Classes).TypeHandle);
		}

		public TCollectionItem(TCollection Collection)
		{
			SetCollection(Collection);
		}

		public TCollection Collection
		{
			get { return FCollection; }
			set { SetCollection(value); }
		}

		public int Index
		{
			// Searched on each read, so the value falls by one when an earlier item is removed; -1
			// when detached.
			get { return FCollection == null ? -1 : FCollection.FItems.IndexOf(this); }
			set { SetIndex(value); }
		}

		protected internal virtual string GetDisplayName()
		{
			return GetType().Name;
		}

		protected internal virtual void SetIndex(int Value)
		{
			int CurIndex = Index;
			// A detached item or an unchanged index does nothing.
			if (CurIndex >= 0 && CurIndex != Value)
				FCollection.FItems.Move(CurIndex, Value);
		}

		internal void SetCollection(TCollection Value)
		{
			// Returning early stops re-setting the same collection from removing and re-appending
			// the item at the end.
			if (FCollection == Value)
				return;
			if (FCollection != null)
				FCollection.RemoveItem(this);
			if (Value != null)
				Value.InsertItem(this);
		}

		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}

		void IPersistentObject.AssignTo(MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}

		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TPersistentHelper.DefineProperties(this, Filer);
		}

		void IPersistentObject.DefineProperties(TFiler Filer)
		{
			DefineProperties(Filer);
		}

		protected internal virtual MarshalByRefObject GetOwner()
		{
			return FCollection;
		}

		MarshalByRefObject IPersistentObject.GetOwner()
		{
			return GetOwner();
		}

		public virtual string GetNamePath()
		{
			if (FCollection == null)
				return TPersistentHelper.GetNamePath(this);
			// If the collection's path is Form1.Columns, the item at index 2 gives
			// Form1.Columns[2].
			return string.Format("{0}[{1}]", FCollection.GetNamePath(), Index);
		}

		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}

		/// <summary>
		/// Repeat calls do nothing once Disposed_ is set.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				// Detaching here removes the item from its collection's list.
				SetCollection(null);
				Disposed_ = true;
			}
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class CollectionItemClass : ComponentClassRef
		{
			public static CollectionItemClass Instance;

			public CollectionItemClass()
			{
				FInstanceTypeHandle = typeof(TCollectionItem).TypeHandle;
			}

			static CollectionItemClass()
			{
				// Instance is made first, then TCollectionItem's class constructor runs, which
				// runs the Classes unit's.
				Instance = new CollectionItemClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCollectionItem).TypeHandle);
			}

			/// <summary>
			/// The virtual constructor TCollection.Add calls, so each item class makes its own kind.
			/// </summary>
			public virtual object CreateInstance(TCollection Collection)
			{
				return new TCollectionItem(Collection);
			}
		}
	}
}
