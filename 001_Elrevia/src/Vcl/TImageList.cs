/*
 * A concrete image list that adds nothing to TCustomImageList.
 */
using System.ComponentModel;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	[TUnitName("Elrevia.Vcl.Controls")]
	public class TImageList : TCustomImageList
	{
		public TImageList(Component AOwner) : base(AOwner)
		{
		}
	}
}
