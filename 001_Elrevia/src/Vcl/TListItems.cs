using System;
using System.Collections.Generic;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    /// <summary>
    /// The list of a list view's rows, in display order. A row added while the view has a window
    /// is inserted into the native control at once; otherwise the view sends all rows when its
    /// window is created.
    /// </summary>
    [TUnitName("Elrevia.Vcl.ComCtrls")]
    public class TListItems : MarshalByRefObject
    {
        internal TCustomListView FOwner;
        internal List<TListItem> FItems = new List<TListItem>();

        public TListItems(TCustomListView AOwner)
        {
            FOwner = AOwner;
        }

        public int Count { get { return FItems.Count; } }

        public TListItem this[int Index] { get { return FItems[Index]; } }

        public TListItem Add()
        {
            TListItem Result = FOwner.CreateListItem();
            FItems.Add(Result);
            if (FOwner.HandleAllocated()) FOwner.InsertNativeItem(FItems.Count - 1);
            return Result;
        }

        public void Clear()
        {
            FItems.Clear();
            if (FOwner.HandleAllocated()) Elrevia.Vcl.Units.CommCtrl.ListView_DeleteAllItems(FOwner.Handle);
        }

        /// <summary>
        /// Replaces the rows with copies of Source's captions and sub-items.
        /// </summary>
        public void Assign(TListItems Source)
        {
            Clear();
            for (int i = 0; i < Source.Count; i++)
            {
                TListItem Item = Add();
                Item.Caption = Source[i].Caption;
                Item.SubItems.Assign(Source[i].SubItems);
            }
        }
    }
}
