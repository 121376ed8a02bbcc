namespace Elrevia.Vcl
{
	// The rest of the TThemed* series of Elrevia.Vcl.cs, with the same DontCare (0) and Root (1)
	// prefix, and the parts callers name.
	public enum TThemedStartPanel : byte { tspStartPanelDontCare, tspStartPanelRoot }
	public enum TThemedStatus : byte { tsStatusDontCare, tsStatusRoot }
	public enum TThemedTab : byte { ttTabDontCare, ttTabRoot, ttBody }
	public enum TThemedTaskBand : byte { ttbndTaskBandDontCare, ttbndTaskBandRoot }
	public enum TThemedTaskBar : byte { ttTaskBarDontCare, ttTaskBarRoot }
	public enum TThemedToolBar : byte { ttbToolBarDontCare, ttbToolBarRoot, ttbButtonHot, ttbSeparatorNormal }
	public enum TThemedToolTip : byte { tttToolTipDontCare, tttToolTipRoot }
	public enum TThemedTrackBar : byte { ttbTrackBarDontCare, ttbTrackBarRoot }
	public enum TThemedTrayNotify : byte { ttnTrayNotifyDontCare, ttnTrayNotifyRoot }
	public enum TThemedTreeview : byte { ttTreeviewDontCare, ttTreeviewRoot }
	public enum TThemedWindow : byte { twWindowDontCare, twWindowRoot }
}
