using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A list of items of one item class. Update is told of each change, with the item, or nil
	/// when more than one changed; BeginUpdate holds those calls back until the last EndUpdate.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TCollection : MarshalByRefObject, IPersistentObject, IDisposable
	{
		internal TCollectionItem.je FItemClass;
		internal TList FItems = new TList();
		internal int FUpdateCount;
		internal int FNextID;

		static TCollection()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Classes).TypeHandle);
		}

		public TCollection([TAliasType(typeof(TCollectionItem.je))] TCollectionItem.je ItemClass)
		{
			FItemClass = ItemClass;
		}

		[TAliasType(typeof(TCollectionItem.je))]
		public TCollectionItem.je ItemClass
		{
			get { return FItemClass; }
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
			GetItem(Index).Assign(Value);
		}

		public TCollectionItem Add()
		{
			return (TCollectionItem)FItemClass.anz(this);
		}

		public TCollectionItem Insert(int Index)
		{
			TCollectionItem Result = Add();
			Result.Index = Index;
			return Result;
		}

		public void Delete(int Index)
		{
			TCollectionItem Item = GetItem(Index);
			Notify(Item, TCollectionNotification.cnDeleting);
			Item.Free();
		}

		public virtual void Clear()
		{
			if (FItems.Count == 0)
				return;
			BeginUpdate();
			try
			{
				while (FItems.Count > 0)
					Delete(FItems.Count - 1);
			}
			finally
			{
				EndUpdate();
			}
		}

		public TCollectionItem FindItemID(int ID)
		{
			for (int I = 0; I < FItems.Count; I++)
				if (GetItem(I).FID == ID)
					return GetItem(I);
			return null;
		}

		public virtual void BeginUpdate()
		{
			FUpdateCount++;
		}

		public virtual void EndUpdate()
		{
			FUpdateCount--;
			Changed();
		}

		protected internal void Changed()
		{
			if (FUpdateCount == 0)
				Update(null);
		}

		/// <summary>
		/// The collection itself shows nothing, so only a descendant tied to a control answers
		/// changes here.
		/// </summary>
		protected internal virtual void Update(TCollectionItem Item)
		{
		}

		/// <summary>
		/// cnAdded comes after the item is in, cnExtracting and cnDeleting before it leaves; the
		/// base collection keeps no other list to mirror.
		/// </summary>
		protected internal virtual void Notify(TCollectionItem Item, TCollectionNotification Action)
		{
		}

		internal void InsertItem(TCollectionItem Item)
		{
			FItems.Add(Item);
			Item.FCollection = this;
			Item.FID = FNextID++;
			Notify(Item, TCollectionNotification.cnAdded);
			Changed();
		}

		internal void RemoveItem(TCollectionItem Item)
		{
			Notify(Item, TCollectionNotification.cnExtracting);
			FItems.Remove(Item);
			Item.FCollection = null;
			Changed();
		}

		public MarshalByRefObject Owner()
		{
			return GetOwner();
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
			BeginUpdate();
			try
			{
				Clear();
				for (int I = 0; I < Collection.Count; I++)
					Add().Assign(Collection[I]);
			}
			finally
			{
				EndUpdate();
			}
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
			FUpdateCount = 1;
			Clear();
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class CollectionClass : ComponentClassRef
		{
			public static CollectionClass Instance;

			public CollectionClass()
			{
				FInstanceTypeHandle = typeof(TCollection).TypeHandle;
			}

			static CollectionClass()
			{
				Instance = new CollectionClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCollection).TypeHandle);
			}

			public virtual object anz([TAliasType(typeof(TCollectionItem.je))] TCollectionItem.je ItemClass)
			{
				return new TCollection(ItemClass);
			}
		}
	}
}
