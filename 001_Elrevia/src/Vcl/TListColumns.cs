using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    /// <summary>
    /// A layout fills this collection through Add; each column is also a native header column
    /// while the list view has a window.
    /// </summary>
    [TUnitName("Elrevia.Vcl.ComCtrls")]
    public class TListColumns : TOwnedCollection
    {
        public TListColumns(TCustomListView AOwner) : base(AOwner, TListColumn.MetaClass.Instance)
        {
        }

        public new TListColumn this[int Index]
        {
            get { return (TListColumn)GetItem(Index); }
        }
    }
}
