using System.ComponentModel;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Walks the components a component owns, in the order they were inserted.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TComponentEnumerator
	{
		internal int FIndex = -1;
		internal Component FComponent;

		public TComponentEnumerator(Component AComponent)
		{
			FComponent = AComponent;
		}

		public Component Current
		{
			get { return (Component)TComponentHelper.GetSiteObject(FComponent).FComponents[FIndex]; }
		}

		public bool MoveNext()
		{
			return ++FIndex < TComponentHelper.GetSiteObject(FComponent).FComponents.Count;
		}
	}
}
