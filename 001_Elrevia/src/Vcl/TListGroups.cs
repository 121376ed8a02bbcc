/*
 * A list view's groups held as an owned collection: the indexer and Owner cast the base
 * collection's items and owner back to their real types, and UpdateGroups hands refreshing to that
 * list view.
 */
using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    [TUnitName("Elrevia.Vcl.ComCtrls")]
    public class TListGroups : TOwnedCollection
    {
        public TListGroups(TCustomListView AOwner) : base(AOwner, TListGroup.ListGroupClass.Instance)
        {
        }

        public new TCustomListView Owner()
        {
            return (TCustomListView)FOwner;
        }

        public new TListGroup this[int Index]
        {
            get { return (TListGroup)GetItem(Index); }
        }

        /// <summary>
        /// One more than the highest ID in use, so a new group never takes an existing ID.
        /// </summary>
        public int NextGroupID
        {
            get
            {
                int Result = 0;
                for (int i = 0; i < Count; i++)
                {
                    // IDs 0, 3 and 1 give 1, then 4, then 4; an empty collection gives 0.
                    if (this[i].GroupID >= Result) Result = this[i].GroupID + 1;
                }
                return Result;
            }
        }

        public void UpdateGroups()
        {
            Owner().UpdateGroups();
        }
    }
}
