namespace Elrevia.Vcl
{
	/// <summary>
	/// Element type of TOwnerDrawState: each ordinal is the bit position of its flag.
	/// </summary>
	public enum wh : byte
	{
		odSelected,
		odGrayed,
		odDisabled,
		odChecked,
		odFocused,
		odDefault,
		odHotLight,
		odInactive,
		odNoAccel,
		odNoFocusRect,
		odReserved1,
		odReserved2,
		odComboBoxEdit
	}
}
