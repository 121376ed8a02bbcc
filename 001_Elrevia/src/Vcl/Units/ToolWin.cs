/*
 * Holds three static lookup tables filled once by the static constructor. InnerStyles and
 * OuterStyles have three entries each, and Ctl3DStyles has two, with its nonzero entry first.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl.Units
{
	public sealed class ToolWin
	{
		internal static readonly int[] InnerStyles;

		internal static readonly int[] OuterStyles;

		internal static readonly int[] Ctl3DStyles;

		static ToolWin()
		{
			InnerStyles = new int[]{0, 4, 8};
			OuterStyles = new int[]{0, 1, 2};
			Ctl3DStyles = new int[]{0x8000, 0};
		}

		private sealed class TypeReferences
		{
			private TEdgeBorder TEdgeBorder;
			private TEdgeBorders TEdgeBorders;
			private TEdgeStyle TEdgeStyle;
			private TToolWindow TToolWindow;
			private TSizingOrientation TSizingOrientation;
		}
	}
}
