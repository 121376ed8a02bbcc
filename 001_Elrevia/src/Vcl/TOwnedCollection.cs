using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A collection that knows the object holding it, so name paths and designers go through that
	/// owner.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TOwnedCollection : TCollection
	{
		internal MarshalByRefObject FOwner;

		public TOwnedCollection(MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItem.je))] TCollectionItem.je ItemClass) : base(ItemClass)
		{
			FOwner = AOwner;
		}

		protected internal override MarshalByRefObject GetOwner()
		{
			return FOwner;
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class ub : TCollection.CollectionClass
		{
			public static ub bau;

			public ub()
			{
				FInstanceTypeHandle = typeof(TOwnedCollection).TypeHandle;
				FClassParent = TCollection.CollectionClass.Instance;
			}

			static ub()
			{
				bau = new ub();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOwnedCollection).TypeHandle);
			}

			public virtual object anz(MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItem.je))] TCollectionItem.je ItemClass)
			{
				return new TOwnedCollection(AOwner, ItemClass);
			}
		}
	}
}
