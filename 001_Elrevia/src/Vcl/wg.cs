namespace Elrevia.Vcl
{
	/// <summary>
	/// Element type of TTBCustomDrawFlags: each ordinal is the bit position of its flag.
	/// </summary>
	public enum wg : byte
	{
		tbNoEdges,
		tbHiliteHotTrack,
		tbNoOffset,
		tbNoMark,
		tbNoEtchedEffect
	}
}
