using System.Runtime.InteropServices;
namespace Elrevia.Delphi.Retro
{
	/// <summary>
	/// The form whose layouts LoadLangModule is reloading; the walk up its class chain reads each
	/// layout into it in place.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct FormLoadState
	{
		public System.ComponentModel.Component lForm;
	}
}
