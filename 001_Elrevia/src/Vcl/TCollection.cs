/*
 * Holds TCollectionItem objects made by one item-class reference. Items join and leave FItems
 * through InsertItem and RemoveItem, which TCollectionItem.SetCollection calls when an item's
 * collection changes. Add, Delete, Clear and Assign build on that path, and Dispose clears the
 * list.
 */
using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A list of items of one item class; Add makes each item through the item class.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TCollection : MarshalByRefObject, IPersistentObject, IDisposable
	{
		internal TCollectionItem.CollectionItemClass FItemClass;
		internal TList FItems = new TList();

		static TCollection()
		{
			// Runs the Classes unit's class constructor before any collection is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Classes).TypeHandle);
		}

		public TCollection([TAliasType(typeof(TCollectionItem.CollectionItemClass))] TCollectionItem.CollectionItemClass ItemClass)
		{
			FItemClass = ItemClass;
		}

		public int Count
		{
			get { return FItems.Count; }
		}

		public TCollectionItem this[int Index]
		{
			get { return GetItem(Index); }
			set { SetItem(Index, value); }
		}

		protected internal TCollectionItem GetItem(int Index)
		{
			return (TCollectionItem)FItems[Index];
		}

		protected internal void SetItem(int Index, TCollectionItem Value)
		{
			// Copies into the existing item, so item identity and position stay the same.
			GetItem(Index).Assign(Value);
		}

		public TCollectionItem Add()
		{
			// With the base CollectionItemClass, the item's constructor inserts it, so it is
			// already last in FItems on return.
			return (TCollectionItem)FItemClass.CreateInstance(this);
		}

		public void Delete(int Index)
		{
			GetItem(Index).Free();
		}

		public virtual void Clear()
		{
			// Deleting from the end keeps lower indexes stable; the loop ends only because each
			// Delete removes the item from FItems.
			while (FItems.Count > 0)
				Delete(FItems.Count - 1);
		}

		internal void InsertItem(TCollectionItem Item)
		{
			FItems.Add(Item);
			// SetCollection checks the current collection before calling this, so calling it
			// directly skips that check.
			Item.FCollection = this;
		}

		internal void RemoveItem(TCollectionItem Item)
		{
			FItems.Remove(Item);
			Item.FCollection = null;
		}

		/// <summary>
		/// Items are copied through their own Assign, into new items of this collection's class.
		/// </summary>
		public virtual void Assign(MarshalByRefObject Source)
		{
			TCollection Collection = Source as TCollection;
			if (Collection == null)
			{
				TPersistentHelper.Assign(this, Source);
				return;
			}
			// Clearing first leaves exactly Source's number of items, each a fresh item copied by
			// its Assign.
			Clear();
			for (int I = 0; I < Collection.Count; I++)
				Add().Assign(Collection[I]);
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
			return TPersistentHelper.GetOwner(this);
		}

		MarshalByRefObject IPersistentObject.GetOwner()
		{
			return GetOwner();
		}

		public virtual string GetNamePath()
		{
			return TPersistentHelper.GetNamePath(this);
		}

		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}

		public virtual void Dispose()
		{
			Clear();
		}	}
}
