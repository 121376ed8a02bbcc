/*
 * Exposes a list-view control whose state and behaviour all live in TCustomListView. Every
 * property, event and stored_ method here re-declares a base member with new and forwards straight
 * to it, so reading, writing or subscribing through a TListView reaches the same base storage as
 * going through the base type. Most re-declared properties also carry System.ComponentModel
 * Browsable and DefaultValue metadata for tools that inspect components. A nested ListViewClass
 * keeps one shared Instance, links it to the base class's Instance and builds TListView controls
 * through CreateControl. Static constructors are chained so that the ComCtrls unit's type
 * initializer has run before this type is used.
 */
using System;
using Elrevia.Vcl;
using Elrevia.Delphi;


namespace Elrevia.Vcl
{
    /// <summary>
    /// Tags the class with the unit name Elrevia.Vcl.ComCtrls, the same unit whose type initializer
    /// the static constructor below forces to run.
    /// </summary>
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.ComCtrls")]
    public class TListView : TCustomListView
    {
        /// <summary>
        /// Runs once, before the first TListView is created or any static member is used.
        /// RunClassConstructor runs the ComCtrls type initializer if it has not run yet and does
        /// nothing if it already has, so reaching this again through ListViewClass does not
        /// initialize the unit twice.
        /// </summary>
        static TListView()
        {
            // typeof(...).TypeHandle names the unit type without creating any instance of it; only
            // its static initialization is triggered.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.ComCtrls).TypeHandle);
        }

        /// <summary>
        /// Adds no state of its own. The owner is passed unchanged to TCustomListView, which does
        /// all setup, so every starting property value comes from the base constructor and not from
        /// the DefaultValue attributes below.
        /// </summary>
        public TListView(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
        }

        #region property Action

        /// <summary>
        /// Each property below follows one pattern: new hides the inherited member of the same
        /// name, and both accessors delegate to base, so the value is held only in the base class.
        /// Browsable(true) lets System.ComponentModel property grids and designers list the member
        /// when they inspect a TListView.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public new TBasicAction Action
        {
            // No field backs this getter, so a value assigned through a TCustomListView reference
            // is what this returns, and the reverse holds for the setter.
            get { return base.Action; }
            set { base.Action = value; }
        }

        #endregion

        #region property Align

        /// <summary>
        /// DefaultValue only describes a default to designers and serializers, which compare the
        /// current value against it. It assigns nothing, so the value Align actually starts with is
        /// whatever the base constructor sets.
        /// </summary>
        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new TAlign Align
        {
            get { return base.Align; }
            set { base.Align = value; }
        }

        #endregion

        #region Property AllocBy

        /// <summary>
        /// The default here is written as a plain int, matching the int property type, while the
        /// enum and bool properties nearby use short literals.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Browsable(true)]

        public new int AllocBy
        {
            get { return base.AllocBy; }
            set { base.AllocBy = value; }
        }

        #endregion

        #region property Anchors

        /// <summary>
        /// Anchors has no attributes. It is paired with stored_Anchors below, the same arrangement
        /// used by BiDiMode, Color, Ctl3D, DoubleBuffered, Enabled, Font, Groups, Items, ShowHint
        /// and Visible.
        /// </summary>
        public new TAnchors Anchors
        {
            get { return base.Anchors; }
            set { base.Anchors = value; }
        }

        /// <summary>
        /// Hides the base method and returns its result unchanged, so any condition behind the
        /// answer lives entirely in TCustomListView. Callers reach the same logic through either
        /// static type.
        /// </summary>
        public new bool stored_Anchors()
        {
            return base.stored_Anchors();
        }
        #endregion

        #region property BevelEdges

        /// <summary>
        /// The literal is kept exactly as written. It is only the number that tools compare the
        /// BevelEdges value with.
        /// </summary>
        [System.ComponentModel.DefaultValue((short)15)]
        [System.ComponentModel.Browsable(true)]
        public new TBevelEdges BevelEdges
        {
            get { return base.BevelEdges; }
            set { base.BevelEdges = value; }
        }

        #endregion

        #region property BevelInner

