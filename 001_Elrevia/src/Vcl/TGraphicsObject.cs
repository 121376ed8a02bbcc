using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Base of fonts, brushes and pens: each holds a shared resource from its manager and tells
	/// one listener about every change.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Graphics")]
	public class TGraphicsObject : MarshalByRefObject
	{
		internal TNotifyEvent FOnChange;
		internal TResource FResource;
		internal object FOwnerLock;

		protected internal virtual void Changed()
		{
			if (FOnChange != null)
			{
				FOnChange(this);
			}
		}

		/// <summary>
		/// An object owned by a canvas locks the canvas, so drawing and changing the object never
		/// run at once.
		/// </summary>
		public void Lock()
		{
			Monitor.Enter(FOwnerLock ?? this);
		}

		public void Unlock()
		{
			Monitor.Exit(FOwnerLock ?? this);
		}

		[Browsable(false)]
		public object OwnerLock
		{
			get { return FOwnerLock; }
			set { FOwnerLock = value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnChange(TNotifyEvent Value)
		{
			FOnChange = Value;
		}

		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		static TGraphicsObject()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Units.Graphics).TypeHandle);
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public class GraphicsObjectFactory : ComponentClassRef
		{
			public static GraphicsObjectFactory Instance;

			public GraphicsObjectFactory()
			{
				FInstanceTypeHandle = typeof(TGraphicsObject).TypeHandle;
			}

			static GraphicsObjectFactory()
			{
				Instance = new GraphicsObjectFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TGraphicsObject).TypeHandle);
			}
		}
	}
}
