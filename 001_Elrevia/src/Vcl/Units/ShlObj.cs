/*
 * Declares an internal class whose nested TypeReferences names only IAutoComplete and
 * IAutoComplete2.
 */
using System.Security;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl.Units
{
	internal sealed class ShlObj
	{
		private sealed class TypeReferences
		{
			private IAutoComplete IAutoComplete;
			private IAutoComplete2 IAutoComplete2;
		}
	}
}