        [System.ComponentModel.DefaultValue((short)2)]
        [System.ComponentModel.Browsable(true)]
        public new TBevelCut BevelInner
        {
            get { return base.BevelInner; }
            set { base.BevelInner = value; }
        }

        #endregion

        #region property BevelOuter

        [System.ComponentModel.DefaultValue((short)1)]
        [System.ComponentModel.Browsable(true)]
        public new TBevelCut BevelOuter
        {
            get { return base.BevelOuter; }
            set { base.BevelOuter = value; }
        }

        #endregion

        #region property BevelKind

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new TBevelKind BevelKind
        {
            get { return base.BevelKind; }
            set { base.BevelKind = value; }
        }

        #endregion

        #region property BevelWidth

        /// <summary>
        /// Like AllocBy, the default is an int literal. The property type, TBevelWidth, is defined
        /// elsewhere.
        /// </summary>
        [System.ComponentModel.DefaultValue(1)]
        [System.ComponentModel.Browsable(true)]
        public new TBevelWidth BevelWidth
        {
            get { return base.BevelWidth; }
            set { base.BevelWidth = value; }
        }

        #endregion

        #region property BiDiMode

        /// <summary>
        /// BiDiMode forwards to base, as ParentBiDiMode does further down. Any interplay between
        /// the two is handled by the base class, and this wrapper adds none.
        /// </summary>
        public new TBiDiMode BiDiMode
        {
            get { return base.BiDiMode; }
            set { base.BiDiMode = value; }
        }

        /// <summary>
        /// Returns the base answer unchanged. BiDiMode relies on this method instead of a
        /// DefaultValue attribute.
        /// </summary>
        public new bool stored_BiDiMode()
        {
            return base.stored_BiDiMode();
        }
        #endregion

        #region property BorderStyle

        /// <summary>
        /// BorderStyle and BorderWidth both forward to base, so whatever link the base class keeps
        /// between them is unaffected by this wrapper.
        /// </summary>
        [System.ComponentModel.DefaultValue((short)1)]
        [System.ComponentModel.Browsable(true)]
        public new TBorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        #endregion

        #region property BorderWidth
        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Browsable(true)]
        public new TBorderWidth BorderWidth
        {
            get { return base.BorderWidth; }
            set { base.BorderWidth = value; }
        }

        #endregion

        #region property Checkboxes
        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new bool Checkboxes
        {
            get { return base.Checkboxes; }
            set { base.Checkboxes = value; }
        }

        #endregion

        #region property Color

        /// <summary>
        /// Color has no attributes and pairs with stored_Color. ParentColor, which does carry a
        /// DefaultValue, also forwards to base, so their interaction is the base class's own.
        /// </summary>
        public new TColor Color
        {
            get { return base.Color; }
            set { base.Color = value; }
        }

        public new bool stored_Color()
        {
            return base.stored_Color();
        }
        #endregion

        #region property Columns

        /// <summary>
        /// Columns is marked Browsable but has no DefaultValue, as are Action, Constraints,
        /// IconOptions, PopupMenu and the image-list properties. The setter hands the given object
        /// to base.Columns, and that setter decides whether the object is kept or copied.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public new TListColumns Columns
        {
            get { return base.Columns; }
            set { base.Columns = value; }
        }

        #endregion
        
        #region property ColumnClick

        /// <summary>
        /// ColumnClick uses the same short literal as HideSelection, ParentBiDiMode,
        /// ParentDoubleBuffered, ParentFont, ParentShowHint, ShowColumnHeaders, TabOrder and
        /// TabStop. Keep the literal matched to the base class's starting value if either one
        /// changes.
        /// </summary>
        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        public new bool ColumnClick
        {
            get { return base.ColumnClick; }
            set { base.ColumnClick = value; }
        }

        #endregion

        #region property Constraints

        [System.ComponentModel.Browsable(true)]
        public new TSizeConstraints Constraints
        {
            get { return base.Constraints; }
            set { base.Constraints = value; }
        }

        #endregion

        #region property Ctl3D

        /// <summary>
        /// Ctl3D follows the stored_ pairing rather than a DefaultValue attribute.
        /// </summary>
        public new bool Ctl3D
        {
            get { return base.Ctl3D; }
            set { base.Ctl3D = value; }
        }

