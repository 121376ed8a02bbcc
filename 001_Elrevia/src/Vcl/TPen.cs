using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Width, colour and style live in the shared pen resource; Mode is the pen's own, since it
	/// is a raster operation of the canvas and not part of the GDI pen.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Graphics")]
	public class TPen : TGraphicsObject
	{
		internal TPenMode FMode = TPenMode.pmCopy;

		public TPen()
		{
			FResource = Units.Graphics.PenManager.EnterResource(Units.Graphics.DefPenData);
		}

		internal TPenData Data
		{
			get { return (TPenData)FResource; }
		}

		/// <summary>
		/// Edits a copy and hands it to the manager, which keeps it or an equal resource; a copy
		/// not kept is freed.
		/// </summary>
		internal void Change(Action<TPenData> Edit)
		{
			TPenData PenData = Data.Clone();
			Edit(PenData);
			Lock();
			try
			{
				Units.Graphics.PenManager.ChangeResource(this, PenData);
			}
			finally
			{
				Unlock();
			}
			if (PenData.RefCount == 0)
			{
				PenData.Free();
			}
		}

		[return: THandle]
		protected internal IntPtr GetHandle()
		{
			TPenData PenData = Data;
			if (PenData.Handle == IntPtr.Zero)
			{
				Units.Graphics.PenManager.Lock();
				try
				{
					// TPenStyle's ordinals are the PS_ values.
					if (PenData.Handle == IntPtr.Zero)
					{
						PenData.Handle = Units.Windows.CreatePen((int)PenData.Style, PenData.Width, (uint)Units.Graphics.ColorToRGB(PenData.Color));
					}
				}
				finally
				{
					Units.Graphics.PenManager.Unlock();
				}
			}
			return PenData.Handle;
		}

		public override void Assign(MarshalByRefObject Source)
		{
			var Pen = Source as TPen;
			if (Pen == null)
			{
				base.Assign(Source);
				return;
			}
			Lock();
			try
			{
				Pen.Lock();
				try
				{
					Units.Graphics.PenManager.ChangeResource(this, Pen.Data);
					Mode = Pen.Mode;
				}
				finally
				{
					Pen.Unlock();
				}
			}
			finally
			{
				Unlock();
			}
		}

		public TColor Color
		{
			get { return Data.Color; }
			set
			{
				if (value != Color)
					Change(D => D.Color = value);
			}
		}

		public TPenStyle Style
		{
			get { return Data.Style; }
			set
			{
				if (value != Style)
					Change(D => D.Style = value);
			}
		}

		public TPenMode Mode
		{
			get { return FMode; }
			set
			{
				if (value != FMode)
				{
					FMode = value;
					Changed();
				}
			}
		}
	}
}
