/*
 * Supplies the comparison used to order list-action items. ListItemsCompare looks up both items by
 * index in the given list and returns that list's CompareItems result unchanged, so the ordering
 * rule comes from the list object itself.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl.Units
{
	public sealed class ListActns
	{
		internal static int ListItemsCompare(TListControlItems List, int Index1, int Index2)
		{
			int result = List.CompareItems(List[Index1], List[Index2]);
			return result;
		}

		/// <summary>
		/// Declares one private field for each type of the unit and has no methods.
		/// </summary>
		private sealed class TypeReferences
		{
			private TListControlItem TListControlItem;
			private TListItemsSortType TListItemsSortType;
			private TListCompareEvent TListCompareEvent;
			private TListItemsCompare TListItemsCompare;
			private TListControlItems TListControlItems;
			private TGetItemCountEvent TGetItemCountEvent;
			private TItemSelectedEvent TItemSelectedEvent;
			private TCustomListAction TCustomListAction;
			private TGetVirtualItemEvent TGetVirtualItemEvent;
			private TCustomVirtualListAction TCustomVirtualListAction;
			private TVirtualListAction TVirtualListAction;
			private TGetItemEvent TGetItemEvent;
			private TStaticListItems TStaticListItems;
			private TCustomStaticListAction TCustomStaticListAction;
			private TStaticListAction TStaticListAction;
			private TListActionLink TListActionLink;
		}
	}
}