        public new bool stored_Ctl3D()
        {
            return base.stored_Ctl3D();
        }
        #endregion

        #region Property DoubleBuffered

        /// <summary>
        /// DoubleBuffered and ParentDoubleBuffered both forward to base, so whatever coupling
        /// exists between them is the base class's.
        /// </summary>
        public new bool DoubleBuffered
        {
            get { return base.DoubleBuffered; }
            set { base.DoubleBuffered = value; }
        }

        /// <summary>
        /// Forwards to the base method, with no extra condition added here.
        /// </summary>
        public new bool stored_DoubleBuffered()
        {
            return base.stored_DoubleBuffered();
        }

        #endregion

        #region property DragCursor

        /// <summary>
        /// DragCursor, DragKind and DragMode are re-exposed unchanged. Only the attribute metadata
        /// differs from the inherited declarations.
        /// </summary>
        [System.ComponentModel.DefaultValue((short)(-12))]
        [System.ComponentModel.Browsable(true)]
        public new TCursor DragCursor
        {
            get { return base.DragCursor; }
            set { base.DragCursor = value; }
        }

        #endregion

        #region property DragKind

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new TDragKind DragKind
        {
            get { return base.DragKind; }
            set { base.DragKind = value; }
        }

        #endregion

        #region property DragMode

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new TDragMode DragMode
        {
            get { return base.DragMode; }
            set { base.DragMode = value; }
        }

        #endregion

        #region property Enabled

        /// <summary>
        /// Enabled forwards to base and is paired with stored_Enabled.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        public new bool stored_Enabled()
        {
            return base.stored_Enabled();
        }
        #endregion

        #region property Font

