/*
 * Holds one group of a list view control as an item of a group collection and keeps the owner's
 * native control in step with it. Each setter stores the new value only when it differs and then
 * asks the owner to rebuild its groups, unless the owner is still loading. The group ID is shared
 * with the owner's list items, so changing or disposing a group rewrites the GroupID of every item
 * that used it. State is read back from the native control whenever a handle exists, and the
 * result is cached in the field.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	[TUnitName("Elrevia.Vcl.ComCtrls")]
	public class TListGroup : Elrevia.Vcl.TCollectionItem
	{
		internal string FHeader;
		internal string FFooter;
		/// <summary>
		/// Starts at the collection's NextGroupID; SetGroupID keeps it unique among the groups in
		/// the same collection.
		/// </summary>
		internal int FGroupID;
		/// <summary>
		/// Cached state; GetState overwrites it from the native control when the owner has a
		/// handle.
		/// </summary>
		internal TListGroupStateSet FState;
		internal TAlignment FHeaderAlign;
		internal TAlignment FFooterAlign;
		internal string FSubtitle;
		internal string FDescriptionTop;
		internal string FDescriptionBottom;
		internal int FTitleImage;
		internal int FExtendedImage;
		internal string FSubsetTitle;
		/// <summary>
		/// As in every setter below, an equal value is ignored, so no rebuild happens; while the
		/// owner's state includes csLoading, only the field changes and the rebuild is left for
		/// later.
		/// </summary>
		internal void SetHeader(string Value)
		{
			if (Elrevia.Delphi.Units.System.StrCompare(FHeader, Value) != 0)
			{
				FHeader = Value;
				if ((TComponentHelper.get_ComponentState((Collection as TListGroups).Owner()) & TComponentState.csLoading) == 0)
				{
					(Collection as TListGroups).Owner().UpdateGroups();
				}
			}
		}
		internal void SetFooter(string Value)
		{
			if (Elrevia.Delphi.Units.System.StrCompare(FFooter, Value) != 0)
			{
				FFooter = Value;
				if ((TComponentHelper.get_ComponentState((Collection as TListGroups).Owner()) & TComponentState.csLoading) == 0)
				{
					(Collection as TListGroups).Owner().UpdateGroups();
				}
			}
		}
		/// <summary>
		/// Rejects a new ID that another group in the collection already uses by returning without
		/// any change; otherwise it moves the items that use the old ID over to the new one.
		/// </summary>
		internal void SetGroupID(int Value)
		{
			int[] ItemIndexes = new int[0];
			int GroupCount = 0;
			int ItemCount = 0;
			int count = 0;

			if (Value != FGroupID)
			{
				GroupCount = (Collection as TListGroups).Count;
				// Self cannot match here, because Value differs from FGroupID.
				for (int i = 0; i < GroupCount; i++)
				{
					if ((Collection as TListGroups)[i].GroupID == Value)
					{
						return;
					}
				}
				ItemCount = (Collection as TListGroups).Owner().Items.Count;
				// Collects the indexes of items still holding the old ID, growing the array by one
				// element per match; for example, if items 0 and 2 hold ID 3, ItemIndexes becomes
				// [0, 2].
				for (int i = 0; i < ItemCount; i++)
				{
					if ((Collection as TListGroups).Owner().Items[i].GroupID == FGroupID)
					{
						count = ItemIndexes.Length;
						int[] array = new int[count + 1];
						Array.Copy(ItemIndexes, array, count);
						ItemIndexes = array;
						ItemIndexes[ItemIndexes.Length - 1] = i;
					}
				}
				if ((TComponentHelper.get_ComponentState((Collection as TListGroups).Owner()) & TComponentState.csLoading) == 0)
				{
					// Sends message 0x1096 with the old ID, skipped while loading, before the
					// field takes the new value.
					Elrevia.Vcl.Units.Windows.SendMessage((Collection as TListGroups).Owner().Handle, 0x1096u, new IntPtr(FGroupID), IntPtr.Zero).ToInt32();
				}
				FGroupID = Value;

				if ((TComponentHelper.get_ComponentState((Collection as TListGroups).Owner()) & TComponentState.csLoading) == 0)
				{
					(Collection as TListGroups).Owner().UpdateGroups();
				}

				// Items are reassigned only after UpdateGroups, so they point at the group under
				// its new ID; in the example, items 0 and 2 get the new ID, say 5.
				for (int i = 0; i < ItemIndexes.Length; i++)
				{
					(Collection as TListGroups).Owner().Items[ItemIndexes[i]].GroupID = FGroupID;
				}
			}
		}
		internal void SetState(TListGroupStateSet Value)
		{
			if (FState != Value)
			{
				FState = Value;
				if ((TComponentHelper.get_ComponentState((Collection as TListGroups).Owner()) & TComponentState.csLoading) == 0)
				{
					(Collection as TListGroups).Owner().UpdateGroups();
				}
			}
		}
		/// <summary>
		/// Without a handle, returns the cached FState unchanged.
		/// </summary>
		internal TListGroupStateSet GetState()
		{
			TListGroupStateSet result = FState;
			if ((Collection as TListGroups).Owner().HandleAllocated())
			{
				// Queries the native state for this GroupID, passing -1 as the last argument.
				uint NativeState = (uint)Elrevia.Vcl.Units.Windows.SendMessage((Collection as TListGroups).Owner().Handle, 0x105Cu, new IntPtr(GroupID), new IntPtr(-1)).ToInt32();
				// Clears only the six flags that the bits below can set; any other flag in FState,
				// such as lgsNormal, survives.
				result &= ~(TListGroupStateSet.lgsHidden | TListGroupStateSet.lgsCollapsed | TListGroupStateSet.lgsFocused | TListGroupStateSet.lgsSelected | TListGroupStateSet.lgsSubseted | TListGroupStateSet.lgsSubSetLinkFocused);
				// Bit 0x02 maps to lgsHidden, 0x01 to lgsCollapsed, 0x10 to lgsFocused, 0x20 to
				// lgsSelected, 0x40 to lgsSubseted and 0x80 to lgsSubSetLinkFocused.
				if ((NativeState & 0x02u) != 0u)
				{
					result |= TListGroupStateSet.lgsHidden;
				}
				if ((NativeState & 0x01u) != 0u)
				{
					result |= TListGroupStateSet.lgsCollapsed;
				}
				if ((NativeState & 0x10u) != 0u)
				{
					result |= TListGroupStateSet.lgsFocused;
				}
				if ((NativeState & 0x20u) != 0u)
				{
					result |= TListGroupStateSet.lgsSelected;
				}
				if ((NativeState & 0x40u) != 0u)
				{
					result |= TListGroupStateSet.lgsSubseted;
				}
				if ((NativeState & 0x80u) != 0u)
				{
					result |= TListGroupStateSet.lgsSubSetLinkFocused;
				}
				// Caches the merged result, so a later read without a handle returns this last
				// native state.
				FState = result;
			}
			return result;
		}
		internal void SetHeaderAlign(TAlignment Value)
		{
			if (FHeaderAlign != Value)
			{
				FHeaderAlign = Value;
				if ((TComponentHelper.get_ComponentState((Collection as TListGroups).Owner()) & TComponentState.csLoading) == 0)
				{
					(Collection as TListGroups).Owner().UpdateGroups();
				}
			}
		}
		internal void SetFooterAlign(TAlignment Value)
		{
			if (FFooterAlign != Value)
			{
				FFooterAlign = Value;
				if ((TComponentHelper.get_ComponentState((Collection as TListGroups).Owner()) & TComponentState.csLoading) == 0)
				{
					(Collection as TListGroups).Owner().UpdateGroups();
				}
			}
		}
		internal void SetSubtitle(string Value)
		{
			if (Elrevia.Delphi.Units.System.StrCompare(FSubtitle, Value) != 0)
			{
				FSubtitle = Value;
				if ((TComponentHelper.get_ComponentState((Collection as TListGroups).Owner()) & TComponentState.csLoading) == 0)
				{
					(Collection as TListGroups).Owner().UpdateGroups();
				}
			}
		}
		internal void SetDescriptionTop(string Value)
		{
			if (Elrevia.Delphi.Units.System.StrCompare(FDescriptionTop, Value) != 0)
			{
				FDescriptionTop = Value;
				if ((TComponentHelper.get_ComponentState((Collection as TListGroups).Owner()) & TComponentState.csLoading) == 0)
				{
					(Collection as TListGroups).Owner().UpdateGroups();
				}
			}
		}
		internal void SetDescriptionBottom(string Value)
		{
			if (Elrevia.Delphi.Units.System.StrCompare(FDescriptionBottom, Value) != 0)
			{
				FDescriptionBottom = Value;
				if ((TComponentHelper.get_ComponentState((Collection as TListGroups).Owner()) & TComponentState.csLoading) == 0)
				{
					(Collection as TListGroups).Owner().UpdateGroups();
				}
			}
		}
		/// <summary>
		/// The index starts at -1 in the constructor, and any other int is stored as given.
		/// </summary>
		internal void SetTitleImage([TImageIndex] int Value)
		{
			if (FTitleImage != Value)
			{
				FTitleImage = Value;
				if ((TComponentHelper.get_ComponentState((Collection as TListGroups).Owner()) & TComponentState.csLoading) == 0)
				{
					(Collection as TListGroups).Owner().UpdateGroups();
				}
			}
		}
		internal void SetExtendedImage([TImageIndex] int Value)
		{
			if (FExtendedImage != Value)
			{
				FExtendedImage = Value;
				if ((TComponentHelper.get_ComponentState((Collection as TListGroups).Owner()) & TComponentState.csLoading) == 0)
				{
					(Collection as TListGroups).Owner().UpdateGroups();
				}
			}
		}
		internal void SetSubsetTitle(string Value)
		{
			if (Elrevia.Delphi.Units.System.StrCompare(FSubsetTitle, Value) != 0)
			{
				FSubsetTitle = Value;
				if ((TComponentHelper.get_ComponentState((Collection as TListGroups).Owner()) & TComponentState.csLoading) == 0)
				{
					(Collection as TListGroups).Owner().UpdateGroups();
				}
			}
		}
		/// <summary>
		/// Falls back to the base display name when Header compares equal to the empty string.
		/// </summary>
		protected internal override string GetDisplayName()
		{
			string result = Header;
			if (Elrevia.Delphi.Units.System.StrCompare(result, "") == 0)
			{
				result = base.GetDisplayName();
			}
			return result;
		}
		protected internal override void SetIndex(int Value)
		{
			base.SetIndex(Value);
		}
		/// <summary>
		/// Forces the static initialization of the ComCtrls unit class before this type is used.
		/// </summary>
		static TListGroup()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.ComCtrls).TypeHandle);
		}
		/// <summary>
		/// Class reference for TListGroup: a single shared Instance, chained to the parent's
		/// Instance, which builds new groups for a given collection.
		/// </summary>
		[System.CLSCompliant(false)]
		[ComVisible(false)]
		public class ListGroupClass : TCollectionItem.CollectionItemClass
		{
			public static Elrevia.Vcl.TListGroup.ListGroupClass Instance;
			public ListGroupClass()
			{
				FInstanceTypeHandle = typeof(Elrevia.Vcl.TListGroup).TypeHandle;
				FClassParent = Elrevia.Vcl.TCollectionItem.CollectionItemClass.Instance;
			}
			static ListGroupClass()
			{
				Instance = new Elrevia.Vcl.TListGroup.ListGroupClass();
				// Runs TListGroup's static constructor as soon as this class reference exists.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TListGroup).TypeHandle);
			}
			public override object CreateInstance(TCollection Collection)
			{
				return new Elrevia.Vcl.TListGroup(Collection);
			}
		}
		/// <summary>
		/// Reserves the next group ID from the collection and sets defaults: normal state,
		/// left-justified header and footer, and both image indexes at -1.
		/// </summary>
		public TListGroup(TCollection Collection) : base(Collection)
		{
			FGroupID = (Collection as TListGroups).NextGroupID;
			FState = TListGroupStateSet.lgsNormal;
			FHeaderAlign = TAlignment.taLeftJustify;
			FFooterAlign = TAlignment.taLeftJustify;
			FTitleImage = -1;
			FExtendedImage = -1;
			// The mask value 20 and state 0 are passed as given; the native group is inserted at
			// this item's Index only if the owner already has a handle, and otherwise the field
			// values alone describe the group.
			tagLVGROUP LVGROUP = default(tagLVGROUP);
			LVGROUP.cbSize = (uint)Marshal.SizeOf(LVGROUP);
			LVGROUP.mask = 20u;
			LVGROUP.iGroupId = FGroupID;
			LVGROUP.state = 0u;
			if ((Collection as TListGroups).Owner().HandleAllocated())
			{
				Elrevia.Vcl.Units.CommCtrl.ListView_InsertGroup((Collection as TListGroups).Owner().Handle, Index, LVGROUP);
			}
		}
		/// <summary>
		/// Disposed_ makes repeat calls do nothing.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				TListGroups TListGroups = Collection as TListGroups;
				if (TListGroups.Owner().HandleAllocated())
				{
					// Sends message 0x1096 with this group's ID, as SetGroupID does for an old ID.
					Elrevia.Vcl.Units.Windows.SendMessage(TListGroups.Owner().Handle, 0x1096u, new IntPtr(GroupID), IntPtr.Zero).ToInt32();
				}
				TListItems items = TListGroups.Owner().Items;
				int count = items.Count;
				// Items in this group are moved to GroupID -1 before the base dispose, so no item
				// keeps an ID that is leaving the collection.
				for (int i = 0; i < count; i++)
				{
					if (items[i].GroupID == GroupID)
					{
						items[i].GroupID = -1;
					}
				}
				base.Dispose();
				// The collection is taken before base.Dispose, so the rebuild still reaches it
				// afterwards.
				TListGroups.UpdateGroups();
				Disposed_ = true;
			}
		}
		/// <summary>
		/// Copies Header, Footer, State, HeaderAlign, FooterAlign and Subtitle through their
		/// setters, so each changed value can trigger a rebuild. GroupID, the descriptions, the
		/// images and SubsetTitle are not copied. A source that is not a TListGroup goes to the
		/// base Assign.
		/// </summary>
		public override void Assign(System.MarshalByRefObject Source)
		{
			if (Source is TListGroup)
			{
				TListGroup TListGroup = Source as TListGroup;
				Header = TListGroup.Header;
				Footer = TListGroup.Footer;
				State = TListGroup.State;
				HeaderAlign = TListGroup.HeaderAlign;
				FooterAlign = TListGroup.FooterAlign;
				Subtitle = TListGroup.Subtitle;
			}
			else
			{
				base.Assign(Source);
			}
		}
		[System.ComponentModel.Browsable(true)]
		public string Header
		{
			get
			{
				return FHeader;
			}
			set
			{
				SetHeader(value);
			}
		}
		[System.ComponentModel.Browsable(true)]
		public string Footer
		{
			get
			{
				return FFooter;
			}
			set
			{
				SetFooter(value);
			}
		}
		[System.ComponentModel.Browsable(true)]
		public int GroupID
		{
			get
			{
				return FGroupID;
			}
			set
			{
				SetGroupID(value);
			}
		}
		/// <summary>
		/// Reading State goes through GetState, so a plain read can query the native control and
		/// rewrite FState.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public TListGroupStateSet State
		{
			get
			{
				return GetState();
			}
			set
			{
				SetState(value);
			}
		}
		[System.ComponentModel.Browsable(true)]
		public TAlignment HeaderAlign
		{
			get
			{
				return FHeaderAlign;
			}
			set
			{
				SetHeaderAlign(value);
			}
		}
		[System.ComponentModel.Browsable(true)]
		public TAlignment FooterAlign
		{
			get
			{
				return FFooterAlign;
			}
			set
			{
				SetFooterAlign(value);
			}
		}
		[System.ComponentModel.Browsable(true)]
		public string Subtitle
		{
			get
			{
				return FSubtitle;
			}
			set
			{
				SetSubtitle(value);
			}
		}
		[System.ComponentModel.Browsable(true)]
		public string TopDescription
		{
			get
			{
				return FDescriptionTop;
			}
			set
			{
				SetDescriptionTop(value);
			}
		}
		[System.ComponentModel.Browsable(true)]
		public string BottomDescription
		{
			get
			{
				return FDescriptionBottom;
			}
			set
			{
				SetDescriptionBottom(value);
			}
		}
		[System.ComponentModel.Browsable(true)]
		[TImageIndex]
		public int TitleImage
		{
			[return: TImageIndex]
			get
			{
				return FTitleImage;
			}
			[param: TImageIndex]
			set
			{
				SetTitleImage(value);
			}
		}
		[TImageIndex]
		[System.ComponentModel.Browsable(true)]
		public int ExtendedImage
		{
			[return: TImageIndex]
			get
			{
				return FExtendedImage;
			}
			[param: TImageIndex]
			set
			{
				SetExtendedImage(value);
			}
		}
		[System.ComponentModel.Browsable(true)]
		public string SubsetTitle
		{
			get
			{
				return FSubsetTitle;
			}
			set
			{
				SetSubsetTitle(value);
			}
		}
	}
}
