using System;
using System.ComponentModel;
using Elrevia.Delphi;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Shows its first image, hot spot at the top left, under the mouse while dragging.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Controls")]
	public class TDragImageList : TCustomImageList
	{
		internal bool FDragging;
		internal TCursor FDragCursor;

		public TDragImageList(Component AOwner) : base(AOwner)
		{
		}

		public bool Dragging
		{
			get { return FDragging; }
		}

		public TCursor DragCursor
		{
			get { return FDragCursor; }
			set
			{
				FDragCursor = value;
				if (FDragging)
					Windows.SetCursor(Forms.Screen.get_Cursors((int)value));
			}
		}

		/// <summary>
		/// Starts showing the image at X, Y in Window's coordinates.
		/// </summary>
		public bool BeginDrag([THandle] IntPtr Window, int X, int Y)
		{
			FDragging = Count > 0 && CommCtrl.ImageList_BeginDrag(Handle, 0, 0, 0) != 0 && CommCtrl.ImageList_DragEnter(Window, X, Y) != 0;
			if (FDragging)
				Windows.SetCursor(Forms.Screen.get_Cursors((int)FDragCursor));
			return FDragging;
		}

		public bool DragMove(int X, int Y)
		{
			return FDragging && CommCtrl.ImageList_DragMove(X, Y) != 0;
		}

		public bool EndDrag()
		{
			bool Result = FDragging && CommCtrl.ImageList_EndDrag() != 0;
			FDragging = false;
			return Result;
		}
	}
}
