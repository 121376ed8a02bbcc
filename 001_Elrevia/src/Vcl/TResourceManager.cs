using System.Collections.Generic;
using System.Threading;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Keeps one resource per distinct font, brush or pen, so objects with equal settings share
	/// one GDI object.
	/// </summary>
	public class TResourceManager
	{
		internal List<TResource> FResources = new List<TResource>();

		public void Lock()
		{
			Monitor.Enter(this);
		}

		public void Unlock()
		{
			Monitor.Exit(this);
		}

		/// <summary>
		/// Returns the kept resource equal to Data, or keeps Data itself when there is none, and
		/// counts the caller as one more holder.
		/// </summary>
		public TResource EnterResource(TResource Data)
		{
			Lock();
			try
			{
				TResource Result = FResources.Find(R => R.SameAs(Data));
				if (Result == null)
				{
					Result = Data;
					FResources.Add(Result);
				}
				Result.RefCount++;
				return Result;
			}
			finally
			{
				Unlock();
			}
		}

		/// <summary>
		/// The last holder gone, the resource is dropped and its GDI object deleted.
		/// </summary>
		public void FreeResource(TResource Resource)
		{
			Lock();
			try
			{
				if (--Resource.RefCount == 0)
				{
					FResources.Remove(Resource);
					Resource.Free();
				}
			}
			finally
			{
				Unlock();
			}
		}

		/// <summary>
		/// Moves GraphicsObject to the resource for Data and lets go of its old one, then tells
		/// its listeners.
		/// </summary>
		public void ChangeResource(TGraphicsObject GraphicsObject, TResource Data)
		{
			TResource Old = GraphicsObject.FResource;
			GraphicsObject.FResource = EnterResource(Data);
			FreeResource(Old);
			GraphicsObject.Changed();
		}
	}
}
