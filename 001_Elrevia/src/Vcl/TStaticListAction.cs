/*
 * Keeps a static list of caption, image-index and data items and mirrors changes to it into linked
 * combo-box-ex and list-view controls. TStaticListAction re-exposes the inherited members of
 * TCustomStaticListAction, and every accessor and event simply forwards to base. TStaticListItems
 * overrides Notify and Update so that added, deleted and edited items are copied into every linked
 * client. This only happens while the owning action is set and Active, and Update also waits while
 * it is Loading. TListControlItems adds case sensitivity, a sort type, a compare callback and an
 * in-place quicksort; TListControlItem stores the per-item values, and each of its setters calls
 * Changed so the owning collection's Update runs. Each nested ...Class type links to its parent
 * metaclass and constructs instances of its outer type.
 */
using System;
using System.ComponentModel;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Elrevia.Delphi;
using Elrevia.Vcl.Units;


namespace Elrevia.Vcl
{
	/// <summary>
	/// Adds no state of its own: each promoted property, method and event below reads or writes the
	/// matching member of TCustomStaticListAction unchanged.
	/// </summary>
	[TUnitName("Elrevia.Vcl.ListActns")]
	public class TStaticListAction : TCustomStaticListAction
	{

		/// <summary> Key Word : Class inherited properties promotion </summary>
		[DefaultValue((short)(-1)),Browsable(true)]
		public new bool Active
		{ 
			get
			{
				bool Result = base.Active;
				return Result ;
			}

			set
			{
				base.Active = value;
			}

		}

		/// <summary> Key Word : Class inherited properties promotion </summary>
		[Browsable(true)]
		public new string Caption
		{ 
			get
			{
				string Result = base.Caption;
				return Result ;
			}

			set
			{
				base.Caption = value;
			}

		}

		/// <summary> Key Word : Class inherited properties promotion </summary>
		[Browsable(true),DefaultValue((short)(-1))]
		public new bool Enabled
		{ 
			get
			{
				bool Result = base.Enabled;
				return Result ;
			}

			set
			{
				base.Enabled = value;
			}

		}

		/// <summary> Key Word : Class inherited properties promotion </summary>
		[Browsable(true),DefaultValue(0)]
		public new THelpContext HelpContext 
		{ 
			get
			{
				THelpContext Result = base.HelpContext;
				return Result ;
			}

			set
			{
				base.HelpContext = value;
			}

		}

		/// <summary> Key Word : Class inherited properties promotion </summary>
		[Browsable(true)]
		public new string Hint
		{ 
			get
			{
				string Result = base.Hint;
				return Result ;
			}

			set
			{
				base.Hint = value;
			}

		}

		/// <summary> Key Word : Class inherited properties promotion </summary>
		[Browsable(true)]
		public new TCustomImageList Images
		{ 
			get
			{
				TCustomImageList Result = base.Images;
				return Result ;
			}

			set
			{
				base.Images = value;
			}

		}

		/// <summary> Key Word : Class inherited properties promotion </summary>
		[DefaultValue(-1),Browsable(true)]
		public new Int32 ItemIndex
		{ 
			get
			{
				Int32 Result = base.ItemIndex;
				return Result ;
			}

			set
			{
				base.ItemIndex = value;
			}

		}

		/// <summary> Key Word : Class inherited properties promotion </summary>
		[Browsable(true)]
		public new TStaticListItems Items
		{ 
			get
			{
				// The explicit cast throws InvalidCastException if base.Items holds a collection
				// that is not a TStaticListItems; a null collection passes through as null.
				TStaticListItems Result = (TStaticListItems )base.Items ;
				return Result ;
			}

			set
			{
				base.Items = value;
			}

		}

		/// <summary> Key Word : Class inherited properties promotion </summary>
		[Browsable(true),DefaultValue((short)0)]
		public new TShortCut ShortCut
		{ 
			get
			{
				TShortCut Result = base.ShortCut;
				return Result ;
			}

			set
			{
				base.ShortCut = value;
			}

		}