        /// <summary>
        /// The setter passes the TFont object to base.Font, which decides whether the object is
        /// kept or its settings are copied.
        /// </summary>
        public new TFont Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }

        /// <summary>
        /// Returns the base result unchanged. ParentFont further down forwards to base as well.
        /// </summary>
        public new bool stored_Font()
        {
            return base.stored_Font();
        }
        #endregion

        #region property FlatScrollBars

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new bool FlatScrollBars
        {
            get { return base.FlatScrollBars; }
            set { base.FlatScrollBars = value; }
        }

        #endregion

        #region property FullDrag

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new bool FullDrag
        {
            get { return base.FullDrag; }
            set { base.FullDrag = value; }
        }

        #endregion

        #region property GridLines

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new bool GridLines
        {
            get { return base.GridLines; }
            set { base.GridLines = value; }
        }

        #endregion

        #region property Groups

        /// <summary>
        /// Groups has no attributes. Its setter passes the collection straight to base.Groups,
        /// which owns how the assignment is applied.
        /// </summary>
        public new TListGroups Groups
        {
            get { return base.Groups; }
            set { base.Groups = value; }
        }

        /// <summary>
        /// Forwards to the base method unchanged, as the other stored_ methods do.
        /// </summary>
        public new bool stored_Groups()
        {
            return base.stored_Groups();
        }
        #endregion

        #region property HideSelection

        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        public new bool HideSelection
        {
            get { return base.HideSelection; }
            set { base.HideSelection = value; }
        }

        #endregion

        #region property HotTrack

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new bool HotTrack
        {
            get { return base.HotTrack; }
            set { base.HotTrack = value; }
        }

        #endregion

        #region property HotTrackStyles

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new TListHotTrackStyles HotTrackStyles
        {
            get { return base.HotTrackStyles; }
            set { base.HotTrackStyles = value; }
        }

        #endregion

        #region property HoverTime

        /// <summary>
        /// HoverTime is int, so its default is an int literal, like AllocBy.
        /// </summary>
        [System.ComponentModel.DefaultValue(-1)]
        [System.ComponentModel.Browsable(true)]
        public new int HoverTime
        {
            get { return base.HoverTime; }
            set { base.HoverTime = value; }
        }

        #endregion

        #region property IconOptions

        [System.ComponentModel.Browsable(true)]
        public new TIconOptions IconOptions
        {
            get { return base.IconOptions; }
            set { base.IconOptions = value; }
        }

        #endregion

        #region property Items

        /// <summary>
        /// Items is the item collection held by the base class. Assigning it here goes through
        /// base.Items, so nothing about the assignment is handled in this class.
        /// </summary>
        public new TListItems Items
        {
            get { return base.Items; }
            set { base.Items = value; }
        }

        /// <summary>
        /// Returns whatever TCustomListView decides for Items, with no condition added.
        /// </summary>
        public new bool stored_Items()
        {
            return base.stored_Items();
        }

        #endregion


        #region property LargeImages

        /// <summary>
        /// LargeImages, SmallImages, StateImages and GroupHeaderImages all have type
        /// TCustomImageList, so one image list object can be assigned to more than one of them.
        /// Each assignment goes to a separate base property.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public new TCustomImageList LargeImages
        {
            get { return base.LargeImages; }
            set { base.LargeImages = value; }
        }

        #endregion

        #region property MultiSelect

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new bool MultiSelect
        {
            get { return base.MultiSelect; }
            set { base.MultiSelect = value; }
        }

        #endregion

        #region property OwnerData

        /// <summary>
        /// OwnerData and the OnData, OnDataFind, OnDataHint and OnDataStateChange events below all
        /// forward to base. Any dependency between the flag and those handlers is the base class's
        /// behaviour.
        /// </summary>
        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new bool OwnerData
        {
            get { return base.OwnerData; }
            set { base.OwnerData = value; }
        }

        #endregion

        #region property OwnerDraw

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new bool OwnerDraw
        {
            get { return base.OwnerDraw; }
            set { base.OwnerDraw = value; }
        }

        #endregion

        #region property GroupHeaderImages

        [System.ComponentModel.Browsable(true)]
        public new TCustomImageList GroupHeaderImages
        {
            get { return base.GroupHeaderImages; }
            set { base.GroupHeaderImages = value; }
        }

        #endregion

        #region property GroupView

        /// <summary>
        /// GroupView and Groups both forward to base, so the wrapper neither checks nor changes how
        /// the two are combined.
        /// </summary>
        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new bool GroupView
        {
            get { return base.GroupView; }
            set { base.GroupView = value; }
        }

        #endregion
        
        #region property ReadOnly

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new bool ReadOnly
        {
            get { return base.ReadOnly; }
            set { base.ReadOnly = value; }
        }

        #endregion

        #region property RowSelect

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new bool RowSelect
        {
            get { return base.RowSelect; }
            set { base.RowSelect = value; }
        }

        #endregion

        
        #region property ParentBiDiMode

        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        public new bool ParentBiDiMode
        {
            get { return base.ParentBiDiMode; }
            set { base.ParentBiDiMode = value; }
        }

        #endregion

        #region property ParentColor

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new bool ParentColor
        {
            get { return base.ParentColor; }
            set { base.ParentColor = value; }
        }

        #endregion

        #region property ParentDoubleBuffered

        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        public new bool ParentDoubleBuffered
        {
            get { return base.ParentDoubleBuffered; }
            set { base.ParentDoubleBuffered = value; }
        }

        #endregion

        #region property ParentFont

        /// <summary>
        /// ParentFont and Font both read and write base members, so any effect that setting one has
        /// on the other comes from the base class.
        /// </summary>
        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        public new bool ParentFont
        {
            get { return base.ParentFont; }
            set { base.ParentFont = value; }
        }

        #endregion

        #region property ParentShowHint

        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        public new bool ParentShowHint
        {
            get { return base.ParentShowHint; }
            set { base.ParentShowHint = value; }
        }

        #endregion

        #region property PopupMenu

        /// <summary>
        /// The setter stores the menu reference only through base.PopupMenu, and no copy is kept
        /// here.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public new TPopupMenu PopupMenu
        {
            get { return base.PopupMenu; }
            set { base.PopupMenu = value; }
        }

        #endregion

        #region property ShowColumnHeaders

        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        public new bool ShowColumnHeaders
        {
            get { return base.ShowColumnHeaders; }
            set { base.ShowColumnHeaders = value; }
        }

        #endregion

        #region property ShowWorkAreas

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new bool ShowWorkAreas
        {
            get { return base.ShowWorkAreas; }
            set { base.ShowWorkAreas = value; }
        }

        #endregion
        

        #region property ShowHint

        /// <summary>
        /// ShowHint is paired with stored_ShowHint, while ParentShowHint above carries a
        /// DefaultValue attribute. Both reach the base class.
        /// </summary>
        public new bool ShowHint
        {
            get { return base.ShowHint; }
            set { base.ShowHint = value; }
        }

        public new bool stored_ShowHint()
        {
            return base.stored_ShowHint();
        }
        #endregion

        #region property SmallImages

        [System.ComponentModel.Browsable(true)]
        public new TCustomImageList SmallImages
        {
            get { return base.SmallImages; }
            set { base.SmallImages = value; }
        }

        #endregion
        
        #region property SortType

        /// <summary>
        /// SortType forwards to base, and OnCompare below forwards its handler there too, so this
        /// class adds no sorting logic of its own.
        /// </summary>
        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new TSortType SortType
        {
            get { return base.SortType; }
            set { base.SortType = value; }
        }

        #endregion

        #region property StateImages

        [System.ComponentModel.Browsable(true)]
        public new TCustomImageList StateImages
        {
            get { return base.StateImages; }
            set { base.StateImages = value; }
        }

        #endregion
        
        #region property TabOrder

        /// <summary>
        /// TabOrder has type TTabOrder but its default is still given as a short literal.
        /// </summary>
        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        public new TTabOrder TabOrder
        {
            get { return base.TabOrder; }
            set { base.TabOrder = value; }
        }

        #endregion

        #region property TabStop

        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        public new bool TabStop
        {
            get { return base.TabStop; }
            set { base.TabStop = value; }
        }

        #endregion
        

        #region property ViewStyle

        /// <summary>
        /// ViewStyle forwards to base, so switching views runs only the base setter's logic.
        /// </summary>
        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new TViewStyle ViewStyle
        {
            get { return base.ViewStyle; }
            set { base.ViewStyle = value; }
        }

        #endregion
        

        #region property Visible

        /// <summary>
        /// Visible has no attributes and pairs with stored_Visible.
        /// </summary>
        public new bool Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        public new bool stored_Visible()
        {
            return base.stored_Visible();
        }
        #endregion


        #region event AdvancedCustomDraw

        /// <summary>
        /// Each event below uses custom add and remove accessors that pass the handler to the
        /// inherited event of the same name. The handler list therefore lives only in the base
        /// class, and a handler added through a TListView reference can be removed through a
        /// TCustomListView reference, or the other way round.
        /// </summary>
        public new event TLVAdvancedCustomDrawEvent OnAdvancedCustomDraw
        {
            // Adding the same handler twice adds it twice to the base event, because the accessor
            // forwards every call unchanged.
            add { base.OnAdvancedCustomDraw += value; }
            remove { base.OnAdvancedCustomDraw -= value; }
        }

        #endregion

        #region event  AdvancedCustomDrawItem

        public new event TLVAdvancedCustomDrawItemEvent OnAdvancedCustomDrawItem
        {
            add { base.OnAdvancedCustomDrawItem += value; }
            remove { base.OnAdvancedCustomDrawItem -= value; }
        }

        #endregion

        #region event  AdvancedCustomDrawSubItem

        public new event TLVAdvancedCustomDrawSubItemEvent OnAdvancedCustomDrawSubItem
        {
            add { base.OnAdvancedCustomDrawSubItem += value; }
            remove { base.OnAdvancedCustomDrawSubItem -= value; }
        }

        #endregion

        #region event Change

        /// <summary>
        /// OnChange and OnChanging use separate delegate types, TLVChangeEvent and
        /// TLVChangingEvent, so a handler must match the signature of each one it is attached to.
        /// </summary>
        public new event TLVChangeEvent OnChange
        {
            add { base.OnChange += value; }
            remove { base.OnChange -= value; }
        }

        #endregion

        #region event Changing

        public new event TLVChangingEvent OnChanging
        {
            add { base.OnChanging += value; }
            remove { base.OnChanging -= value; }
        }

        #endregion

        #region event Click

        public new event TNotifyEvent OnClick
        {
            add { base.OnClick += value; }
            remove { base.OnClick -= value; }
        }

        /// <summary>
        /// OnClick is the only event here paired with a stored_ method. Like the property ones, it
        /// returns the base answer unchanged.
        /// </summary>
        public new bool stored_OnClick()
        {
            return base.stored_OnClick();
        }
        #endregion


        #region event Column Click

        public new event TLVColumnClickEvent OnColumnClick
        {
            add { base.OnColumnClick += value; }
            remove { base.OnColumnClick -= value; }
        }

        #endregion

        #region event Column Dragged

        public new event TNotifyEvent OnColumnDragged
        {
            add { base.OnColumnDragged += value; }
            remove { base.OnColumnDragged -= value; }
        }

        #endregion

        #region event Column Right Click

        public new event TLVColumnRClickEvent OnColumnRightClick
        {
            add { base.OnColumnRightClick += value; }
            remove { base.OnColumnRightClick -= value; }
        }

        #endregion

        #region Event OnCompare

        /// <summary>
        /// The handler is stored in base.OnCompare. When and how it is called during sorting is
        /// decided by the base class.
        /// </summary>
        public new event TLVCompareEvent OnCompare
        {
            add { base.OnCompare += value; }
            remove { base.OnCompare -= value; }
        }

        #endregion

        #region Event OnContextPopup

        public new event TContextPopupEvent OnContextPopup
        {
            add { base.OnContextPopup += value; }
            remove { base.OnContextPopup -= value; }
        }

        #endregion

        #region Event OnCustomDraw

        public new event TLVCustomDrawEvent OnCustomDraw
        {
            add { base.OnCustomDraw += value; }
            remove { base.OnCustomDraw -= value; }
        }

        #endregion

        #region Event OnCustomDrawItem

        public new event TLVCustomDrawItemEvent OnCustomDrawItem
        {
            add { base.OnCustomDrawItem += value; }
            remove { base.OnCustomDrawItem -= value; }
        }

        #endregion

        #region Event OnCustomDrawSubItem

        public new event TLVCustomDrawSubItemEvent OnCustomDrawSubItem
        {
            add { base.OnCustomDrawSubItem += value; }
            remove { base.OnCustomDrawSubItem -= value; }
        }

        #endregion

        #region Event OnCreateItemClass

        /// <summary>
        /// OnCreateItemClass forwards like the others, so any handler attached here reaches the
        /// base class's own event.
        /// </summary>
        public new event TLVCreateItemClassEvent OnCreateItemClass
        {
            add { base.OnCreateItemClass += value; }
            remove { base.OnCreateItemClass -= value; }
        }

        #endregion

        #region Event OnData

        public new event TLVOwnerDataEvent OnData
        {
            add { base.OnData += value; }
            remove { base.OnData -= value; }
        }

        #endregion

        #region Event OnDataFind

        public new event TLVOwnerDataFindEvent OnDataFind
        {
            add { base.OnDataFind += value; }
            remove { base.OnDataFind -= value; }
        }

        #endregion

        #region Event OnDataHint

        public new event TLVOwnerDataHintEvent OnDataHint
        {
            add { base.OnDataHint += value; }
            remove { base.OnDataHint -= value; }
        }

        #endregion

        #region Event OnDataStateChange

        public new event TLVOwnerDataStateChangeEvent OnDataStateChange
        {
            add { base.OnDataStateChange += value; }
            remove { base.OnDataStateChange -= value; }
        }

        #endregion

        #region Event  OnDblClick

        public new event TNotifyEvent OnDblClick
        {
            add { base.OnDblClick += value; }
            remove { base.OnDblClick -= value; }
        }

        #endregion

        #region Event  OnDeletion

        /// <summary>
        /// OnDeletion and OnInsert share the TLVDeletedEvent delegate type, so one handler method
        /// can be attached to both.
        /// </summary>
        public new event TLVDeletedEvent OnDeletion
        {
            add { base.OnDeletion += value; }
            remove { base.OnDeletion -= value; }
        }

        #endregion

        #region Event  OnDrawItem

        public new event TLVDrawItemEvent OnDrawItem
        {
            add { base.OnDrawItem += value; }
            remove { base.OnDrawItem -= value; }
        }

        #endregion

        #region Event OnEdited

        public new event TLVEditedEvent OnEdited
        {
            add { base.OnEdited += value; }
            remove { base.OnEdited -= value; }
        }

        #endregion

        #region Event OnEditing

        public new event TLVEditingEvent OnEditing
        {
            add { base.OnEditing += value; }
            remove { base.OnEditing -= value; }
        }

        #endregion

        #region Event OnEndDock

        /// <summary>
        /// OnEndDock uses TEndDragEvent, the same delegate type as OnEndDrag below, so one handler
        /// method can serve both events.
        /// </summary>
        public new event TEndDragEvent OnEndDock
        {
            add { base.OnEndDock += value; }
            remove { base.OnEndDock -= value; }
        }

        #endregion

        #region Event OnEndDrag

        public new event TEndDragEvent OnEndDrag
        {
            add { base.OnEndDrag += value; }
            remove { base.OnEndDrag -= value; }
        }

        #endregion

        #region Event OnEnter

        /// <summary>
        /// OnEnter and OnExit both take a TNotifyEvent, as do OnClick, OnDblClick, OnColumnDragged,
        /// OnMouseEnter, OnMouseLeave and OnResize.
        /// </summary>
        public new event TNotifyEvent OnEnter
        {
            add { base.OnEnter += value; }
            remove { base.OnEnter -= value; }
        }

        #endregion

        #region Event OnExit

        public new event TNotifyEvent OnExit
        {
            add { base.OnExit += value; }
            remove { base.OnExit -= value; }
        }

        #endregion

        #region Event OnGetImageIndex

        public new event TLVNotifyEvent OnGetImageIndex
        {
            add { base.OnGetImageIndex += value; }
            remove { base.OnGetImageIndex -= value; }
        }

        #endregion

        #region Event OnGetSubItemImage

        public new event TLVSubItemImageEvent OnGetSubItemImage
        {
            add { base.OnGetSubItemImage += value; }
            remove { base.OnGetSubItemImage -= value; }
        }

        #endregion

        #region Event OnDragDrop

        public new event TDragDropEvent OnDragDrop
        {
            add { base.OnDragDrop += value; }
            remove { base.OnDragDrop -= value; }
        }

        #endregion
        
        #region Event OnDragOver

        public new event TDragOverEvent OnDragOver
        {
            add { base.OnDragOver += value; }
            remove { base.OnDragOver -= value; }
        }

        #endregion
        
        #region Event OnInfoTip

        public new event TLVInfoTipEvent OnInfoTip
        {
            add { base.OnInfoTip += value; }
            remove { base.OnInfoTip -= value; }
        }

        #endregion

        #region Event OnInsert

        public new event TLVDeletedEvent OnInsert
        {
            add { base.OnInsert += value; }
            remove { base.OnInsert -= value; }
        }

        #endregion

        #region Event OnKeyDown

        /// <summary>
        /// OnKeyDown and OnKeyUp share TKeyEvent, and OnMouseDown and OnMouseUp share TMouseEvent,
        /// so a paired handler can be attached to both events of a pair.
        /// </summary>
        public new event TKeyEvent OnKeyDown
        {
            add { base.OnKeyDown += value; }
            remove { base.OnKeyDown -= value; }
        }

        #endregion

        #region Event OnKeyPress

        public new event TKeyPressEvent OnKeyPress
        {
            add { base.OnKeyPress += value; }
            remove { base.OnKeyPress -= value; }
        }

        #endregion

        #region Event OnKeyUp

        public new event TKeyEvent OnKeyUp
        {
            add { base.OnKeyUp += value; }
            remove { base.OnKeyUp -= value; }
        }

        #endregion

        #region Event  OnMouseActivate

        public new event TMouseActivateEvent OnMouseActivate
        {
            add { base.OnMouseActivate += value; }
            remove { base.OnMouseActivate -= value; }
        }

        #endregion

        #region Event OnMouseDown

        public new event TMouseEvent OnMouseDown
        {
            add { base.OnMouseDown += value; }
            remove { base.OnMouseDown -= value; }
        }

        #endregion

        #region Event OnMouseEnter

        public new event TNotifyEvent OnMouseEnter
        {
            add { base.OnMouseEnter += value; }
            remove { base.OnMouseEnter -= value; }
        }

        #endregion

        #region Event OnMouseLeave

        public new event TNotifyEvent OnMouseLeave
        {
            add { base.OnMouseLeave += value; }
            remove { base.OnMouseLeave -= value; }
        }

        #endregion

        #region Event OnMouseMove

        public new event TMouseMoveEvent OnMouseMove
        {
            add { base.OnMouseMove += value; }
            remove { base.OnMouseMove -= value; }
        }

        #endregion

        #region Event OnMouseUp

        public new event TMouseEvent OnMouseUp
        {
            add { base.OnMouseUp += value; }
            remove { base.OnMouseUp -= value; }
        }

        #endregion

        #region Event OnResize

        public new event TNotifyEvent OnResize
        {
            add { base.OnResize += value; }
            remove { base.OnResize -= value; }
        }

        #endregion
        
        #region Event OnSelectItem

        /// <summary>
        /// OnSelectItem and OnItemChecked have separate delegate types, TLVSelectItemEvent and
        /// TLVCheckedItemEvent, so their handlers are not interchangeable.
        /// </summary>
        public new event TLVSelectItemEvent OnSelectItem
        {
            add { base.OnSelectItem += value; }
            remove { base.OnSelectItem -= value; }
        }

        #endregion

        #region Event OnItemChecked

        public new event TLVCheckedItemEvent OnItemChecked
        {
            add { base.OnItemChecked += value; }
            remove { base.OnItemChecked -= value; }
        }

        #endregion

        #region Event OnStartDock

        public new event TStartDockEvent OnStartDock
        {
            add { base.OnStartDock += value; }
            remove { base.OnStartDock -= value; }
        }

        #endregion

        #region Event OnStartDrag

        public new event TStartDragEvent OnStartDrag
        {
            add { base.OnStartDrag += value; }
            remove { base.OnStartDrag -= value; }
        }

        #endregion

        /// <summary>
        /// ComVisible(false) leaves the nested class out of COM type export, and
        /// CLSCompliant(false) declares it not CLS-compliant. The class ties TListView to the base
        /// class's CustomListViewClass through a shared Instance, a type handle that names
        /// TListView, a parent link and CreateControl.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public class ListViewClass : TCustomListView.CustomListViewClass
        {
            /// <summary>
            /// Set by the static constructor. Reading it from outside first triggers that
            /// constructor, which in turn forces TListView's class constructor and so the ComCtrls
            /// unit's initializer.
            /// </summary>
            public static ListViewClass Instance;

            /// <summary>
            /// The order matters. Instance is assigned before TListView's class constructor is forced to
            /// run, so Instance is already set when that constructor and the ComCtrls unit it starts are
            /// running.
            /// </summary>
            static ListViewClass()
            {
                Instance = new ListViewClass();
                // If TListView's class constructor has already run, for example because a
                // TListView was created first, this call returns without running it again.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TListView).TypeHandle);
            }

            /// <summary>
            /// Public, so ListViewClass objects other than Instance can be made. Each one gets the
            /// same type handle and whatever CustomListViewClass.Instance holds at the moment it is
            /// constructed.
            /// </summary>
            public ListViewClass()
            {
                // The type handle identifies TListView as the type that CreateInstance creates.
                FInstanceTypeHandle = typeof(TListView).TypeHandle;
                // The parent link is taken from the base reference's static field. That field is
                // read when this constructor runs, which happens when Instance is created.
                FClassParent = CustomListViewClass.Instance;
            }

            /// <summary>
            /// Builds a new TListView on every call and returns it typed as object. AOwner is
            /// passed unchanged through the TListView constructor to TCustomListView, so how a null
            /// owner is treated is decided there. The type named here and the one stored in
            /// FInstanceTypeHandle must stay the same.
            /// </summary>
            public override object CreateControl(System.ComponentModel.Component AOwner)
            {
                TListView TheResult = new TListView(AOwner);
                return TheResult;
            }

        }
    }
}
