namespace Elrevia.Vcl
{
	/// <summary>
	/// Element type of TScalingFlags: each ordinal is the bit position of its flag.
	/// </summary>
	public enum vt : byte
	{
		sfLeft,
		sfTop,
		sfWidth,
		sfHeight,
		sfFont,
		sfDesignSize
	}
}