		/// <summary> Key Word : Class inherited properties promotion </summary>
		public new TShortCutList SecondaryShortCuts
		{ 
			get
			{
				// Same cast rule as Items: a non-null base value that is not a TShortCutList
				// throws here.
				TShortCutList Result = (TShortCutList )base.SecondaryShortCuts ;
				return Result ;
			}

			set
			{
				base.SecondaryShortCuts = value;
			}

		}
		/// <summary>
		/// Returns whatever the base class decides for SecondaryShortCuts, with no change.
		/// </summary>
		public new bool stored_SecondaryShortCuts()
		{
			bool Result = base.stored_SecondaryShortCuts();
			return Result ;
		}


		/// <summary> Key Word : Class inherited properties promotion </summary>
		[Browsable(true),DefaultValue((short)(-1))]
		public new bool Visible
		{ 
			get
			{
				bool Result = base.Visible;
				return Result ;
			}

			set
			{
				base.Visible = value;
			}

		}

		/// <summary>
		/// Synchronized on an instance method locks this object, so the get/set pairs and event
		/// accessors below are serialized on the same action instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public  TGetItemEvent get_OnGetItem()
		{
				TGetItemEvent Result;
				Result = base.get_OnGetItem();
				return Result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public  void set_OnGetItem(TGetItemEvent Value)
		{
				base.set_OnGetItem(Value);
		}
		
		/// <summary>
		/// Adding and removing handlers are passed straight to the base event, so both the event
		/// and the get/set methods above act on the base handler.
		/// </summary>
		public new event TGetItemEvent OnGetItem
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnGetItem += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnGetItem -= value; }
		}	
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public  TItemSelectedEvent get_OnItemSelected()
		{
				TItemSelectedEvent Result;
				Result = base.get_OnItemSelected();
				return Result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public  void set_OnItemSelected(TItemSelectedEvent Value)
		{
				base.set_OnItemSelected(Value);
		}
		
		public new event TItemSelectedEvent OnItemSelected
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnItemSelected += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnItemSelected -= value; }
		}	
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public  THintEvent get_OnHint()
		{
				THintEvent Result;
				Result = base.get_OnHint();
				return Result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public  void set_OnHint(THintEvent Value)
		{
				base.set_OnHint(Value);
		}
		
		public new event THintEvent OnHint
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnHint += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnHint -= value; }
		}	
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public  TNotifyEvent get_OnUpdate()
		{
				TNotifyEvent Result;
				Result = base.get_OnUpdate();
				return Result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public  void set_OnUpdate(TNotifyEvent Value)
		{
				base.set_OnUpdate(Value);
		}
		
		public new event TNotifyEvent OnUpdate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnUpdate += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnUpdate -= value; }
		}	

		/// <summary>
		/// Forces the ListActns class constructor to run before this type is first used, so that
		/// type's static setup is done beforehand.
		/// </summary>
		static TStaticListAction()
		{
			Type type=typeof(Elrevia.Vcl.Units.ListActns); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);}

         

		public  TStaticListAction(Component AOwner) : base(AOwner) { }

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class StaticListActionClass : TCustomStaticListAction.CustomStaticListActionClass
		{
			public static StaticListActionClass Instance;

			public StaticListActionClass() : base()
			{
				FInstanceTypeHandle = typeof(TStaticListAction).TypeHandle;
				
				// Links this metaclass to its parent's shared instance, which is how the class
				// chain is walked upward.
				FClassParent = TCustomStaticListAction.CustomStaticListActionClass.Instance;
			} //Create
			
			/// <summary>
			/// Creates the single shared Instance first, then makes sure TStaticListAction's own
			/// static constructor has run.
			/// </summary>
			static StaticListActionClass()
			{
				Instance = new StaticListActionClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TStaticListAction).TypeHandle);
			}
			
			/// <summary>
			/// Builds a TStaticListAction owned by AOwner; the result is returned typed as Object.
			/// </summary>
			public override Object CreateInstance(Component AOwner)
			{
				Object Result = new TStaticListAction(AOwner);
				return Result ;
			}
		}	//class StaticListActionClass

    }	//class TStaticListAction
	
	/// <summary>
	/// Copies collection changes into every client linked to FStaticListAction; a client entry is
	/// found by the position that matches the item's Index in this collection.
	/// </summary>
	[TUnitName("Elrevia.Vcl.ListActns")]
	public class TStaticListItems : TListControlItems
	{
		// <param name="Material">TCustomStaticListAction</param>
		internal TCustomStaticListAction FStaticListAction;

		/// <summary>
		/// Handles only cnAdded and cnDeleting; any other notification falls through the switch and
		/// does nothing.
		/// </summary>
		protected internal override void Notify(TCollectionItem Item, TCollectionNotification Action)
		{
			Int32 I;
			TListActionLink Link;
			switch ( Action )
			{
				case TCollectionNotification.cnAdded:
					{
						// With no owning action, or an inactive one, the clients are left
						// untouched and can fall out of step with the collection.
						if ((FStaticListAction == null) || (!FStaticListAction.Active)) {
							break;
						}
						
						I = 0;
						int CS1R0 = FStaticListAction.Clients.Count - 1;
						I = I <= CS1R0 ? I : CS1R0+1;
						if (CS1R0 >= I)
						{
							CS1R0++;
							do 
							{
								// Every client in Clients must be a TListActionLink, otherwise the
								// cast throws.
								Link = (TListActionLink )FStaticListAction.Clients[ I ];
								// Clients that are neither a TCustomComboBoxEx nor a
								// TCustomListView are skipped.
								if ( Link.FClient is TCustomComboBoxEx )
								{
									TCustomComboBoxEx Control =(TCustomComboBoxEx)Link.FClient;
									// The copy is appended to the end of the client's list. Later
									// Update and delete calls look up client entries by
									// Item.Index, so they depend on the client order matching this
									// collection's order.
									TComboExItem ComboItem = Control.ItemsEx.Add();
									ComboItem.Caption =((TListControlItem)Item).Caption;
									ComboItem.ImageIndex =((TListControlItem)Item).ImageIndex;
									ComboItem.Data =((TListControlItem)Item).Data;
								}
								else
									if ( Link.FClient is TCustomListView )
								{
									// The list view receives the same three values as the combo
									// box: caption, image index and data.
									Object Object = ((TCustomListView)Link.FClient).Items.Add();
									((TListItem)Object).Caption =((TListControlItem)Item).Caption;
									((TListItem)Object).ImageIndex =((TListControlItem)Item).ImageIndex;
									((TListItem)Object).Data =((TListControlItem)Item).Data;
								}
								I ++;
							}
							while (!(I == CS1R0));
						}	// tFOR 
						
						break;
					}
				// Removes the entry at Item.Index from each supported client, using the same
				// activity guard and loop bounds as cnAdded.
				case TCollectionNotification.cnDeleting:
					{
						if ((FStaticListAction == null) || (!FStaticListAction.Active)) {
							break;
						}
						
						I = 0;
						int CS1R0 = FStaticListAction.Clients.Count - 1;
						I = I <= CS1R0 ? I : CS1R0+1;
						if (CS1R0 >= I)
						{
							CS1R0++;
							do 
							{
								Link = (TListActionLink )FStaticListAction.Clients[ I ];
								// The combo box is trimmed through Items, not ItemsEx, at the same
								// index that the item holds in this collection.
								if ( Link.FClient is TCustomComboBoxEx )
								{
									((TCustomComboBoxEx)Link.FClient).Items.Delete(Item.Index
									);
								}
								else
									if ( Link.FClient is TCustomListView )
								{
									((TCustomListView)Link.FClient).Items.Delete(Item.Index
									);
								}
								I ++;
							}
							while (!(I == CS1R0));
						}	// tFOR 
						
						break;
					}
			}	//select
		}

		/// <summary>
		/// Calls base first, then copies the item's values into each client. It stops early when
		/// there is no action, Item is null, or the action is inactive or still Loading.
		/// </summary>
		protected internal override void Update(TCollectionItem Item)
		{
			base.Update(Item);
			if ((FStaticListAction == null) || (Item == null) || (!FStaticListAction.Active) || (FStaticListAction.Loading)) return ;
			
			Int32 I = 0;
			int CS1R0 = FStaticListAction.Clients.Count - 1;
			I = I <= CS1R0 ? I : CS1R0+1;
			if (CS1R0 >= I)
			{
				CS1R0++;
				do 
				{
					TListActionLink Link=(TListActionLink)FStaticListAction.Clients[I];
					if (Link.FClient is TCustomComboBoxEx )
					{
						TCustomComboBoxEx Control = (TCustomComboBoxEx)Link.FClient;
						// Indexes the client directly, so the client must already have an entry at
						// Item.Index or the lookup fails.
						TListControlItem I1 = Control.ItemsEx[Item.Index];
						I1.Caption =((TListControlItem)Item).Caption;
						I1.ImageIndex =((TListControlItem)Item).ImageIndex;
						I1.Data =((TListControlItem)Item).Data;
					}
					else
						if (Link.FClient is  TCustomListView )
					{
						// The list view is updated in place at the same position; no entries are
						// added or removed here.
						TListItem I1 = ((TCustomListView)Link.FClient).Items[Item.Index];
						I1.Caption =((TListControlItem)Item).Caption;
						I1.ImageIndex =((TListControlItem)Item).ImageIndex;
						I1.Data =((TListControlItem)Item).Data;
					}
					I++;
				}
				while (!(I == CS1R0));
			}	// tFOR
			
		}

		static TStaticListItems()
		{
			Type type=typeof(Elrevia.Vcl.Units.ListActns); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);}

         
		
		/// <summary>
		/// Passes the owner and item class straight to TListControlItems; FStaticListAction is not
		/// set here and stays null until assigned, which keeps Notify and Update inactive.
		/// </summary>
		public  TStaticListItems(System.MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItem.CollectionItemClass))] TCollectionItem.CollectionItemClass ItemClass) : base(AOwner, ItemClass) { }

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class StaticListItemsClass : TListControlItems.ListControlItemsClass
		{
			/// <summary>
			/// new hides the inherited Instance, so StaticListItemsClass.Instance and
			/// ListControlItemsClass.Instance refer to different singletons.
			/// </summary>
			public static new StaticListItemsClass Instance;

			public StaticListItemsClass() : base()
			{
				FInstanceTypeHandle = typeof(TStaticListItems).TypeHandle;
				
				FClassParent = TListControlItems.ListControlItemsClass.Instance;
			} //Create
			
			static StaticListItemsClass()
			{
				Instance = new StaticListItemsClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TStaticListItems).TypeHandle);
			}
			
			public override Object CreateInstance(System.MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItem.CollectionItemClass))]TCollectionItem.CollectionItemClass ItemClass)
			{
				Object Result = new TStaticListItems(AOwner, ItemClass);
				return Result ;
			}
		}	//class StaticListItemsClass

    }	//class TStaticListItems
	
	/// <summary>
	/// A sortable owned collection of TListControlItem. Sorting moves the items themselves by
	/// reassigning their Index values.
	/// </summary>
	[TUnitName("Elrevia.Vcl.ListActns")]
	public class TListControlItems : TOwnedCollection
	{
		// <param name="Material">Boolean</param>
		internal bool FCaseSensitive;

		// <param name="Value">TListItemsSortType</param>
		internal TListItemsSortType FSortType;

		// <param name="Value">TListCompareEvent</param>
		internal TListCompareEvent FOnCompare;

		/// <summary>
		/// Both items and both current Index values are read before either assignment, so the
		/// second assignment still targets the item that started at Index2, whatever the first one
		/// moved.
		/// </summary>
		internal void ExchangeItems(Int32 Index1, Int32 Index2)
		{
			TListControlItem Item1 =(TListControlItem)this[Index1];
			TListControlItem Item2 =(TListControlItem)this[Index2];
			Int32 I = this[Index1].Index;
			Int32 I1 = this[Index2].Index;
			Item1.Index = I1;
			Item2.Index = I;
		}

		/// <summary>
		/// The cast throws if the stored item is not a TListControlItem.
		/// </summary>
		internal TListControlItem GetListItem([In]Int32 Index)
		{
			TListControlItem Result=(TListControlItem)GetItem(Index);
			return Result;
		}

		/// <summary>
		/// A Hoare-style quicksort that recurses on the left part and loops on the right part. P
		/// tracks the pivot's position rather than its value, because ExchangeItems physically
		/// moves items.
		/// </summary>
		internal void QuickSort(Int32 L, Int32 R, TListItemsCompare SCompare)
		{
			Int32 I;
			do
			{
				I = L;
				Int32 J = R;
				// Midpoint of the range, e.g. L=3, R=8 gives P=5.
				Int32 P = (L + R) >> 1;
				do 
				{
					while( SCompare(this, I, P) < 0 ) I ++;
					while( SCompare(this, J, P) > 0 ) J --;
					if ( I <= J )
					{
						ExchangeItems(I, J);
						// When the pivot itself is swapped, P follows it to its new position;
						// otherwise later comparisons would use whatever item moved into its old
						// slot.
						if ( P == I )
						{
							P = J;
						}
						else
							if ( P == J )
						{
							P = I;
						}
						I ++;
						J --;
					}
				}
				while (!(I > J));
				if ( L < J ) QuickSort(L, J, SCompare);
				L = I;
			}
			while (!(I >= R));
		}

		internal void SetSortType([In]TListItemsSortType Value)
		{
			// Only an actual change takes effect, and only values above stNone trigger a sort.
			// Switching to stNone just records the value and keeps the current order.
			if ( FSortType != Value )
			{
				// FSortType must be set before CustomSort, because CustomSort checks SortType and
				// would otherwise still see the old value.
				FSortType = Value;
				if ( Value > TListItemsSortType.stNone )
				{
					CustomSort(new TListItemsCompare(Elrevia.Vcl.Units.ListActns.ListItemsCompare));
				}
			}
		}

		/// <summary>
		/// Uses the OnCompare handler when one is assigned. Otherwise it compares captions, with
		/// WideCompareStr when CaseSensitive is set and WideCompareText when it is not.
		/// </summary>
		protected internal virtual Int32 CompareItems(TListControlItem I1, TListControlItem I2)
		{
			Int32 Result = default( Int32 );
			if (get_OnCompare() != null)
				Result = get_OnCompare()(this, I1, I2);
			else
			{
				if ( FCaseSensitive )
				{
					string T11 = I1.Caption;
					string T21 = I2.Caption;
					Int32 T3 = SysUtils.WideCompareStr(T11, T21);
					return T3;
				}
				else
				{
					string T12 = I1.Caption;
					string T22 = I2.Caption;
					Int32 T3 = SysUtils.WideCompareText(T12, T22);
					return T3;
				}
			}
			return Result ;
		}

		protected internal override void Update(TCollectionItem Item)
		{
			base.Update(Item);
		}

		/// <summary>
		/// New collections start case-insensitive and unsorted.
		/// </summary>
		public  TListControlItems(System.MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItem.CollectionItemClass))] TCollectionItem.CollectionItemClass ItemClass) : base(AOwner, ItemClass) 
		{
			FCaseSensitive = false;
			FSortType = TListItemsSortType.stNone;
		}

		/// <summary>
		/// Only items created through this method get the back-reference. For any item whose
		/// FListControlItems stays null, Changed does nothing.
		/// </summary>
		public TListControlItem Add()
		{
			Object Result = (Object)base.Add();
			((TListControlItem)Result).FListControlItems = this;
			return (TListControlItem)Result;
		}

		/// <summary>
		/// Goes through CustomSort, so it does nothing while SortType is stNone.
		/// </summary>
		public void Sort()
		{
			CustomSort(new TListItemsCompare(Elrevia.Vcl.Units.ListActns.ListItemsCompare));
		}

		public void CustomSort(TListItemsCompare Compare)
		{
			// Runs only when sorting is enabled and there are at least two items, so 0 to Count-1
			// is always a valid range.
			if ( ( SortType > TListItemsSortType.stNone ) && ( Count > 1 ) ) QuickSort(0, Count - 1, Compare);
		}

		

                    /// <summary>
                    /// Read-only indexer; it returns the same item as GetListItem at that position.
                    /// </summary>
                    [IndexerName("Items"), Browsable(false)]
		public TListControlItem this[Int32 Index] 
		{ 
			get
			{
				TListControlItem Result = GetListItem(Index);
				return Result ;
			}

		}
		[Browsable(true),DefaultValue((short)0)]
		public bool CaseSensitive
		{ 
			get
			{
				bool Result = FCaseSensitive;
				return Result ;
			}

			set
			{
				// Changing this does not re-sort existing items; a later Sort or SortType change
				// applies it.
				FCaseSensitive = value;
			}

		}

		[Browsable(true),DefaultValue((short)0)]
		public TListItemsSortType SortType
		{ 
			get
			{
				TListItemsSortType Result = FSortType;
				return Result ;
			}

			set
			{
				SetSortType(value);
			}

		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public  TListCompareEvent get_OnCompare()
		{
				TListCompareEvent Result;
				Result = FOnCompare;
				return Result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public  void set_OnCompare(TListCompareEvent Value)
		{
				FOnCompare = Value;
		}
		
		/// <summary>
		/// add assigns instead of combining, so the event holds at most the last handler added.
		/// Delegate.Remove leaves the stored handler as it is when the removed handler is not the
		/// one stored.
		/// </summary>
		public event TListCompareEvent OnCompare
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnCompare(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { set_OnCompare((TListCompareEvent) Delegate.Remove(get_OnCompare(), value)); }
		}	

		static TListControlItems()
		{
			Type type=typeof(Elrevia.Vcl.Units.ListActns); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class  ListControlItemsClass: TOwnedCollection.OwnedCollectionClass
		{
			public static ListControlItemsClass Instance;

			public ListControlItemsClass() : base()
			{
				FInstanceTypeHandle = typeof(TListControlItems).TypeHandle;
				
				FClassParent = TOwnedCollection.OwnedCollectionClass.Instance;
			} //Create
			
			static ListControlItemsClass()
			{
				Instance = new ListControlItemsClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TListControlItems).TypeHandle);
			}
			
			public override Object CreateInstance(System.MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItem.CollectionItemClass))]TCollectionItem.CollectionItemClass ItemClass)
			{
				Object Result = new TListControlItems(AOwner, ItemClass);
				return Result ;
			}
		}	//class ListControlItemsClass
		
	}	//class TListControlItems

	/// <summary>
	/// One entry of a TListControlItems. Its setters report every change back to the owning
	/// collection.
	/// </summary>
	[TUnitName("Elrevia.Vcl.ListActns")]
	public class TListControlItem : TCollectionItem
	{
		// <param name="Material">TListControlItems</param>
		internal TListControlItems FListControlItems;
		// <param name="Material">string</param>
		protected internal string FCaption;

		// <param name="Material">TObject</param>
		protected internal Object FData;

		// <param name="Material">Int32</param>
		protected internal Int32 FImageIndex;

		/// <summary>
		/// This is the only way the item's changes reach the collection's Update override and,
		/// through it, the linked clients.
		/// </summary>
		protected internal void Changed()
		{
			if ( FListControlItems != null )
			{
				FListControlItems.Update(this);
			}
		}

		/// <summary>
		/// Falls back to the base display name when Caption is null or empty.
		/// </summary>
		protected internal override String GetDisplayName()
		{
			if ( !string.IsNullOrEmpty(Caption) )
			{
				String Result1 = Caption;
				return Result1;
			}
			else
			{
				String Result1 = base.GetDisplayName();
				return Result1;
			}
		}

		/// <summary>
		/// Stores the value and then notifies. It notifies even when the value has not changed, and
		/// the same applies to SetData and SetImageIndex.
		/// </summary>
		protected internal virtual void SetCaption([In]String Value)
		{
			FCaption = Value;
			Changed();
		}

		protected internal virtual void SetData([In]Object Value)
		{
			FData = Value;
			Changed();
		}

		protected internal virtual void SetImageIndex([In, TImageIndex]Int32 Value)
		{
			FImageIndex = Value;
			Changed();
		}

		public  TListControlItem(TCollection Collection) : base(Collection) 
		{
			// The start value -1 matches the DefaultValue(-1) declared on ImageIndex.
			FImageIndex = -1;
		}

		/// <summary>
		/// Copies the caption, image index and data only from another TListControlItem; any other
		/// Source is ignored without error.
		/// </summary>
		public override void Assign(System.MarshalByRefObject Source)
		{
			if ( Source is TListControlItem )
			{
				if ( Collection != null ) Collection.BeginUpdate();
				// Each of the three assignments still calls Changed. The finally block makes sure
				// EndUpdate is paired with BeginUpdate even if a setter throws.
				try
				{
					Caption =((TListControlItem)Source).Caption;
					ImageIndex =((TListControlItem)Source).ImageIndex;
					Data =((TListControlItem)Source).Data;
				}
				finally
				{
					if ( Collection != null ) Collection.EndUpdate();
				}	// tr-f
			}
		}

		[Browsable(false)]
		public Object Data 
		{
			get
			{
				Object Result = FData;
				return Result ;
			}

			set
			{
				SetData(value);
			}

		}

		[Browsable(true),]
		public string Caption
		{
			get
			{
				string Result = FCaption;
				return Result ;
			}

			set
			{
				SetCaption(value);
			}
		}

		[TImageIndex, DefaultValue(-1), Browsable(true),]
		public Int32 ImageIndex 
		{ 
			[return: TImageIndex]
			get
			{
				Int32 Result = FImageIndex;
				return Result ;
			}

			set
			{
				SetImageIndex(value);
			}

		}
		static TListControlItem()
		{
			Type type=typeof(Elrevia.Vcl.Units.ListActns); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class ListControlItemClass : TCollectionItem.CollectionItemClass
		{
			public static ListControlItemClass Instance;

			public ListControlItemClass() : base()
			{
				FInstanceTypeHandle = typeof(TListControlItem).TypeHandle;
				
				FClassParent = TCollectionItem.CollectionItemClass.Instance;
			} //Create
			
			static ListControlItemClass()
			{
				Instance = new ListControlItemClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TListControlItem).TypeHandle);
			}
			
			/// <summary>
			/// Builds a TListControlItem in the given collection, and its constructor sets
			/// ImageIndex to -1.
			/// </summary>
			public override Object CreateInstance(TCollection Collection)
			{
				Object Result = new TListControlItem(Collection);
				return Result ;
			}
		}	//class ListControlItemClass
		
	}	//class TListControlItem
}
