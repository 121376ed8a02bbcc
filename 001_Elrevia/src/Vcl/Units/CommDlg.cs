/*
 * Declares an empty internal sealed class with no fields or methods.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl.Units
{
	internal sealed class CommDlg
	{
	}
}
