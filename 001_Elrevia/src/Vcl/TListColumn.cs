/*
 * A list view column whose caption and width live in this object. Whenever the owning list view
 * has a native window, creating, changing or disposing a column is mirrored into the native column
 * at the same Index. ListView is the collection's owner cast to TCustomListView. The MetaClass
 * lets the collection create columns by class.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
    /// <summary>
    /// Index is the column's place in the collection: 0 is the item caption and N is
    /// SubItems[N - 1].
    /// </summary>
    [TUnitName("Elrevia.Vcl.ComCtrls")]
    public class TListColumn : TCollectionItem
    {
        internal string FCaption;
        internal int FWidth;

        public TListColumn(TCollection Collection) : base(Collection)
        {
            // 50 matches the DefaultValue on Width.
            FWidth = 50;
            // A native column is added only when the window already exists; otherwise nothing is
            // inserted here.
            if (ListView.HandleAllocated()) ListView.InsertNativeColumn(Index);
        }

        /// <summary>
        /// Throws InvalidCastException if the collection's owner is not a TCustomListView.
        /// </summary>
        internal TCustomListView ListView { get { return (TCustomListView)Collection.GetOwner(); } }

        /// <summary>
        /// The native column goes with the object, so a layout read again does not leave the
        /// old columns behind.
        /// </summary>
        public override void Dispose()
        {
            // A second Dispose does nothing.
            if (!Disposed_)
            {
                // The native column is deleted before base.Dispose, while Index still gives its
                // place.
                if (ListView.HandleAllocated()) Elrevia.Vcl.Units.CommCtrl.ListView_DeleteColumn(ListView.Handle, Index);
                base.Dispose();
            }
        }

        [System.ComponentModel.Browsable(true)]
        public string Caption
        {
            get { return FCaption; }
            // The field is always stored, even when unchanged; the native column is refreshed only
            // when a window exists.
            set { FCaption = value; if (ListView.HandleAllocated()) ListView.UpdateNativeColumn(Index); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(50)]
        public int Width
        {
            get { return FWidth; }
            // Same rule as Caption: the field is always set and the native refresh depends on the
            // handle.
            set { FWidth = value; if (ListView.HandleAllocated()) ListView.UpdateNativeColumn(Index); }
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaClass : TCollectionItem.CollectionItemClass
        {
            public static TListColumn.MetaClass Instance;

            public MetaClass()
            {
                FInstanceTypeHandle = typeof(TListColumn).TypeHandle;
                // Chains to the collection item metaclass so walks up the class chain continue
                // there.
                FClassParent = TCollectionItem.CollectionItemClass.Instance;
            }

            static MetaClass()
            {
                // The singleton is set before TListColumn's static constructor is forced to run.
                Instance = new TListColumn.MetaClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TListColumn).TypeHandle);
            }

            public override object CreateInstance(TCollection Collection)
            {
                // Lets the collection create a column by class; the new column is added to the
                // native view at once if its window exists.
                return new TListColumn(Collection);
            }
        }
    }
}
