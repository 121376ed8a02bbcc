using System.ComponentModel;
using Elrevia.Vcl.Units;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A component that only holds other components. The screen hears of each one through the
	/// Classes hooks, created and gone.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TDataModule : Component
	{
		public TDataModule(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			if (Classes.AddDataModule != null)
				Classes.AddDataModule(this);
		}

		protected override void Dispose(bool Disposing)
		{
			if (Disposing && Classes.RemoveDataModule != null)
				Classes.RemoveDataModule(this);
			base.Dispose(Disposing);
		}
	}
}
