namespace Elrevia.Vcl
{
	// The rest of the TThemed* series of Types.L-Z.cs, with only the parts callers name.
	public enum TThemedStartPanel : byte { }
	public enum TThemedStatus : byte { }
	public enum TThemedTab : byte { ttBody }
	public enum TThemedTaskBand : byte { }
	public enum TThemedTaskBar : byte { }
	public enum TThemedToolBar : byte { ttbButtonHot, ttbSeparatorNormal }
	public enum TThemedToolTip : byte { }
	public enum TThemedTrackBar : byte { }
	public enum TThemedTrayNotify : byte { }
	public enum TThemedTreeview : byte { }
	public enum TThemedWindow : byte { }
}
