using System;

namespace Elrevia.Vcl
{
	/// <summary>
	/// The data behind a font, brush or pen, shared by every object that asks for equal data;
	/// RefCount counts those holders. Handle is the GDI object, made on first use.
	/// </summary>
	public abstract class TResource
	{
		public IntPtr Handle;
		public int RefCount;

		/// <summary>
		/// True when this resource can stand for Data. Data carrying a handle matches only a
		/// resource with that handle; data without one matches whatever handle was made.
		/// </summary>
		internal abstract bool SameAs(TResource Data);

		internal bool SameHandle(TResource Data)
		{
			return Data.Handle == IntPtr.Zero || Data.Handle == Handle;
		}

		/// <summary>
		/// A copy to edit: it holds no handle and is held by nobody yet.
		/// </summary>
		protected TResource Copy()
		{
			var Result = (TResource)MemberwiseClone();
			Result.Handle = IntPtr.Zero;
			Result.RefCount = 0;
			return Result;
		}

		public void Free()
		{
			if (Handle != IntPtr.Zero)
			{
				Units.Windows.DeleteObject(Handle);
				Handle = IntPtr.Zero;
			}
		}
	}
}
