using System;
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

		public TOwnedCollection(MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItem.CollectionItemClass))] TCollectionItem.CollectionItemClass ItemClass) : base(ItemClass)
		{
			FOwner = AOwner;
		}

		protected internal override MarshalByRefObject GetOwner()
		{
			return FOwner;
		}	}
}
