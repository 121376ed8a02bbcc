/*
 * Keeps a row's text and group in fields and reaches its list view and position through its
 * TListItems owner; ListItemClass is the class reference whose CreateInstance builds a row for a
 * given owner.
 */
using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    /// <summary>
    /// One row: its caption is column 0 and SubItems[N - 1] is column N. Each change is sent to
    /// the native row while the list view has a window.
    /// </summary>
    [TUnitName("Elrevia.Vcl.ComCtrls")]
    public class TListItem : MarshalByRefObject
    {
        internal TListItems FOwner;
        internal string FCaption;
        internal TStringList FSubItems;
        internal int FGroupID = -1;

        public TListItem(TListItems AOwner)
        {
            FOwner = AOwner;
            FSubItems = new TStringList();
            // Subscribing here lets edits made straight on the SubItems list reach the native row
            // without going through this class.
            FSubItems.OnChange += SubItemsChange;
        }

        public TCustomListView ListView { get { return FOwner.FOwner; } }

        /// <summary>
        /// A linear search of the owner's rows, so each native update scans the list; a row not in
        /// it gives -1.
        /// </summary>
        public int Index { get { return FOwner.FItems.IndexOf(this); } }

        internal void SubItemsChange(object Sender)
        {
            if (ListView.HandleAllocated())
            {
                // Every sub-item is sent again, not only the changed one; sub-item i goes to
                // column i + 1 because column 0 is the caption.
                for (int i = 0; i < FSubItems.Count; i++) ListView.SetNativeText(Index, i + 1, FSubItems[i]);
            }
        }

        public string Caption
        {
            get { return FCaption; }
            set { FCaption = value; if (ListView.HandleAllocated()) ListView.SetNativeText(Index, 0, value); }
        }

        public TStrings SubItems
        {
            get { return FSubItems; }
            // Value's strings are copied into the existing list rather than replacing it, so the
            // change handler stays attached.
            set { FSubItems.Assign(value); }
        }

        /// <summary>
        /// -1 puts the row in no group.
        /// </summary>
        public int GroupID
        {
            get { return FGroupID; }
            set
            {
                FGroupID = value;
                if (ListView.HandleAllocated())
                {
                    tagLVITEM I = default(tagLVITEM);
                    I.mask = 0x100u;
                    I.iItem = Index;
                    I.iGroupId = value;
                    Elrevia.Vcl.Units.CommCtrl.ListView_SetItem(ListView.Handle, I);
                }
            }
        }

        /// <summary>
        /// The class of the rows a list view creates; OnCreateItemClass may pick a descendant.
        /// </summary>
        [CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class ListItemClass : Elrevia.Delphi.TClass
        {
            public static TListItem.ListItemClass Instance;

            public ListItemClass()
            {
                FInstanceTypeHandle = typeof(TListItem).TypeHandle;
            }

            static ListItemClass()
            {
                // Instance is set before TListItem's class constructor is run, so that constructor
                // can already see it.
                Instance = new TListItem.ListItemClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TListItem).TypeHandle);
            }

            public virtual object CreateInstance(TListItems AOwner)
            {
                return new TListItem(AOwner);
            }
        }
    }
}
